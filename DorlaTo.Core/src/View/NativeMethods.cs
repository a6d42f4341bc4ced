using System;
using System.Runtime.InteropServices;

namespace DorlaTo.Core.View
{
    /// <summary>
    /// 进程间窗口消息
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// 第二个实例广播此消息让登录窗体显示到最前; 与 DorlaTo.Start.Utils.WM_SHOWME 同名注册, 数值相同.
        /// Where user32 has no RegisterWindowMessage (Mono), it is -1, which no message matches.
        /// </summary>
        public static readonly int WM_SHOWME = RegisterShowMe();

        [DllImport("user32", SetLastError = true)]
        private static extern int RegisterWindowMessage(string message);

        private static int RegisterShowMe()
        {
            try
            {
                return RegisterWindowMessage("WM_SHOWME");
            }
            catch (DllNotFoundException)
            {
                return -1;
            }
            catch (EntryPointNotFoundException)
            {
                return -1;
            }
        }
    }
}
