using DorlaTo.ICore.IUserAtionRec;
using DorlaTo.Platform.ICore;

namespace DorlaTo.ICore.Bus
{
    /// <summary>
    /// 业务总线门面（MyApp.Facade.BusLayer()）
    /// </summary>
    public interface IBusFacade
    {
        /// <summary>
        /// 主界面业务接口
        /// </summary>
        IMainViewService MainBus { get; }

        /// <summary>
        /// 用户行为记录
        /// </summary>
        IUserActionService UserAction { get; }
    }
}
