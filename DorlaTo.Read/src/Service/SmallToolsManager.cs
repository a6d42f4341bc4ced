/*
 * Launches and stops two helper executables kept in a tool folder beside the application, all
 * through one shared instance. Each start method first checks by process name that no copy is
 * already running. It then records the new process both in its own field and in pCurrent, the tool
 * started most recently. The stop methods kill their own tool and then whatever pCurrent holds,
 * while StopCurrentApp kills only pCurrent and clears whichever tool field matched it.
 */
using System;
using System.Windows.Forms;

namespace DorlaTo.Read.Service
{
    public class SmallToolsManager
    {
        /// <summary>
        /// Ends with a backslash, so appending an exe name gives a path inside the tool subfolder
        /// of the startup folder.
        /// </summary>
        private string _AppPath = Application.StartupPath + "\\tool\\";
        private static System.Diagnostics.Process pSearchLight;
        private static System.Diagnostics.Process pBlackScreen;
        private static System.Diagnostics.Process pCurrent;

        private static SmallToolsManager instance;
 
        /// <summary>
        /// Created lazily on first access; since the constructor is private, this is the only way
        /// to get an instance.
        /// </summary>
        public static SmallToolsManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SmallToolsManager();
                }
                return instance;
            }
        }
 
        private SmallToolsManager()
        {
 
        }
        public void StratSearchLight(EventHandler exitedHandler = null)
        {
            try
            {
                // GetProcessesByName matches any running process with this name, given without the
                // .exe extension, whether or not this class started it; if one exists, nothing is
                // launched and the fields keep their old values.
                if (System.Diagnostics.Process.GetProcessesByName("searchlight").Length == 0)
                {
                    pSearchLight = new System.Diagnostics.Process();
                    pSearchLight.StartInfo.FileName = _AppPath + "searchlight.exe";
                    pCurrent = pSearchLight;
                    //注册退出做其他处理事件
                    pSearchLight.EnableRaisingEvents = true;
                    // The handler runs only because EnableRaisingEvents is set above, and it
                    // receives the Process object as sender.
                    if (exitedHandler != null)
                    {
                        pSearchLight.Exited += (p, e) =>
                        {
                            exitedHandler(p, e);
                        }; 
                    }
                    pSearchLight.Start();
                }
            }
            catch (Exception ex)
            {
                // Reached when Start throws, for example on a missing exe; pCurrent is cleared
                // only if it still points at this failed process, so another tool tracked there
                // stays tracked.
                if (object.ReferenceEquals(pCurrent, pSearchLight))
                {
                    pCurrent = null;
                }
                pSearchLight = null;
            }
        }
 
        public void StopSearchLight()
        {
            if (pSearchLight != null && !pSearchLight.HasExited)
            {
                pSearchLight.Kill();
            }
            // pCurrent may hold the black screen process if that was started later, so this kills
            // that tool too; pSearchLight stays set after its kill.
            if (pCurrent != null && !pCurrent.HasExited)
            {
                pCurrent.Kill();
                pCurrent = null;
            }
        }
 
        public void StartBlackScreen(EventHandler exitedHandler = null)
        {
            try
            {
                if (System.Diagnostics.Process.GetProcessesByName("MB").Length == 0)
                {
                    pBlackScreen = new System.Diagnostics.Process();
                    pBlackScreen.StartInfo.FileName = _AppPath + "MB.exe";
                    pCurrent = pBlackScreen;
                    //注册退出做其他处理事件
                    pBlackScreen.EnableRaisingEvents = true;
                    if (exitedHandler != null)
                    {
                        pBlackScreen.Exited += (p, e) =>
                        {
                            exitedHandler(p, e); 
                        };   
                    }
                    pBlackScreen.Start();
                }
            }
            catch (Exception ex)
            {
                if (object.ReferenceEquals(pCurrent, pBlackScreen))
                {
                    pCurrent = null;
                }
                pBlackScreen = null;
            }
        }
 
        public void StopBlackScreen()
        {
            if (pBlackScreen != null && !pBlackScreen.HasExited)
            {
                pBlackScreen.Kill();
            }
            // Likewise, a later-started search light process held in pCurrent is killed here as
            // well.
            if (pCurrent != null && !pCurrent.HasExited)
            {
                pCurrent.Kill();
                pCurrent = null;
            }
        }
 
        public void StopCurrentApp()
        {
            if (pCurrent != null)
            {
                // The matching tool field is cleared before the kill, so it no longer refers to
                // the stopped process.
                if (object.ReferenceEquals(pCurrent, pSearchLight))
                {
                    pSearchLight = null;
                }
                else if (object.ReferenceEquals(pCurrent, pBlackScreen))
                {
                    pBlackScreen = null;
                }
                if (pCurrent != null && !pCurrent.HasExited)
                {
                    pCurrent.Kill();
                }
                pCurrent = null;
            }
        }
         
    }
}
