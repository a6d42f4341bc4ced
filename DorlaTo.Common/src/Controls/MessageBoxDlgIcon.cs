namespace DorlaTo.Common.Controls
{
    /// <summary>
    /// 提示框的图标
    /// </summary>
    public enum MessageBoxDlgIcon
    {
        Info,
        Infomation,
        Information,
        Message,
        Question,
        Warning,
        Exclamation,
        Error
    }
}
