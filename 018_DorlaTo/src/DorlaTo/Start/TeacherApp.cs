using System.Windows.Forms;
using DorlaTo.Common.Global;
using DorlaTo.Common.ICore;
using DorlaTo.Core.Models;
using DorlaTo.Core.View;
using DorlaTo.Core.VModel;
using DorlaTo.DataAccess;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.ICore;

namespace DorlaTo.Start
{
    /// <summary>
    /// 教师端应用：登录后运行主窗体，关闭主窗体时退出登录
    /// </summary>
    public class TeacherApp : AppBase
    {
        protected override void Main()
        {
            Name = "Teacher.DorlaTo";
            WebClient.Intiailize();
            // 各部分的LibLoader，以及没有LibLoader的模块的登记
            // 作业：学生作业模块要注册界面服务，界面层在InitApp后才有，所以用时才创建
            var homeworkHost = new System.Lazy<IHost>(() => new DorlaTo.Homework.Module.StuHomeworkModule());
            MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<IHost>(() => homeworkHost.Value, "moduleHomework");
            var errorXtHost = new DorlaTo.Homework.Module.ErrorXtModule();
            MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<IHost>(() => errorXtHost, errorXtHost.Name);
            var xtzHost = new DorlaTo.Homework.Module.XtzCommidityModule();
            MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<IHost>(() => xtzHost, xtzHost.Name);
            MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<DorlaTo.ICore.IDataBaseTools>(() => new DorlaTo.DataAccess.AdoDotNet.DBTools(), "DBTools");
        }

        protected override void RunShell()
        {
            var configDao = DaoFactory.CreateUserConfigDao(RepositoryType.Database);
            GlobalVariant.Instance.SystemConfig = configDao.GetDefaultSystemConfig();
            using (var login = new FrmLoginView(new LoginViewModel()))
            {
                if (login.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }
            configDao.SaveSystemConfig(GlobalVariant.Instance.SystemConfig);
            GlobalVariant.Instance.UserConfig = configDao.GetDefaultUserConfig();
            // 登录后的同步
            var main = new FrmMain();
            Shell = main;
            var builder = MyApp.ServiceLocator.GetInstance<IObjectBuilder>();
            builder.AddBuilder<IView>(() => main, main.ViewName);
            builder.AddBuilder<IMainViewService>(() => main);
            MyApp.NetworkContext = new AppNetwork { MainView = main };
            MyApp.NetworkContext.Inialize();
            MyApp.NetworkContext.SetCurrentAdapter();
            MyApp.NetworkContext.StartMonitor();
            base.RunShell();
            Application.Run(main);
            MyApp.NetworkContext.Dispose();
            ServerAuth.SendLogoOut();
        }
    }
}
