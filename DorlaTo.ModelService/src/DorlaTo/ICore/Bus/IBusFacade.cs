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
        /// 教学业务接口
        /// </summary>
        ITeachBus TeachBus { get; }

        /// <summary>
        /// 作业业务接口
        /// </summary>
        IHomeworkBus HomeworkBus { get; }

        /// <summary>
        /// 资源袋接口
        /// </summary>
        ILearningBag LearningBagBus { get; }

        /// <summary>
        /// 名称服务
        /// </summary>
        INameService NameService { get; }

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
