using DorlaTo.Model.TeachModel;

namespace DorlaTo.ICore.ITeach
{
    /// <summary>
    /// 教案工程上下文
    /// </summary>
    public interface ITeachContext
    {
        /// <summary>
        /// 当前打开的工程
        /// </summary>
        ProjectModel ActivieProject { get; }
    }
}
