namespace DorlaTo.Common.Controls.CustomButton
{
    /// <summary>
    /// 图片按钮（黑板工具栏用）：正常、悬停、按下、选中、禁用状态的图片与PictureButton相同
    /// </summary>
    public class PictureButtonEx : PictureButton
    {
    }
}
