/*
 * Plays a chapter's video in an embedded Chromium browser hosted in a single reusable window. Show
 * sets the title, picks a commodity when none is passed, and builds a POST request into the shared
 * request field. It then loads that request into the existing browser, or creates the browser and
 * defers loading until BrowserCreated fires. Closing the window disposes the browser and the form
 * and clears the singleton.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DorlaTo.Common.CharHelper;
using DorlaTo.Common.Catelog;
using DorlaTo.Common.Controls;
using DorlaTo.Common.Global;
using Xilium.CefGlue;
using Xilium.CefGlue.WindowsForms;
using DorlaTo.Model.Database;
using DorlaTo.ModelService.Service;

namespace DorlaTo.Read.View
{
    /// <summary>
    /// 视频课程播放
    /// </summary>
    public partial class FrmVideoCR : FrmResBase
    {
        /// <summary>
        /// Holds the one live form; it is reset to null on close so that Instance builds a fresh
        /// form the next time.
        /// </summary>
        private static FrmVideoCR _instance;
        public static FrmVideoCR Instance {
            get {
                if (_instance == null)
                {
                    _instance = new FrmVideoCR();
                }
                return FrmVideoCR._instance;
            }
            private set
            {
                _instance = value;
            }
        }
        private FrmVideoCR()
        {
            InitializeComponent();
            // Tears down the browser and the form on close, since a disposed form cannot be shown
            // again.
            this.FormClosed += FrmVideoCR_FormClosed;
        }

        void FrmVideoCR_FormClosed(object sender, FormClosedEventArgs e)
        {
            web_view?.Dispose();
            this.Dispose();
            _instance = null;
        }

        /// <summary>
        /// Shared by BuildRequest, Show and Web_view_BrowserCreated, so it must be built before any
        /// load is started.
        /// </summary>
        private CefRequest request;

        public void Show(Charpter charpter, commidity commidity)
        {
            try
            {
                lblTitle.Text = GetTitle(charpter.label);
                lblTitle.Visible = true;
                // Caps the form at the primary screen's working area so it never grows larger than
                // that area.
                this.MaximumSize = Screen.PrimaryScreen.WorkingArea.Size;
                if (commidity == null)
                {
                    // Falls back to the current commodity's clone; if any link in this chain is
                    // null, an empty-string commodity is used so that BuildRequest still gets
                    // non-null fields.
                    var comm = CommityService.Instance.CurrentCommidity?.Clone()?.CurrentMatOrAssModel?.commidity;
                    if (comm == null)
                    {
                        commidity = new commidity() { ID_ENTITY = "", com_name = ""};
                    }
                    else
                    {
                        commidity = comm;
                    }
                }
                // Must run before either load path, because both read the request field.
                this.BuildRequest(charpter, commidity);
                if (web_view != null)
                {
                    // The browser already exists, so the new chapter is loaded straight into its
                    // main frame.
                    web_view.Browser.GetMainFrame().LoadRequest(request);
                }
                else
                {
                    // On first show the browser is not ready yet, so loading happens later in
                    // Web_view_BrowserCreated.
                    this.initWebView();
                }
                
            }
            catch (Exception ex)
            {
                // Errors are reported, but the form is still shown below.
                MessageBox.Show($"播放失败-{ex}");
            }
            
            this.Show();
        }

        /// <summary>
        /// 根据label获得标题
        /// </summary>
        /// <param name="label"></param>
        /// <returns></returns>
        private string GetTitle(string label)
        {
            // For example, "Lesson1&x" gives "Lesson1", and a label with no "&" is returned
            // unchanged.
            return label.Contains("&") ? label.Split('&')[0] : label;
        }

        private void BuildRequest(Charpter charpter, commidity commidity)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            app_user loginer = GlobalVariant.Instance.User;
            param.Add("resId", charpter.CID);
            param.Add("userId", loginer.id);
            param.Add("orgId", loginer.org_id);
            param.Add("orgName", loginer.org_name);
            param.Add("comId", commidity.ID_ENTITY);
            param.Add("comName", commidity.com_name);
            param.Add("resType", "11");//resType=11

            var host = ConfigAppSettingsHelper.GetStringValue("host", "http://v3.video-host.example/");
            // Each value is percent-escaped and a null becomes empty, so "a b&c" is sent as
            // "a%20b%26c" and cannot break the form body.
            var content = $"resId={Uri.EscapeDataString(charpter.CID ?? "")}&userId={Uri.EscapeDataString(loginer.id ?? "")}&orgId={Uri.EscapeDataString(loginer.org_id ?? "")}&orgName={Uri.EscapeDataString(loginer.org_name ?? "")}&comId={Uri.EscapeDataString(commidity.ID_ENTITY ?? "")}&comName={Uri.EscapeDataString(commidity.com_name ?? "")}&resType=11";

            request = CefRequest.Create();
            request.Url = $"{host}/weike/getVideoView.anys";
            request.Method = "POST";
            CefPostDataElement customelement = CefPostDataElement.Create();
            // The form-encoded body is sent as UTF-8 bytes.
            customelement.SetToBytes(Encoding.UTF8.GetBytes(content));
            CefPostData postdata = CefPostData.Create();
            postdata.Add(customelement);
            request.PostData = postdata;
        }


        #region web初始化
        private CefWebBrowser web_view;
        private void initWebView()
        {
            try
            {
                web_view = new CefWebBrowser();
                web_view.AllowDrop = false;
                web_view.Dock = DockStyle.Fill;
                web_view.BrowserSettings = new CefBrowserSettings
                {
                    UniversalAccessFromFileUrls = CefState.Disabled,
                    WebSecurity = CefState.Enabled,
                };
                web_view.Client = new CefWebClient(web_view);
                web_view.BrowserCreated += Web_view_BrowserCreated;
                pnlViewer.Controls.Add(web_view);
            }
            catch (Exception)
            {
            }
        }

        private void Web_view_BrowserCreated(object sender, EventArgs e)
        {
            // Loads whatever request was built most recently.
            web_view.Browser.GetMainFrame().LoadRequest(request);
        }
        #endregion



        
    }
}
