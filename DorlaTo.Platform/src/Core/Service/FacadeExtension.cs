/*
 * Extension methods that give the facade its layer accessors: the UI layer comes from the facade
 * itself, the bus layer from the service locator, and the data-access layer from a static
 * DaoFacade instance.
 */
using DorlaTo.DataAccess;
using DorlaTo.ICore.Bus;
using DorlaTo.Platform.Core.App;

namespace DorlaTo.Platform.Core.Service
{
    /// <summary>
    /// 门面的分层入口
    /// </summary>
    public static class FacadeExtension
    {
        /// <summary>
        /// 界面层
        /// </summary>
        public static UIFacade UILayer(this Facade facade)
        {
            return facade.UI;
        }

        /// <summary>
        /// 业务总线，由ModelService的LibLoader以"bus"登记
        /// </summary>
        public static IBusFacade BusLayer(this Facade facade)
        {
            // Looked up again on every call and never cached here, so a later registration under
            // "bus" is seen at once.
            return MyApp.ServiceLocator.GetInstance<IBusFacade>("bus");
        }

        /// <summary>
        /// 数据访问层（本地数据库各表的访问对象）
        /// </summary>
        public static DaoFacade DaoLayer(this Facade facade)
        {
            return DaoFacade.Instance;
        }
    }
}
