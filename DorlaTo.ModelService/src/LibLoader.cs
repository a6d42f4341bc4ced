/*
 * Sets up the bus at startup: the constructor creates one BusFactory and registers two builders
 * with the service locator's IObjectBuilder. "BusFactory" yields that factory, and "bus" yields a
 * facade made by it.
 */
using System.Windows.Forms;
using DorlaTo.Platform.Core.App;
using DorlaTo.Common;
using DorlaTo.Common.ICore;
using DorlaTo.Common.Extension;
using DorlaTo.ICore.Bus;
using DorlaTo.Platform.ICore;
using DorlaTo.ICore.IUserAtionRec;
using Microsoft.Practices.Unity;
using DorlaTo.ICore.ITransfer;
using DorlaTo.ModelService.CommidityQueueImp;
using DorlaTo.Common.CharHelper;

namespace DorlaTo.ModelService
{
    /// <summary>
    /// 框架启动引导
    /// 负责底层模块创建，以及模块间依赖管理
    /// </summary>
    public class LibLoader
    {

        /// <summary>
        /// Both builder delegates read this field when they are invoked, not when they are
        /// registered.
        /// </summary>
        private BusFactory _factory = null;

        /// <summary>
        /// 构建函数
        /// </summary>
        public LibLoader()
        {
            //创建对象工厂
            CreateFactory();

            //注入创建对象工厂
            IObjectBuilder builder = MyApp.ServiceLocator.GetInstance<IObjectBuilder>();            

            // 作业工厂类型           
            builder.AddBuilder<IObjectFactory>(delegate()
            {
                return _factory as IObjectFactory;
            }, "BusFactory");

            //添加核心Bus类型
            builder.AddBuilder<IBusFacade>(delegate()
            {
                // A new facade is requested from the factory each time this delegate runs.
                return _factory.CreateBusFacade();
            }, "bus");
        }

        private void CreateFactory()
        {
            // Repeated calls keep the existing factory instead of replacing it.
            if (this._factory == null)
                _factory = new BusFactory();
        }
    }
}
