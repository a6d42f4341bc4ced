/*
 * Wraps Win32 functions from kernel32, user32, gdi32, wininet and Msimg32 for a WinForms client.
 * Most imports are private and reached through a matching ...Safe method. Each of these calls the
 * native function, turns its failure value (false or a zero handle) into a flag, and passes it to
 * PrintError. PrintError logs the last Win32 error code through the shared "win32" log4net logger
 * and never throws. ClearMemorySafe uses the static totalValue field as a busy flag so only one
 * trim runs at a time. CaptureControl chains the raw GDI imports into a window-to-bitmap copy that
 * logs nothing.
 */
namespace DorlaTo.Common.CharHelper
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using log4net;

    public static class Win32Helper
    {
        /// <summary>
        /// Named "win32", the same text as CommonStringDefinition.WIN32; PrintError is its only
        /// user here.
        /// </summary>
        private static ILog _logger = LogManager.GetLogger("win32");     

        /// <summary>
        /// Busy flag for ClearMemorySafe: 0 means idle and 1 means a trim is running. It is changed
        /// only through Interlocked.CompareExchange.
        /// </summary>
        private static int totalValue;

       

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern int SetProcessWorkingSetSize(IntPtr process, IntPtr minSize, IntPtr maxSize);

        /// <summary>
        /// A caller arriving while another run is active returns at once, without waiting and
        /// without collecting or trimming.
        /// </summary>
        public static void ClearMemorySafe()
        {
            const int flag = 0;
            // Atomically swaps 0 for 1 and returns the prior value: 0 for the first caller, 1 for
            // a concurrent one. The local shadows the field, so the test below reads only the
            // prior value.
            var totalValue = Interlocked.CompareExchange(ref Win32Helper.totalValue, 1, flag);
            if (totalValue == flag)
            {
                // SetProcessWorkingSetSize exists only on NT-family Windows. (Under Mono, waiting
                // for the finalizers on a window's thread can wait forever on a lock that thread holds.)
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                {
                    // The collection and the finalizer wait finish before the trim, so the trim
                    // applies to the heap as it stands after this collection.
                    GC.Collect();
                    GC.WaitForPendingFinalizers();

                    // Passing -1 for both the minimum and the maximum size tells Windows to remove
                    // as many pages as it can from the working set; a zero return is the failure
                    // that gets logged.
                    PrintError(SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, new IntPtr(-1), new IntPtr(-1)) == 0, "释放内存错误！");
                }

                // Puts the flag back from 1 to 0 so the next call can run, whether or not the
                // platform check passed.
                Interlocked.CompareExchange(ref Win32Helper.totalValue, flag, 1);
            }
        }

        /// <summary>
        /// A pinned GCHandle accepts only blittable data, such as arrays of primitive types; any
        /// other object makes GCHandle.Alloc throw ArgumentException. The pin lasts only until Free
        /// below.
        /// </summary>
        public static void FreePinned(object value)
        {
            var gch = GCHandle.Alloc(value, GCHandleType.Pinned);
            var pValue = gch.AddrOfPinnedObject();
            gch.Free();
        }

        [DllImport("user32", SetLastError = true)]
        private static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);
        /// <summary>
        /// PostMessage queues the message on the target window's thread and returns without
        /// waiting, so true only means the message was queued.
        /// </summary>
        public static void PostMessageSafe(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            PrintError(!PostMessage(hWnd, msg, wParam, lParam), "发送消息错误");
        }

        [DllImport("user32", SetLastError = true)]
        public static extern int RegisterWindowMessage(string message);
        /// <summary>
        /// The same string yields the same ID in every process of the session. IDs fall in 0xC000
        /// to 0xFFFF, and 0 means failure.
        /// </summary>
        public static int RegisterWindowMessageSafe(string message)
        {
            var result = RegisterWindowMessage(message);
            PrintError(result == 0, "注册窗口消息错误");
            return result;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SendMessage(IntPtr hwnd, uint wMsg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// The LRESULT is marshaled as bool, so any non-zero result reads as success and zero is
        /// passed on as a failure. Calls with a uint message and IntPtr arguments, such as
        /// (uint)Win32Messages.SYSCOMMAND with IntPtr.Zero, bind here.
        /// </summary>
        public static void SendMessageSafe(IntPtr hwnd, uint wMsg, IntPtr wParam, IntPtr lParam)
        {
            PrintError(!SendMessage(hwnd, wMsg, wParam, lParam), "发送消息错误");
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
        /// <summary>
        /// Returns the raw result. Int arguments such as SendMessageSafe(h, 0x112, 0, 0) can only
        /// bind to this overload, because int does not convert implicitly to IntPtr.
        /// </summary>
        public static IntPtr SendMessageSafe(IntPtr hwnd, int wMsg, int wParam, int lParam)
        {
            var result = SendMessage(hwnd, wMsg, wParam, lParam);
            PrintError(result == IntPtr.Zero, "发送消息错误");
            return result;
        }

        [DllImport("user32", SetLastError = true)]
        private static extern IntPtr FindWindow(string lp1, string lp2);
        /// <summary>
        /// The first argument is matched against the window class name and the second against the
        /// title; null for either matches any value.
        /// </summary>
        public static IntPtr FindWindowSafe(string lp1, string lp2)
        {
            var result = FindWindow(lp1, lp2);
            PrintError(result == IntPtr.Zero, "查找窗口出现错误");
            return result;
        }

        [DllImport("user32", SetLastError = true)]
        private static extern bool DestroyWindow(IntPtr hndw);
        /// <summary>
        /// Windows lets a thread destroy only windows it created, so a call for another thread's
        /// window fails and is logged.
        /// </summary>
        public static void DestroyWindowSafe(IntPtr hndw)
        {
            PrintError(!DestroyWindow(hndw), "催毁窗口出现错误");
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr SetActiveWindow(IntPtr hWnd);
        /// <summary>
        /// Returns the previously active window. Zero can simply mean none was active, so it is
        /// logged only when a last error code is set.
        /// </summary>
        public static IntPtr SetActiveWindowSafe(IntPtr hWnd)
        {
            var result = SetActiveWindow(hWnd);
            PrintError(result == IntPtr.Zero, "设置激活窗口出现错误");
            return result;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        public static void SetForegroundWindowSafe(IntPtr hWnd)
        {
            PrintError(!SetForegroundWindow(hWnd), "设置窗口前置错误");
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool ShowWindow(IntPtr hWnd, WindowShowStyle cmdShow);
        /// <summary>
        /// ShowWindow returns whether the window was visible before the call, not whether the call
        /// worked. False after showing a hidden window is normal, and PrintError lets it pass
        /// unless an error code is set.
        /// </summary>
        public static void ShowWindowSafe(IntPtr hWnd, WindowShowStyle cmdShow)
        {
            PrintError(!ShowWindow(hWnd, cmdShow), "窗口显示错误");
        }

        [DllImport("User32.dll", SetLastError = true)]
        private static extern bool ShowWindowAsync(IntPtr hWnd, WindowShowStyle cmdShow);
        /// <summary>
        /// Posts the request to the window's own thread and returns without waiting, which suits
        /// windows of other threads or processes.
        /// </summary>
        public static void ShowWindowAsyncSafe(IntPtr hWnd, WindowShowStyle cmdShow)
        {
            PrintError(!ShowWindowAsync(hWnd, cmdShow), "窗口显示错误");
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool BringWindowToTop(IntPtr hWnd);
        public static void BringWindowToTopSafe(IntPtr hWnd)
        {
            PrintError(!BringWindowToTop(hWnd), "窗口提前错误");
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr GetTopWindow(IntPtr hWnd);
        /// <summary>
        /// Returns the child at the top of the Z order under hWnd, where zero stands for the
        /// desktop; a window with no children also gives zero.
        /// </summary>
        public static IntPtr GetTopWindowSafe(IntPtr hWnd)
        {
            var result = GetTopWindow(hWnd);
            PrintError(result == IntPtr.Zero, "GetTopWindow fault");
            return result;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr WindowFromPoint(Point point);
        /// <summary>
        /// The point is in screen coordinates; System.Drawing.Point's two int fields match a native
        /// POINT passed by value.
        /// </summary>
        public static IntPtr WindowFromPointSafe(Point point)
        {
            var result = WindowFromPoint(point);
            PrintError(result == IntPtr.Zero, "WindowFromPoint falut");
            return result;
        }

        /// <summary>
        /// CharSet.Auto marshals these strings as UTF-16 and binds the Unicode exports on NT-family
        /// Windows, so lengths exchanged here count characters.
        /// </summary>
        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool InternetGetCookieEx(string pchURL,
            string pchCookieName,
            System.Text.StringBuilder pchCookieData,
            ref int pcchCookieData,
            int dwFlags,
            IntPtr dwReserved);
        /// <summary>
        /// pcchCookieData carries the buffer capacity in and the needed or written length out.
        /// After a failure, a caller can retry with a larger StringBuilder.
        /// </summary>
        public static void InternetGetCookieExSafe(string pchURL,
            string pchCookieName,
            System.Text.StringBuilder pchCookieData,
            ref int pcchCookieData,
            int dwFlags,
            IntPtr dwReserved)
        {
            PrintError(!InternetGetCookieEx(pchURL, pchCookieName, pchCookieData, ref pcchCookieData, dwFlags, dwReserved)
                , "获取ie cookie错误！-" + pchCookieName);
        }

        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool InternetSetCookie(string lpszUrlName, string lbszCookieName, string lpszCookieData);
        public static void InternetSetCookieSafe(string lpszUrlName, string lbszCookieName, string lpszCookieData)
        {
            PrintError(!InternetSetCookie(lpszUrlName, lbszCookieName, lpszCookieData), "设置ie cookie错误！-" + lbszCookieName);
        }

        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern bool InternetSetCookieEx(string lpszUrlName,
                string lpszCookieName,
                string lpszCookieData,
                uint dwFlags,        // = INTERNET_COOKIE_THIRD_PARTY
                IntPtr dwReserved);  // = 0
        /// <summary>
        /// The native function returns a cookie-state number; read as bool, any non-zero state
        /// counts as success and zero as failure.
        /// </summary>
        public static void InternetSetCookieExSafe(string lpszUrlName, string lpszCookieName, string lpszCookieData,
            uint dwFlags, IntPtr dwReserved)
        {
            PrintError(!InternetSetCookieEx(lpszUrlName, lpszCookieName, lpszCookieData, dwFlags, dwReserved), "设置ie cookie错误！-" + lpszCookieName);
        }

        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetSetOption(IntPtr hInternet,
          int dwOption,
          IntPtr lpBuffer,
          int lpdwBufferLength);
        public static void InternetSetOptionSafe(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int lpdwBufferLength)
        {
            PrintError(!InternetSetOption(hInternet, dwOption, lpBuffer, lpdwBufferLength), "设置ie 选项错误！");
        }

        /// <summary>
        /// Shares the gdi32 BitBlt export with the overload used by CaptureControl; only the type
        /// of the raster-operation argument tells the two apart.
        /// </summary>
        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool BitBlt(IntPtr hObject, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hObjSource, int nXSrc, int nYSrc, TernaryRasterOperations dwRop);
        public static void BitBltSafe(IntPtr hObject, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hObjSource, int nXSrc, int nYSrc, TernaryRasterOperations dwRop)
        {
            PrintError(!BitBlt(hObject, nXDest, nYDest, nWidth, nHeight, hObjSource, nXSrc, nYSrc, dwRop), "bitblt 错误！");
        }

        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        private static extern IntPtr CreateCompatibleDC(IntPtr hdc);
        /// <summary>
        /// A zero hdc gives a memory DC compatible with the screen. The DC must later be freed with
        /// DeleteDCSafe, not ReleaseDC.
        /// </summary>
        public static IntPtr CreateCompatibleDCSafe(IntPtr hdc)
        {
            var result = CreateCompatibleDC(hdc);
            PrintError(result == IntPtr.Zero, "CreateCompatibleDC falut");
            return result;
        }

        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        private static extern bool DeleteDC(IntPtr hdc);
        /// <summary>
        /// For DCs from CreateCompatibleDC only; a DC from GetWindowDC goes back through ReleaseDC
        /// instead.
        /// </summary>
        public static void DeleteDCSafe(IntPtr hdc)
        {
            PrintError(!DeleteDC(hdc), "DeleteDC falut");
        }

        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);
        /// <summary>
        /// Returns the object that was selected before. Select it back before deleting the new
        /// object, as CaptureControl does.
        /// </summary>
        public static IntPtr SelectObjectSafe(IntPtr hdc, IntPtr hgdiobj)
        {
            var result = SelectObject(hdc, hgdiobj);
            PrintError(result == IntPtr.Zero, "selectobject falut");
            return result;
        }

        [DllImport("gdi32.dll", SetLastError = true, ExactSpelling = true)]
        private static extern bool DeleteObject(IntPtr hObject);
        /// <summary>
        /// DeleteObject fails while the object is still selected into a DC.
        /// </summary>
        public static void DeleteObjectSafe(IntPtr hObject)
        {
            PrintError(!DeleteObject(hObject), "deleteobject falut!");
        }

        [DllImport("Msimg32.dll", SetLastError = true)]
        private static extern bool TransparentBlt(IntPtr hdcDest,               // Handle Of Destination DC
        int nXOriginDest,          // X-Coord Of Destination Upper-Left Corner
        int nYOriginDest,          // Y-Coord Of Destination Upper-Left Corner
        int nWidthDest,            // Width Of Destination Rectangle
        int hHeightDest,           // Height Of Destination Rectangle
        IntPtr hdcSrc,                // Handle Of Source DC
        int nXOriginSrc,           // X-Coord Of Source Upper-Left Corner
        int nYOriginSrc,           // Y-Coord Of Source Upper-Left Corner
        int nWidthSrc,             // Width Of Source Rectangle
        int nHeightSrc,            // Height Of Source Rectangle
        uint crTransparent           // Color To Make Transparent
        );
        /// <summary>
        /// crTransparent is a COLORREF laid out as 0x00BBGGRR, so magenta is 0x00FF00FF, and source
        /// pixels of that color are skipped. If the source and destination sizes differ, the image
        /// is stretched.
        /// </summary>
        public static void TransparentBltSafe(IntPtr hdcDest, int nXOriginDest,int nYOriginDest,int nWidthDest,int hHeightDest,
            IntPtr hdcSrc, int nXOriginSrc,int nYOriginSrc, int nWidthSrc, int nHeightSrc, uint crTransparent)
        {
            PrintError(!TransparentBlt(hdcDest, 
           nXOriginDest,   
           nYOriginDest, 
           nWidthDest,     
           hHeightDest,    
           hdcSrc, 
           nXOriginSrc,          
           nYOriginSrc,          
           nWidthSrc,            
           nHeightSrc,           
            crTransparent  
        ), "TransparentBlt falut!");
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool PrintWindow(IntPtr hWnd, // Window to copy,Handle to the window that will be copied. 
                                IntPtr hdcBlt,                 // HDC to print into,Handle to the device context. 
                                int nFlags                     // Optional flags,Specifies the drawing options. It can be one of the following values
                                );
        /// <summary>
        /// With nFlags 0 the whole window, frame included, is copied; 1 (PW_CLIENTONLY) limits the
        /// copy to the client area.
        /// </summary>
        public static void PrintWindowSafe(IntPtr hWnd, IntPtr hdcBlt, int nFlags)
        {
            PrintError(!PrintWindow(hWnd, hdcBlt, nFlags),"PrintWindow falut!");
        }


        /// <summary>
        /// Public with no Safe wrapper, so a failure here is not logged.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern int ReleaseCapture();

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr LoadLibrary(string lpFileName);
        /// <summary>
        /// Each successful load raises the module's reference count.
        /// </summary>
        public static IntPtr LoadLibrarySafe(string lpFileName)
        {
            var result = LoadLibrary(lpFileName);
            PrintError(result == IntPtr.Zero, "LoadLibrary fault");
            return result;
        }

        /// <summary>
        /// Logs only when flag is true and GetLastWin32Error is non-zero, so a failure that left no
        /// error code is dropped. The code is the one saved by the most recent SetLastError
        /// P/Invoke, so this must run right after that call. For example, last error 5 logs
        /// "&lt;err&gt; - 5".
        /// </summary>
        private static void PrintError(bool flag, string err)
        {
            if (flag)
            {
                var lastError = Marshal.GetLastWin32Error();
                if (lastError == 0)
                    return;
                _logger.ErrorFormat(err + " - {0}", lastError);
            }
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool ShowScrollBar(IntPtr hWnd, int wBar, bool bShow);
        /// <summary>
        /// wBar picks the bar: 0 horizontal, 1 vertical, 3 both.
        /// </summary>
        public static void ShowScrollBarSafe(IntPtr hWnd, int wBar, bool bShow)
        {
            PrintError(!ShowScrollBar(hWnd, wBar, bShow),"ShowScrollBar fault");
        }

        // Declare the external function
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool BitBlt(
          IntPtr hdcDest,    // 目标设备的环境句柄
          int xDest,         // 目标RECT的左倾角的X座标
          int yDest,         // 目标RECT的左倾角的Y座标
          int wDest,         // 目标RECT的宽度
          int hDest,         // 目标RECT的高度
          IntPtr hdcSource,  // 来源设备的环境句柄
          int xSrc,          // 源RECT的左倾角的X座标
          int ySrc,          // 源RECT的左倾角的Y座标
          CopyPixelOperation rop   // 光栅的操作值
        );

        /// <summary>
        /// The DC covers the whole window, frame and title bar included, and must be returned
        /// through ReleaseDC with the same window handle.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr ptr);

        /// <summary>
        /// The bitmap takes the format of hdc, which is why CaptureControl passes the window DC
        /// here rather than the memory DC.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);

        [DllImport("user32.dll")]
        private static extern bool ReleaseDC(
             IntPtr hWnd, // handle to window
             IntPtr hDc   // handle to device context
              );

        /// <summary>
        /// Copies the control's whole window into a new Bitmap, or returns null if BitBlt fails.
        /// The caller owns the Bitmap and should dispose it. None of these raw calls log.
        /// </summary>
        public static Bitmap CaptureControl(Control control)
        {
            // Reading control.Handle creates the window handle if it does not exist yet.
            var hsrcdc = GetWindowDC(control.Handle);
            var hmemdc = CreateCompatibleDC(hsrcdc);

            var hbitmap = CreateCompatibleBitmap(hsrcdc, control.Width, control.Height);
            // The memory DC's original bitmap is kept so it can be put back before hbitmap is
            // deleted.
            var holdbitmap = SelectObject(hmemdc, hbitmap);

            // SourceCopy copies pixels unchanged; CaptureBlt also includes layered windows drawn
            // over this one.
            if (BitBlt(hmemdc, 0, 0, control.Width, control.Height, hsrcdc, 0, 0, CopyPixelOperation.CaptureBlt | CopyPixelOperation.SourceCopy))
            {
                // FromHbitmap copies the pixels into a managed Bitmap, which is why hbitmap can be
                // deleted right after.
                Bitmap bmp = Bitmap.FromHbitmap(hbitmap);

                // This must come first: DeleteObject fails while hbitmap is still selected into
                // hmemdc.
                SelectObject(hmemdc, holdbitmap);

                DeleteObject(hbitmap);
                DeleteDC(hmemdc);

                ReleaseDC(control.Handle, hsrcdc);

                return bmp;
            }

            // The failure path runs the same cleanup in the same order.
            SelectObject(hmemdc, holdbitmap);
            DeleteObject(hbitmap);
            DeleteDC(hmemdc);
            ReleaseDC(control.Handle, hsrcdc);

            return null;
        }
    }
}
