/*
 * Lists resource categories; with no explicit values, Doc is 0 and Default, last, is 10.
 */
namespace DorlaTo.Common.ResManager
{
    /// <summary>
    /// 资源类型
    /// </summary>
    public enum EnumResType
    {
        Doc,
        Video,
        Audio,
        Other,
        Animation,
        Pic,
        Note,
        Icongroup,
        CourseWare,
        BlackBoard,
        Default
    }
}
