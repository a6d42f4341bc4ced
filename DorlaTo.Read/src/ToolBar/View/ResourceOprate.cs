/*
 * Operation chosen in the resource info dialog, read from its Result.
 */
namespace DorlaTo.Read.ToolBar.View
{
    /// <summary>
    /// 资源信息框中选的操作
    /// </summary>
    public enum ResourceOprate
    {
        OPEN,
        UPLOAD,
        DELETE,
        SAVE
    }
}
