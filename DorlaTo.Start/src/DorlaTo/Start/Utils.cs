/*
 * Holds shared key and method-name constants, plus thin wrappers over reflection and the Win32
 * window-message functions. These are used to broadcast a registered WM_SHOWME message to
 * top-level windows.
 */
using System;
using System.Runtime.InteropServices;

namespace DorlaTo.Start
{
    public static class Utils
    {
        public const string TYPEFULLNAME = "typeFullName";

        public const string PARAMTERS = "paramters";

        public const string RUNTIMEOBJECT = "runtimeObject";

        public const string RUNTIMEMESSAGE = "runtimeMessage";

        public const string PRINTSTRING = "printString";

        public const string DATA = "data";

        public const string RUNMETHOD = "Run";

        public const string RUNNEWMETHOD = "RunNew";

        /// <summary>
        /// Registered once at type initialisation. RegisterWindowMessage gives every process the
        /// same id for the same string.
        /// </summary>
        public static readonly int WM_SHOWME = Utils.RegisterWindowMessageSafe("WM_SHOWME");

        /// <summary>
        /// Used as a target handle, 0xffff makes PostMessage deliver to all top-level windows.
        /// </summary>
        public const int HWND_BROADCAST = 0xffff;

        [DllImport("user32", SetLastError = true)]
        public static extern int RegisterWindowMessage(string message);

        [DllImport("user32", SetLastError = true)]
        private static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);

        public static void MethodInvoker(object obj, string methodName, params object[] args) =>
            obj.GetType().GetMethod(methodName).Invoke(obj, args);

        /// <summary>
        /// Type.GetType must resolve the name. Otherwise null reaches Activator.CreateInstance,
        /// which throws.
        /// </summary>
        public static object CreateInstance(string typeFullName, params object[] args) =>
            Activator.CreateInstance(Type.GetType(typeFullName), args);

        public static int RegisterWindowMessageSafe(string message) => RegisterWindowMessage(message);

        public static void PostMessageSafe(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            PostMessage(hWnd, msg, wParam, lParam);
        }

        public static void BringWindowToTop1(IntPtr hWnd)
        {
            // Posts WM_SHOWME to every top-level window without waiting for it to be handled.
            Utils.PostMessageSafe(new IntPtr(HWND_BROADCAST), Utils.WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
