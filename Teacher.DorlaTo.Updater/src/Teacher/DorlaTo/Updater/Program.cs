/*
 * Checks for an update, stops any copy of the update program that is already running, and if an
 * update is reported, launches that program with paths it builds. Main reads an optional flag
 * argument and gives it to UpdateService.GetUpdateInfo, whose boolean result decides whether
 * StartUpdate runs. Stopping comes before the launch, so the freshly started process is not killed
 * by the name match. The launch uses the parent of the working directory and an executable name
 * chosen from ConfigService's project type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using CheckUpdate.Service;
using Teacher.DorlaTo.Updater.Service;

namespace Teacher.DorlaTo.Updater
{
    class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool myisChangebg = false;
            // With no arguments the flag stays false; a first argument of "0" gives false and any
            // other value, such as "1", gives true.
            if (args.Length >= 1)
            {
                if (args[0] == "0")
                    myisChangebg = false;
                else
                    myisChangebg = true;
            }
            var result = UpdateService.Instance.GetUpdateInfo(myisChangebg);
            // This runs whether or not an update was found.
            CheckUpdateService();

            if (result)
            {
                StartUpdate();
            }
        }

        /// <summary>
        /// Maps a lowercase branch name to the executable to start afterwards. Unknown branches get
        /// Student.exe, and if anything throws, the branch name itself is returned.
        /// </summary>
        private static string getAppName(string branch)
        {
            try
            {
                string editoAppName = "Student.DorlaTo.Start.exe";
                string appName = "Student.exe";
                Dictionary<string,string> mydic = new Dictionary<string,string>();
                mydic.Add("common",editoAppName);
                mydic.Add("common4x", editoAppName);

                mydic.Add("common2x", appName);
                mydic.Add("lztianyu2x", appName);

                mydic.Add("gardetro", editoAppName);
                mydic.Add("gardetro2x", appName);

                mydic.Add("selbevex", appName);
                mydic.Add("peldara", appName);
                mydic.Add("zaldara", appName);
                mydic.Add("lorsania", editoAppName);

                mydic.Add("belrotro", editoAppName);
                mydic.Add("jalnedor", editoAppName);
                mydic.Add("cysavel", editoAppName);

                // For example, "common4x" gives Student.DorlaTo.Start.exe, while "common2x" or an
                // unlisted name gives Student.exe.
                if (mydic.ContainsKey(branch))
                    return mydic[branch];
                return appName;
            }
            catch (Exception)
            {
                return branch;
            }
        }



        /// <summary>
        /// 启动更新程序
        /// </summary>
        private static void StartUpdate()
        {
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = GlobalVariant.Instance.UpdateAppPath;
                process.StartInfo.WorkingDirectory = new FileInfo(GlobalVariant.Instance.UpdateAppPath).DirectoryName;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.RedirectStandardOutput = true;
                // "../" is resolved against the current working directory, not the executable's
                // folder.
                DirectoryInfo updateDirectoryInfo = new DirectoryInfo("../");
                string targetPath = updateDirectoryInfo.FullName;
                // With a working directory of C:\app\Updater, FullName is "C:\app\", and trimming
                // the final character gives "C:\app". A path of one character or less launches
                // nothing.
                if (targetPath.Length > 1)
                {
                    targetPath = targetPath.Substring(0, targetPath.Length - 1);
                    //获取应用程序名字
                    string appName = getAppName(ConfigService.Instance.ProjectType.ToLower());
                    string appPath = Path.Combine(targetPath, appName);

                    // Each argument is wrapped in quotes so that paths containing spaces reach the
                    // update program as single arguments.
                    process.StartInfo.Arguments = string.Format("\"{0}\" \"{1}\" \"{2}\"", targetPath, appPath, GlobalVariant.Instance.MbUpdatePath);
                    process.Start();
                }
            }
            catch (Exception)
            {
                MessageBox.Show("更新程序下载出错");
            }
        }

        /// <summary>
        /// Kills every process whose name equals the update program's file name without extension,
        /// so "C:\x\Updater.exe" matches processes named "Updater".
        /// </summary>
        private static void CheckUpdateService()
        {
            string processName = Path.GetFileNameWithoutExtension(GlobalVariant.Instance.UpdateAppPath);
            Process[] serviceproc = Process.GetProcessesByName(processName);
            foreach (Process item in serviceproc)
            {
                item.Kill();
                item.Close();
                item.Dispose();
                System.Diagnostics.Trace.WriteLine("系统更新:  关闭存在更新服务");
            }
        }
    }
}
