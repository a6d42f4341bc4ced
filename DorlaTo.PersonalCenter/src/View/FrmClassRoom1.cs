/*
 * Shows a page from the application host in an embedded Chromium browser that fills the form, and
 * copies the application's own HTTP cookies into Chromium's global cookie store. The constructor
 * builds the browser, then posts SetCookieTask to CEF's IO thread, which walks up to four service
 * URIs held by WebClient and, for each one that is set, copies its stored cookies. The Disposed
 * handler releases the browser when the form goes away.
 */
using System;
using System.Windows.Forms;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using System.Diagnostics;
using DorlaTo.Platform.Core.App;
using System.Net;
using DorlaTo.Platform.Core.MVVM;
using WebClient = DorlaTo.Platform.Core.App.WebClient;

namespace DorlaTo.PersonalCenter.View
{
    public partial class FrmClassRoom1 : FrmViewBase
    {
        private CefWebBrowser web_view;

        public FrmClassRoom1()
        {
            InitializeComponent();
            RecordRegister();

            // The host URI text and the relative path are joined with no separator, so the address
            // is only correct if HostUri's string already ends where the path should begin.
            string url = string.Format("{0}{1}", MyApp.HostUri.ToString(), "sp/getClassInfo.do?index=1");

            Trace.WriteLine(string.Format("跳转页面-{0}", url));

            #region 这段与Web无关的代码在加载Cef环境以后执行

            // With this set to Disabled, pages loaded from file URLs cannot reach content from
            // other origins.
            var bs = new CefBrowserSettings();
            bs.UniversalAccessFromFileUrls = CefState.Disabled;


            web_view = new CefWebBrowser();
            web_view.BrowserSettings = bs;
            web_view.AllowDrop = false;
            web_view.StartUrl = url;
            web_view.AllowDrop = false;
            web_view.Dock = System.Windows.Forms.DockStyle.Fill;
            web_view.Client = new ClassRoomCefWebClient(web_view);
            this.Controls.Add(web_view);
            // Index 0 puts the browser at the front of the z-order, so it is docked last and fills
            // whatever space other docked controls leave.
            this.Controls.SetChildIndex(web_view, 0);

            //设置cookie                  
            CefRuntime.PostTask(CefThreadId.IO, new SetCookieTask());
            #endregion

            // The browser is released through the Disposed event, not through the designer's
            // Dispose override.
            this.Disposed += FrmClassRoom1_Disposed;
        }
        private void FrmClassRoom1_Disposed(object sender, EventArgs e)
        {
            // Clearing the field after disposal makes a second call do nothing.
            if (this.web_view != null)
            {
                web_view.Dispose();
                web_view = null;
            }
            this.Disposed -= FrmClassRoom1_Disposed;
        }

        public string ViewName
        {
            get { return "FrmClassRoom1"; }
        }

        private void RecordRegister()
        {
            Book.CustomControl.ButtonExtension.FormLifeRecord(this, "FrmClassRoom");
        }
    }

    /// <summary>
    /// Runs on CEF's IO thread when posted there, reading the cookie container on WebClient and
    /// writing into Chromium's global cookie store.
    /// </summary>
    class SetCookieTask : CefTask
    {
        protected override void Execute()
        {
            // A null callback means the manager is fetched without any completion notice.
            var manager = CefCookieManager.GetGlobal(null);

            //1. 主服务的Cookies，这需要资源平台做好兼容
            if (WebClient.ValtetroUri != null)
            {
                // Only cookies that the shared container would send to this URI are returned.
                CookieCollection cs = WebClient.Cookies.GetCookies(WebClient.ValtetroUri);

                foreach (Cookie c in cs)
                {
                    // Only the name and value are copied, so the URL passed to SetCookie
                    // determines where each cookie applies in the browser.
                    CefCookie ck1 = new CefCookie
                    {
                        Name = c.Name,
                        Value = c.Value
                    };

                    //Web dynamiic URL
                    manager.SetCookie(WebClient.ValtetroUri.ToString(), ck1, null);
                }
            }

            //2. CAS的Cookies
            if (WebClient.CasUri != null)
            {
                CookieCollection cs = WebClient.Cookies.GetCookies(WebClient.CasUri);
                foreach (Cookie c in cs)
                {
                    CefCookie ck1 = new CefCookie
                    {
                        Name = c.Name,
                        Value = c.Value
                    };

                    // Same copy as above, for cookies held for the CAS URI.
                    manager.SetCookie(WebClient.CasUri.ToString(), ck1, null);
                }
            }

            //3. mboard资源平台Uri
            if (WebClient.ResPlatformUri != null)
            {
                CookieCollection cs = WebClient.Cookies.GetCookies(WebClient.ResPlatformUri);
                foreach (Cookie c in cs)
                {
                    CefCookie ck1 = new CefCookie
                    {
                        Name = c.Name,
                        Value = c.Value
                    };

                    // Same copy, for the resource platform URI.
                    manager.SetCookie(WebClient.ResPlatformUri.ToString(), ck1, null);
                }
            }

            //4. CAS ResPlatformCasUri
            if (WebClient.ResPlatformCasUri != null)
            {
                CookieCollection cs = WebClient.Cookies.GetCookies(WebClient.ResPlatformCasUri);
                foreach (Cookie c in cs)
                {
                    CefCookie ck1 = new CefCookie
                    {
                        Name = c.Name,
                        Value = c.Value
                    };

                    // Same copy, for the resource platform's CAS URI.
                    manager.SetCookie(WebClient.ResPlatformCasUri.ToString(), ck1, null);
                }

            }
        }
    }
}
