namespace DorlaTo.Homework.NewHomeWork
{
    /// <summary>
    /// Which homework page or view to open.
    /// </summary>
    public enum EnumHomeWork
    {
        /// <summary>
        /// 查看习题，测验详情页面
        /// </summary>
        ViewTcXtz,
        /// <summary>
        /// 指定作业页面
        /// </summary>
        AssigningHw,
        /// <summary>
        /// 预览作业
        /// </summary>
        PreviewHw,
        /// <summary>
        /// 做作业
        /// </summary>
        WriteHw,
        /// <summary>
        /// 做测试
        /// </summary>
        SelfTesting,
        /// <summary>
        /// 查看作业结果
        /// </summary>
        ViewHwResult,

        /// <summary>
        /// 教师浏览作业接口
        /// </summary>
        ViewHomeWork,
        /// <summary>
        /// 查看学生作业列表
        /// </summary>
        ViewStuHomeWorkList,
        /// <summary>
        /// 学生浏览作业通知界面
        /// </summary>
        StuNoticeView,
        /// <summary>
        /// 查看错题本
        /// </summary>
        ErrorXtView,
        /// <summary>
        /// 查看学生作业练习
        /// </summary>
        ViewStuExercise,
        /// <summary>
        /// 查看作业结果
        /// </summary>
        ViewStuResult,
        /// <summary>
        /// Used when no specific homework view applies.
        /// </summary>
        Default,
        /// <summary>
        /// 学生作业
        /// </summary>
        StudentHomeWork,
        /// <summary>
        /// 错题本
        /// </summary>
        errorXt,
        /// <summary>
        /// 习题集
        /// </summary>
        Xt
    }
}
