using System;

namespace DorlaTo.Common.WindowsSdk
{
    /// <summary>
    /// SetWindowPos的uFlags（winuser.h SWP_*）
    /// </summary>
    [Flags]
    public enum SetWindowPosFlags : uint
    {
        /// <summary>
        /// SWP_NOMOVE：保持当前位置
        /// </summary>
        NoMove = 0x0002,
        /// <summary>
        /// SWP_NOZORDER：保持当前Z序
        /// </summary>
        NoZorder = 0x0004
    }
}
