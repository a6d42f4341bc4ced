using DorlaTo.ICore.IReader;

namespace DorlaTo.Read.View
{
    /// <summary>
    /// 阅读记录服务（阅读记录由学习档案窗口FrmLearningArchives显示）
    /// </summary>
    public class RecBookManager : IRecBook
    {
    }
}
