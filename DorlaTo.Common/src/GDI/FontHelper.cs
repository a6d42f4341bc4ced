/*
 * Registers the font files in the fonts folder next to the program with GDI, for this process only
 * and once per process. A lock and a flag make repeated or concurrent calls return at once. The
 * flag is set before loading, so a missing folder or failure is not retried on later calls.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace DorlaTo.Common.GDI
{
    /// <summary>
    /// 程序自带的字体（程序目录\fonts下的字体文件）登记给本进程的GDI，控件可按字体名使用
    /// </summary>
    public static class FontHelper
    {
        /// <summary>
        /// FR_PRIVATE makes the fonts visible only to this process; GDI removes them when the
        /// process ends.
        /// </summary>
        private const uint FR_PRIVATE = 0x10;
        private static readonly object _sync = new object();
        private static bool _loaded;

        [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
        private static extern int AddFontResourceEx(string name, uint fl, IntPtr res);

        /// <summary>
        /// 登记字体，重复调用只登记一次；没有GDI（非Windows）时不登记
        /// </summary>
        public static void Load()
        {
            lock (_sync)
            {
                if (_loaded)
                {
                    return;
                }
                _loaded = true;
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fonts");
                if (!Directory.Exists(dir))
                {
                    return;
                }
                try
                {
                    foreach (string file in Directory.GetFiles(dir))
                    {
                        // Compared in lower case so names such as FONT.TTF also match.
                        string ext = Path.GetExtension(file).ToLower();
                        if (ext == ".ttf" || ext == ".ttc" || ext == ".otf")
                        {
                            // The return value is not checked: a file GDI rejects is skipped and
                            // the loop goes on.
                            AddFontResourceEx(file, FR_PRIVATE, IntPtr.Zero);
                        }
                    }
                }
                catch (DllNotFoundException)
                {
                }
                catch (EntryPointNotFoundException)
                {
                }
            }
        }
    }
}
