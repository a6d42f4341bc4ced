namespace DorlaTo.Platform.ICore
{
    /// <summary>
    /// 应用程序启动步骤管理
    /// </summary>
    public interface IAppStepManager
    {
        /// <summary>
        /// 创建启动步骤
        /// </summary>
        void CreateExecutionSteps();

        /// <summary>
        /// 初始化启动步骤
        /// </summary>
        void BuildSteps();

        /// <summary>
        /// 执行启动步骤，返回是否可以显示主界面
        /// </summary>
        bool ResumeSetups();

        /// <summary>
        /// 关闭启动步骤
        /// </summary>
        void CloseSetups();
    }
}
