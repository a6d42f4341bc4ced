/*
 * Hosts a CEF browser that shows a local HTML homework viewer and relays JSON messages between
 * that page and HomeWorkViewModel. The constructor builds the controls, creates the JSON helper,
 * hooks events and sets the button images. OnLoad reads the style setting and schedules
 * InitWebView, which adds the browser on the UI thread. The nested CEF client passes "ready" to
 * DoHw and every other message to RecieveCefMsg, which dispatches on the action name and posts
 * results back through makeEditMsg. Disposal unhooks the handlers, clears the images and nulls the
 * browser and helper fields, which PostWebPage checks. SetCookieTask copies the app web client's
 * cookies for four known URIs into CEF's global cookie store.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using DorlaTo.Platform.Core.MVVM;

using System.Windows.Forms;
using System.Drawing;
using static DorlaTo.Common.Log;
using App = DorlaTo.Platform.Core.App;
using DorlaTo.Common;
using DorlaTo.Common.Extension;
using DorlaTo.Common.Global;
using DorlaTo.Common.Res;
using DorlaTo.Platform.Core;
using log4net;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using DorlaTo.Platform.Util;
using Newtonsoft.Json;

namespace DorlaTo.Homework.NewHomeWork
{
    public partial class FrmNHomeWork : HomeWorkDesign
    {
        #region 事件
        #endregion
        #region 属性
        private readonly ILog _logger = LogManager.GetLogger("moduleHomework");
        /// <summary>
        /// Setting the mode also pushes it into the view model through SetModel, so it may only be
        /// assigned after the base constructor has supplied the view model.
        /// </summary>
        public EnumHomeWork HwModel 
        {
            get { return _hwModel; }
            set { _hwModel = value; SetModel(value); }
        }

        #endregion

        #region 构造
        /// <summary>
        /// Order matters: InitializeComponent must create pbback, pviewhomework and panel1 before
        /// registerhandler and initimage touch them, and initvar must create the JSON helper before
        /// any page message can arrive.
        /// </summary>
        public FrmNHomeWork()
            : base(new HomeWorkViewModel())
        {
            InitializeComponent();
            initvar();
            registerhandler();
            initimage();
        }

        /// <summary>
        /// Runs when the form is disposed; after it, web_view and _jsonhelper are null, so late
        /// callbacks that go through PostWebPage are skipped.
        /// </summary>
        private void FrmViewStuHomeworkResult_Disposed(object sender, EventArgs e)
        {
            removehandler();
            disposeimage();
            DisposeReferece();
        }
        #endregion

        #region 方法
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                base.OnLoad(e);
                // The style value becomes a query string; with a style of "blue" this is
                // "mode=blue", and InitWebView appends it as "…homeworkViewer.html?mode=blue".
                _cssStyle = "mode=" + DorlaTo.Common.Global.GlobalVariant.Instance.ProductProject.Resource.HomeWorkStyle;
                // InitWebView posts its control work with BeginInvoke, so it behaves the same
                // whichever thread TaskHandler calls it on.
                DorlaTo.Common.CharHelper.MultisTask.TaskHandler(2, InitWebView);
            }
            catch (Exception ex)
            {
                // A failure here is only logged as a warning; the form still shows, possibly
                // without its browser.
                _logger.Warn("加载页面异常", ex);
            }
        }

        private void initvar()
        {
           
            // The helper builds every message string posted to the page.
            _jsonhelper = new JsonHelper();
        }

        private void DisposeReferece()
        {
            _jsonhelper = null;
            web_view = null;
        }

        protected override void OnResize(EventArgs e)
        {
            // Resize can fire before the handle exists or after disposal; the guard then skips
            // both the base handling and the re-centering.
            if (!IsHandleCreated || IsDisposed || ViewModel == null)
            {
                return;
            }
            base.OnResize(e);
            // Asks the view model to re-position pviewhomework within panel1 after each resize.
            ViewModel.setcenter(panel1, pviewhomework);
        }

        /// <summary>
        /// Null until InitWebView's queued action has run, and null again after disposal.
        /// </summary>
        private CefWebBrowser web_view;
        private JsonHelper _jsonhelper;
        private string _cssStyle;
        private EnumHomeWork _hwModel;

        private void initimage()
        {
            pbback.SetImage(t => t.DownImage, ImageResource.Nhomework_return_down);
            pbback.SetImage(t => t.HoverImage, ImageResource.Nhomework_return_over);
            pbback.SetImage(t => t.NormalImage, ImageResource.Nhomework_return_up);
            pbback.Mode = true;
            pviewhomework.SetImage(t => t.Image, ImageResource.Nhomework_srch_hmw);
        }

        /// <summary>
        /// Clears the same four image slots that initimage filled.
        /// </summary>
        private void disposeimage()
        {
            pbback.SetImage(t => t.DownImage,null);
            pbback.SetImage(t => t.HoverImage, null);
            pbback.SetImage(t => t.NormalImage, null);
            pviewhomework.SetImage(t => t.Image, null);
        }

        private void registerhandler()
        {
            Disposed += FrmViewStuHomeworkResult_Disposed;
            pbback.Click += pbback_Click;
            // ViewModel_EventHwHandler uses web_view and _jsonhelper directly, so the view model
            // must raise this event only once the browser exists and before disposal.
            this.ViewModel.EventHwHandler += ViewModel_EventHwHandler;
        }

        

        /// <summary>
        /// Only the third argument is used; it becomes the single argument of the page action
        /// "setStudentHomeworkContent".
        /// </summary>
        private void ViewModel_EventHwHandler(object arg1, EnumHomeWork arg2, object arg3)
        {
            UcCefClient.PostWebPageMessage(web_view.Browser, _jsonhelper.makeEditMsg("setStudentHomeworkContent", new object[] { arg3 }));
        }

        /// <summary>
        /// 把结果交给页面；上传完成的回调可能在窗体关闭后才到
        /// </summary>
        private void PostWebPage(string action, object answer)
        {
            // The fields are copied to locals so that disposal nulling them between the check and
            // the call cannot matter; after disposal the message is dropped silently.
            var view = web_view;
            var json = _jsonhelper;
            if (view != null && json != null)
            {
                UcCefClient.PostWebPageMessage(view.Browser, json.makeEditMsg(action, new object[] { answer }));
            }
        }

        private void removehandler()
        {
            Disposed -= FrmViewStuHomeworkResult_Disposed;
            pbback.Click -= pbback_Click;
            // The view model may already be gone during disposal, so the unsubscription is
            // guarded.
            if (ViewModel != null) 
            {
                ViewModel.EventHwHandler -= ViewModel_EventHwHandler; 
            }
        }

        void pbback_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// 设置作业模式
        /// </summary>
        private void SetModel(EnumHomeWork model)
        {
            ViewModel.HwModel = model;
        }

        /// <summary>
        /// 初始化userWebview
        /// </summary>
        private void InitWebView()
        {

            // BeginInvoke queues the work on the UI thread and returns at once; it needs the
            // window handle, which exists by the time OnLoad runs.
            BeginInvoke(new MethodInvoker(() =>
            {
                var param = _cssStyle;
                // The viewer is loaded from a file URL, and this setting gives such pages
                // universal access to other origins.
                var browserSetting = new CefBrowserSettings { UniversalAccessFromFileUrls = CefState.Enabled };

                web_view = new CefWebBrowser { BackColor = Color.White };
                web_view.AllowDrop = false;
                // The client is given the browser so its message callback can reach the hosting
                // form through the browser's parents.
                web_view.Client = new ViewResultCefClient(web_view);
                web_view.BrowserSettings = browserSetting;

                var webpath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"tool\homework\homeworkViewer.html");


                if (!string.IsNullOrEmpty(param))
                {
                    web_view.StartUrl = new Uri(webpath).ToString() + "?" + param;
                }
                else
                {
                    web_view.StartUrl = new Uri(webpath).ToString();
                }
               

                web_view.Dock = DockStyle.Fill;
                // The browser has to sit in panel2 on this form: ViewResultCefClient finds the
                // form as the browser's Parent.Parent.
                panel2.Controls.Add(web_view);
            }));
        }

        private static AutoResetEvent autoResetEvent = new AutoResetEvent(false);

        /// <summary>
        /// Turns "name:value" into "name=value" from the first two colon-separated pieces;
        /// "mode:dark" gives "mode=dark", "a:b:c" gives "a=b", and text without a colon throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string toQuerystr(string str)
        {
            var arr = str.Split(':');

            var propertyName = arr[0];
            var propertyValue = arr[1];

            var rs = string.Format("{0}={1}", propertyName, propertyValue);
            return rs;

        }


        /// <summary>
        /// Each message is JSON for an ActionMsg with an action name and positional arguments, and
        /// every case reads them by index. Unknown actions are ignored, and any exception, such as
        /// a missing index, is logged and the message dropped.
        /// </summary>
        public void RecieveCefMsg(string msg)
        {
            try
            {
                _logger.DebugFormat("接收到的消息", msg);
                ActionMsg objmsg = Newtonsoft.Json.JsonConvert.DeserializeObject<ActionMsg>(msg);
                var action = objmsg.action;
                switch (action)
                {
                    case "viewUserScoreHistory":
                        // Invoke runs the call on the UI thread and blocks this caller until it
                        // finishes.
                        Invoke(new MethodInvoker(() =>
                        {
                            ViewModel.ShowUserScore(objmsg.arguments[0].ToString(), objmsg.arguments[1].ToString());
                        }));

                        break;
                    //获得学生信息
                    case "getUserHomeworkAnswer":
                       
                        // Argument layout: [0] and [3] go to the view model, [1] is the user id
                        // and [4] the completion value; [2] is not read.
                        var userId = objmsg.arguments[1].ToString();
                        var homeworkComplete = objmsg.arguments[4].ToString();

                       var hwComplete= ViewModel.GetUserHomeworkAnswerNModel(userId, objmsg.arguments[0].ToString(), objmsg.arguments[3].ToString());
                       
                       // The answer reaches the page before the attachment download starts.
                       UcCefClient.PostWebPageMessage(web_view.Browser, _jsonhelper.makeEditMsg("setUserHomeworkAnswer", new object[] { hwComplete.homeWorkComplete }));

                       // The attachment list comes from the answer just loaded, so this must
                       // follow GetUserHomeworkAnswerNModel.
                       ViewModel.asycDownStudentProduce(userId, homeworkComplete, hwComplete.attList);

                        break;
                    case "setUserHomeworkproduce":
                        Invoke(new MethodInvoker(() =>
                        {
                            ViewModel.ViewStudentProduce(objmsg.arguments[0].ToString(), objmsg.arguments[1].ToString(), objmsg.arguments[2].ToString());
                        }));

                        break;
                    //老师的作业列表：页码、每页条数
                    case "getHomeworkList":
                        // Arguments are page number then page size; Convert.ToInt32 accepts both
                        // JSON numbers and numeric strings.
                        PostWebPage("showHomeworkList", ViewModel.GetHomeworkList(Convert.ToInt32(objmsg.arguments[0]), Convert.ToInt32(objmsg.arguments[1])));
                        break;
                    //一个班级的作业和统计：作业id、班级id
                    case "showHomeworkResult":
                        // Both ids are stored on the view model before DoHw is called; this case
                        // posts nothing back itself.
                        ViewModel.HomeworkId = objmsg.arguments[0].ToString();
                        ViewModel.ClassId = objmsg.arguments[1].ToString();
                        ViewModel.DoHw();
                        break;
                    //发布作业：作业、附件文件；超过10MB的附件弹出提示，不发布
                    case "publishHomework":
                        Invoke(new MethodInvoker(() =>
                        {
                            // The first argument is a HomeWork object in JSON, the second a JSON
                            // string array of file paths; the outcome reaches the page later
                            // through the callback, which goes through PostWebPage so that it is
                            // dropped once the form is disposed.
                            ViewModel.PublishHomework(JsonConvert.DeserializeObject<DorlaTo.ModelService.HomeWork>(objmsg.arguments[0].ToString()),
                                JsonConvert.DeserializeObject<string[]>(objmsg.arguments[1].ToString()), ok => PostWebPage("publishHomework", ok));
                        }));
                        break;
                    //批阅：学生id、等级、评语
                    case "markHomework":
                        // Arguments are student id, grade and comment; Mark's result is posted
                        // back under the same action name.
                        PostWebPage("markHomework", ViewModel.Mark(objmsg.arguments[0].ToString(), objmsg.arguments[1].ToString(), objmsg.arguments[2].ToString()));
                        break;
                    //错题本：保存（科目id、资源目录、错题）、删除（科目id、错题id）、重算错题数
                    case "appendErrorTopics":
                        // The three error-note actions call the service directly and post nothing
                        // back to the page.
                        ViewModel.Service.SaveErrorNote(objmsg.arguments[0].ToString(), objmsg.arguments[1].ToString(), objmsg.arguments[2].ToString());
                        break;
                    case "delTopic":
                        ViewModel.Service.DeleteTopic(objmsg.arguments[0].ToString(), objmsg.arguments[1].ToString());
                        break;
                    case "refreshErrorData":
                        ViewModel.Service.CheckErrorInfo();
                        break;
                    //习题集自测记录：目录、记录
                    case "saveSelfTestResult":
                        // The whole raw message is passed, not just its arguments.
                        ViewModel.Service.SaveSelfTestResult(msg);
                        break;
                }
            }
            catch (Exception e)
            {
                _logger.WarnFormat("接受cef消息异常", e);
            }

        }


        /// <summary>
        /// Routes page messages arriving through CEF to the FrmNHomeWork that hosts the browser.
        /// </summary>
        private class ViewResultCefClient : UcCefClient
        {

            public ViewResultCefClient(CefWebBrowser core):base(core)
            {
            }

            protected override bool OnWebPageMessageReceived(CefBrowser browser, string messageBody)
            {
                Console.WriteLine("Info:UcNleanigCefClient:OnWebPageMessageReceived: " + messageBody);
                var webBrowser = CefWebBrowser.FromCefBrowser(browser);
                // Returning false leaves the message unhandled when the browser is not wrapped by
                // a CefWebBrowser.
                if (webBrowser == null) return false;
                // The "as" cast gives null unless the browser sits two levels below a
                // FrmNHomeWork, that is, inside panel2.
                var currentViewResult = webBrowser.Parent.Parent as FrmNHomeWork;
                if ("ready" == messageBody)
                {
                    // The page sends "ready" once loaded, and this starts DoHw with whatever
                    // homework and class ids the view model already holds.
                    currentViewResult.ViewModel.DoHw();
                }
                else
                {
                    currentViewResult.RecieveCefMsg(messageBody);
                    Console.WriteLine(1 + DateTime.Now.ToString());
                }
                
                return true;

            }
        }
        #endregion


    }

    /// <summary>
    /// A CEF task that runs Execute on a CEF thread. Four URIs are handled in turn, each skipped
    /// when null, and each cookie is stored against the URI it was read from. An exception anywhere
    /// stops the remaining steps and is logged.
    /// </summary>
    internal class SetCookieTask : CefTask
    {
        /// <summary>
        /// Passed to every SetCookie call, for all four URIs.
        /// </summary>
        public CefSetCookieCallback _callback;
        protected override void Execute()
        {
            try
            {

                // Cookies go into CEF's global store, which browsers using the default request
                // context share.
                var cookieManager = CefCookieManager.GetGlobal(null);

                Logger.Debug("开始执行语句块:if (WebClient.ValtetroUri != null)");

                if (App.WebClient.ValtetroUri != null)
                {



                    // Only the name and value are copied; domain, path and expiry are left at
                    // CefCookie defaults.
                    foreach (Cookie c in App.WebClient.Cookies.GetCookies(App.WebClient.ValtetroUri))
                    {
                        CefCookie cookie = new CefCookie();

                        cookie.Name = c.Name;
                        cookie.Value = c.Value;

                        Logger.Debug(string.Format("WebClient.ValtetroUri:{0}    c.Name:{1}", App.WebClient.ValtetroUri, cookie.Name));

                        cookieManager.SetCookie(App.WebClient.ValtetroUri.ToString(), cookie, _callback);

                    }





                }
                Logger.Debug("结束执行语句块:if (WebClient.ValtetroUri != null)");

                Logger.Debug("开始执行语句块:if (WebClient.CasUri != null)");
                // Same copy as above, for the CAS URI.
                if (App.WebClient.CasUri != null)
                {

                    foreach (Cookie c in App.WebClient.Cookies.GetCookies(App.WebClient.CasUri))
                    {
                        CefCookie cookie = new CefCookie();

                        cookie.Name = c.Name;
                        cookie.Value = c.Value;

                        Logger.Debug(string.Format("WebClient.CasUri:{0}    c.Name:{1}", App.WebClient.CasUri, cookie.Name));

                        cookieManager.SetCookie(App.WebClient.CasUri.ToString(), cookie, _callback);

                    }



                }
                Logger.Debug("结束执行语句块:if (WebClient.CasUri != null)");

                Logger.Debug("开始执行语句块:if (WebClient.ResPlatformUri != null)");
                // Same copy for the resource platform URI.
                if (App.WebClient.ResPlatformUri != null)
                {

                    foreach (Cookie c in App.WebClient.Cookies.GetCookies(App.WebClient.ResPlatformUri))
                    {
                        CefCookie cookie = new CefCookie();

                        cookie.Name = c.Name;
                        cookie.Value = c.Value;

                        Logger.Debug(string.Format("WebClient.ResPlatformUri:{0}    c.Name:{1}", App.WebClient.ResPlatformUri, cookie.Name));


                        cookieManager.SetCookie(App.WebClient.ResPlatformUri.ToString(), cookie, _callback);

                    }



                }
                Logger.Debug("结束执行语句块:if (WebClient.ResPlatformUri != null)");


                Logger.Debug("开始执行语句块:if (WebClient.ResPlatformCasUri != null)");
                // Same copy for the resource platform's CAS URI.
                if (App.WebClient.ResPlatformCasUri != null)
                {

                    foreach (Cookie c in App.WebClient.Cookies.GetCookies(App.WebClient.ResPlatformCasUri))
                    {
                        CefCookie cookie = new CefCookie();

                        cookie.Name = c.Name;
                        cookie.Value = c.Value;

                        Logger.Debug(string.Format("WebClient.ResPlatformCasUri:{0}    c.Name:{1}", App.WebClient.ResPlatformCasUri, cookie.Name));

                        cookieManager.SetCookie(App.WebClient.ResPlatformCasUri.ToString(), cookie, _callback);

                    }


                }
                Logger.Debug("结束执行语句块:if (WebClient.ResPlatformCasUri != null)");


            }
            catch (Exception ex)
            {
                Logger.Error("FrmNHomeWork.cs文件中的SetCookieTask.Execute方法执行异常.", ex);
            }

        }

    }
}
