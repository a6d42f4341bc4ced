using System;
using System.Runtime.InteropServices;

namespace DorlaTo.Common.WindowsSdk
{
    /// <summary>
    /// user32窗口函数
    /// </summary>
    public static class WinApi
    {
        /// <summary>
        /// 改变窗口的位置、大小和Z序
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SetWindowPosFlags uFlags);
    }
}
