/*
 * Implements the teacher AppBase. Main registers every module host and service with the
 * ServiceLocator's IObjectBuilder under its name. RunShell shows the splash and login; if login
 * succeeds it creates FrmMain and registers it as a view and as IMainViewService. It then starts
 * network monitoring, runs the post-login syncs and enters the message loop. Cleanup steps are
 * attached to AppExitEvent as they are set up; after the main window closes, the network context
 * is disposed and logout is sent.
 */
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
            // The web client is initialised before any loader or later sync sends a request.
            WebClient.Intiailize();
            // 各部分的LibLoader，以及没有LibLoader的模块的登记
            // 学习袋；它的下载任务管理每次取得一个新的（任务列表共用）
            new DorlaTo.LearningBags.LibLoader();
            MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<DorlaTo.ICore.ITransfer.ILearningBagManager>(() => new DorlaTo.LearningBags.Transfer.LearningBagManager(), "LearningBagManager");
            // 阅读器（书架打开书时按"moduleReader"打开，启动步骤中登记它的界面服务IReaderUI）和学习档案
            var readerHost = new DorlaTo.Read.Module.ReaderModule();
            // The lambda returns the single instance created here, so every lookup of this name
            // yields the same host.
            MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<IHost>(() => readerHost, readerHost.Name);
            var archiveHost = new DorlaTo.Read.Module.ReaderArchive();
            MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<IHost>(() => archiveHost, archiveHost.Name);
            // 书架（"moduleShelf"，注册IBookshelfUI）、尚学动漫（"moduleSXMove"）、微课室（"moduleWeiKeTang"）
            foreach (IHost shelfHost in new IHost[] { new DorlaTo.Bookshelf.Module.BookshelfModule(), new DorlaTo.Bookshelf.SXMove.SXMoveModuel(), new DorlaTo.Bookshelf.MicroClassroomTeacher.WeiKeTangModuel() })
            {
                // The loop variable is copied into a local so each builder returns its own module.
                IHost host = shelfHost;
                MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<IHost>(() => host, host.Name);
            }
            // 书城（"moduleShop"、"moduleShopBookDetail"）
            new DorlaTo.Shop.LibLoader();
            // 个人中心、班级空间、互动课堂
            new DorlaTo.PersonalCenter.LibLoader();
            // 业务总线、书籍包、加密和传输服务；使用记录在退出时存到本地
            new DorlaTo.ModelService.LibLoader();
            new DorlaTo.BookPack.LibLoader();
            var serviceBuilder = MyApp.ServiceLocator.GetInstance<IObjectBuilder>();
            serviceBuilder.AddBuilder<ICryptoService>(() => new DorlaTo.Common.Crypto.CryptoService(), DorlaTo.Common.CommonStringDefinition.CRYPTO);
            var resourceTasks = new DorlaTo.ModelService.Transfer.ResourceTaskManager();
            // Like the book manager below, one shared instance is returned on every lookup.
            serviceBuilder.AddBuilder<DorlaTo.ICore.ITransfer.IResourceFileManager>(() => resourceTasks, "ResourceTaskManager");
            var bookTasks = new DorlaTo.ModelService.Transfer.BookTaskManager();
            serviceBuilder.AddBuilder<DorlaTo.ICore.ITransfer.IBookTaskManager>(() => bookTasks, "BookTaskManager");
            serviceBuilder.AddBuilder<DorlaTo.ICore.ITransfer.ITransferHelper>(() => new DorlaTo.ModelService.Transfer.TransferHelper(), "TransferHelper");
            AppExitEvent += () => ((DorlaTo.ModelService.UserActionService)DorlaTo.Platform.Core.Service.FacadeExtension.BusLayer(MyApp.Facade).UserAction).SaveLocalFile();
            // 作业：学生作业模块要注册界面服务，界面层在InitApp后才有，所以用时才创建
            var homeworkHost = new System.Lazy<IHost>(() => new DorlaTo.Homework.Module.StuHomeworkModule());
            // The first lookup constructs the module; later lookups return that same instance.
            MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<IHost>(() => homeworkHost.Value, "moduleHomework");
            var errorXtHost = new DorlaTo.Homework.Module.ErrorXtModule();
            MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<IHost>(() => errorXtHost, errorXtHost.Name);
            var xtzHost = new DorlaTo.Homework.Module.XtzCommidityModule();
            MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<IHost>(() => xtzHost, xtzHost.Name);
            MyApp.ServiceLocator.GetInstance<IObjectBuilder>().AddBuilder<DorlaTo.ICore.IDataBaseTools>(() => new DorlaTo.DataAccess.AdoDotNet.DBTools(), "DBTools");
        }

        protected override void RunShell()
        {
            // 欢迎屏在登录窗体之前建好（Mono下两个界面线程同时建窗体会出错）
            Splash.Start();
            var configDao = DaoFactory.CreateUserConfigDao(RepositoryType.Database);
            // The system config is read before the login dialog and saved back only after a
            // successful login.
            GlobalVariant.Instance.SystemConfig = configDao.GetDefaultSystemConfig();
            using (var login = new FrmLoginView(new LoginViewModel()))
            {
                if (login.ShowDialog() != DialogResult.OK)
                {
                    // Cancelling the login returns here, so no main window is created, no network
                    // monitoring starts and no logout is sent.
                    return;
                }
            }
            configDao.SaveSystemConfig(GlobalVariant.Instance.SystemConfig);
            GlobalVariant.Instance.UserConfig = configDao.GetDefaultUserConfig();
            var main = new FrmMain();
            Shell = main;
            var builder = MyApp.ServiceLocator.GetInstance<IObjectBuilder>();
            // The main window is registered under its ViewName "viewFrmMain".
            builder.AddBuilder<IView>(() => main, main.ViewName);
            builder.AddBuilder<IMainViewService>(() => main);
            // The network context receives the main window before it is initialised, its adapter
            // is chosen and monitoring starts.
            MyApp.NetworkContext = new AppNetwork { MainView = main };
            MyApp.NetworkContext.Inialize();
            MyApp.NetworkContext.SetCurrentAdapter();
            MyApp.NetworkContext.StartMonitor();
            // 登录后的同步
            // 书架上各书在平台上的版本（后台取，主界面关闭时停止）
            new DorlaTo.Bookshelf.ServercommidityVersion().GetServercommidityVersion();
            // 教学元素类型（MEF目录bin\{ApplicationTypeName}.DorlaTo.CommonCon.dll），教学对象按类型创建，退出时卸载
            var teachTypes = (DorlaTo.ModelService.Service.TeachControlTypeFactory)((DorlaTo.ModelService.TeachService)DorlaTo.Platform.Core.Service.FacadeExtension.BusLayer(MyApp.Facade).TeachBus).TeachControlTypeFactory;
            teachTypes.LoadAllTeachControlTypeMetaData();
            AppExitEvent += () => teachTypes.UnLoadAllTeachControlTypeMetaData();
            // 互动课堂的广播（当前课堂主机、锁屏），退出时停止
            DorlaTo.ModelService.ClassSpaceSvrManager.StartReceiveBroadcast();
            AppExitEvent += () => DorlaTo.ModelService.ClassSpaceSvrManager.StopReceiveBroadcast();
            // 数据字典、平台上的用户信息（没有中心账号时同步账号），上次的使用记录在后台上传
            new DorlaTo.ModelService.ServerDataService.Dic_SvrManager().GetDic_SvrList();
            var userInfoSvr = new DorlaTo.ModelService.UserInfSvrManager();
            GlobalVariant.Instance.Userinfo = userInfoSvr.user_getUserInfoByOrgAccount(GlobalVariant.Instance.User.id);
            // accountSync runs only when user info came back with an empty center key, and its
            // result is stored as that key.
            if (GlobalVariant.Instance.Userinfo != null && GlobalVariant.Instance.Userinfo.result != null && GlobalVariant.Instance.Userinfo.result.sysUser != null
                && string.IsNullOrEmpty(GlobalVariant.Instance.Userinfo.result.sysUser.center_user_key))
            {
                GlobalVariant.Instance.Userinfo.result.sysUser.center_user_key = userInfoSvr.accountSync(GlobalVariant.Instance.User.id, GlobalVariant.Instance.Userinfo.result.sysUser.School_Org_id);
            }
            var userAction = (DorlaTo.ModelService.UserActionService)DorlaTo.Platform.Core.Service.FacadeExtension.BusLayer(MyApp.Facade).UserAction;
            // The upload runs on the thread pool, so startup continues without waiting for it.
            System.Threading.ThreadPool.QueueUserWorkItem(state => userAction.UploadLocalFile());
            // 已加入班级的缓存（课堂广播按它判断），平台在线时才取
            DorlaTo.ModelService.ClassSpaceSvrManager.UpdateCacheAsync();
            base.RunShell();
            // The splash closes only when the main window is first shown.
            main.Shown += (s, e) => Splash.End();
            // Blocks until the main window closes; the network context is disposed and logout is
            // sent only after that.
            Application.Run(main);
            MyApp.NetworkContext.Dispose();
            ServerAuth.SendLogoOut();
        }
    }
}
