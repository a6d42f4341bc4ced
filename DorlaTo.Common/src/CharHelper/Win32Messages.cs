/*
 * Names standard Windows window-message IDs without the WM_ prefix, such as NCHITTEST = 0x84. The
 * uint base type lets a value cast straight to SendMessageSafe's uint wMsg.
 */
namespace DorlaTo.Common.CharHelper
{
    public enum Win32Messages : uint
    {
        ACTIVATE = 0x6,
        ACTIVATEAPP = 0x1C,
        GETMINMAXINFO = 0x24,
        LBUTTONDOWN = 0x201,
        MDIACTIVATE = 0x222,
        MOUSEHOVER = 0x2A1,
        MOUSELEAVE = 0x2A3,
        NCACTIVATE = 0x86,
        NCCALCSIZE = 0x83,
        NCHITTEST = 0x84,
        NCLBUTTONDOWN = 0xA1,
        NCLBUTTONUP = 0xA2,
        NCMOUSELEAVE = 0x2A2,
        NCMOUSEMOVE = 0xA0,
        NCPAINT = 0x85,
        SHOWWINDOW = 0x18,
        SIZE = 0x5,
        STYLECHANGED = 0x7D,
        SYSCOMMAND = 0x112,
        WINDOWPOSCHANGED = 0x47,
        WINDOWPOSCHANGING = 0x46
    }
}
