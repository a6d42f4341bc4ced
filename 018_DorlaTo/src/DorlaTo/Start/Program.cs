using System;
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
            var program = new DorlaToProgram();
            AppBase.ProgramBeginEvent += program.Begin;
            AppBase.ProgramEndEvent += program.End;
            new TeacherApp().Start();
            AppBase.ProgramEnd();
        }
    }
}
