/*
 * Serves as the entry point: it sets up WinForms rendering and a UI synchronization context, hooks
 * DorlaToProgram's Begin and End to AppBase's program events, runs TeacherApp, and calls
 * ProgramEnd once Start returns.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DorlaTo.Core;
using DorlaTo.Platform.Core.App;

namespace DorlaTo.Start
{
    /// <summary>
    /// 教师端入口
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // 界面同步上下文先在主线程建立（欢迎屏在它自己的线程建窗体）
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var program = new DorlaToProgram();
            AppBase.ProgramBeginEvent += program.Begin;
            AppBase.ProgramEndEvent += program.End;
            new TeacherApp().Start();
            AppBase.ProgramEnd();
        }
    }
}
