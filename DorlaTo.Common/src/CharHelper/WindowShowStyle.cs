/*
 * Enums for Win32 interop. Their numbers must match the SW_* and raster operation constants they
 * are passed as, so they must not be renumbered.
 */
namespace DorlaTo.Common.CharHelper
{
    /// <summary>
    /// ShowWindow的显示方式(SW_*)
    /// </summary>
    public enum WindowShowStyle : uint
    {
        Hide = 0,
        ShowNormal = 1,
        ShowMinimized = 2,
        ShowMaximized = 3,
        ShowNormalNoActivate = 4,
        Show = 5,
        Minimize = 6,
        ShowMinNoActivate = 7,
        ShowNoActivate = 8,
        Restore = 9
    }

    /// <summary>
    /// BitBlt的光栅操作码
    /// </summary>
    public enum TernaryRasterOperations : uint
    {
        /// <summary>
        /// Copies the source rectangle to the destination unchanged.
        /// </summary>
        SRCCOPY = 0x00CC0020
    }
}
