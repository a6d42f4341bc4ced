/*
 * Reports whether a Flash Player ActiveX of major version 10 or later is registered on the
 * machine, through one process-wide instance. StartAsyc runs the registry check once on a pool
 * thread and keeps the task. SwfEnable starts the check if nobody has, then blocks on the result,
 * so an early StartAsyc at startup hides the wait.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Win32;

namespace DorlaTo.Define
{
    /// <summary>
    /// 运行环境检测（Flash Player是否可用），启动时异步检测，首次读取时等待结果
    /// </summary>
    public class GlobalEnvironment
    {
        private static readonly GlobalEnvironment _instance = new GlobalEnvironment();
        private readonly object _sync = new object();
        /// <summary>
        /// Null until the first StartAsyc, then set once under _sync and never replaced, so every
        /// reader shares one result.
        /// </summary>
        private Task<bool> _swfCheck;

        private GlobalEnvironment()
        {
        }

        public static GlobalEnvironment Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 开始异步检测运行环境，重复调用只检测一次
        /// </summary>
        public void StartAsyc()
        {
            lock (_sync)
            {
                if (_swfCheck == null)
                    _swfCheck = Task.Factory.StartNew<bool>(CheckSwf);
            }
        }

        /// <summary>
        /// 是否安装了Flash Player 10以上的ActiveX版本
        /// </summary>
        public bool SwfEnable
        {
            get
            {
                StartAsyc();
                return _swfCheck.Result;
            }
        }

        private static bool CheckSwf()
        {
            // The native key is tried first, then the 32-bit view under Wow6432Node. The first
            // passing Version returns true, and a key that is missing or throws is skipped.
            foreach (var keyName in new[] { @"SOFTWARE\Macromedia\FlashPlayerActiveX", @"SOFTWARE\Wow6432Node\Macromedia\FlashPlayerActiveX" })
            {
                try
                {
                    using (var key = Registry.LocalMachine.OpenSubKey(keyName))
                    {
                        var version = key == null ? null : key.GetValue("Version") as string;
                        int major;
                        // Only the part before the first dot or comma is read, so "9.0" reads as 9
                        // and fails.
                        if (!string.IsNullOrEmpty(version) && int.TryParse(version.Split('.', ',')[0], out major) && major >= 10)
                            return true;
                    }
                }
                catch (Exception)
                {
                }
            }
            return false;
        }
    }
}
