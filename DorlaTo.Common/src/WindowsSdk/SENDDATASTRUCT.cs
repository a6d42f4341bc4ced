/*
 * Carries one string payload for native calls, marshalled as an ANSI character pointer.
 */
using System.Runtime.InteropServices;

namespace DorlaTo.Common.WindowsSdk
{
    /// <summary>
    /// 进程内部通讯数据结构体
    /// </summary>
    public struct SENDDATASTRUCT
    {
        [MarshalAs(UnmanagedType.LPStr)]
        public string lpData; //对应C++的LPSTR类型(字符串)
    }
}
