using System;
using System.IO;
using System.Windows.Forms;
using DorlaTo.BlackBord.Services;

namespace DorlaTo.BlackBord
{
    /// <summary>
    /// 黑板程序入口。参数：登录用户id、主程序窗口句柄，
    /// 可再加一个板书文件（.dbb，黑板打开它）或目录（新板书文件存放处）
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The user folder is fixed when BlackDataService is first used, so the id goes in first.
            BlackDataService.usetid = args.Length > 0 ? args[0] : "";
            long handle;
            if (args.Length > 1 && long.TryParse(args[1], out handle))
            {
                BlackDataService.MainHandle = new IntPtr(handle);
            }
            if (args.Length > 2)
            {
                if (Directory.Exists(args[2]))
                {
                    BlackDataService.NewFilepath = args[2].TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
                }
                else
                {
                    BlackDataService.ReadZipFilepath = args[2];
                }
            }
            Application.Run(new FrmBlackbord());
        }
    }
}
