namespace WeifenLuo.WinFormsUI.Controls.ProgressBar
{
    /// <summary>
    /// 长时间操作（保存教学工程）的进度接收者
    /// </summary>
    public interface IProgress
    {
    }
}
