/*
 * Two values, PRIVATE and PUBLIC, choose where an upload goes.
 */
namespace DorlaTo.Read.ToolBar.View
{
    /// <summary>
    /// 上传为私有资源或公共资源
    /// </summary>
    public enum UploadType
    {
        PRIVATE,
        PUBLIC
    }
}
