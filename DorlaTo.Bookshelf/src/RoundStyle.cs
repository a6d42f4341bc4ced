/*
 * Enum of six styles: None, All and four sides, numbered 0 to 5.
 */
namespace DorlaTo.Bookshelf
{
    /// <summary>
    /// 资源模块图书位置
    /// </summary>
    public enum RoundStyle
    {
        None = 0,
        All = 1,
        Left = 2,
        Right = 3,
        Top = 4,
        Bottom = 5
    }
}
