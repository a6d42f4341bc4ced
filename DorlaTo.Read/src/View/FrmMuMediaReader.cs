/*
 * Hosts an embedded Chromium view that fills the form and opens the index.html page in the current
 * commidity's book page directory, with a FrmOpacity child form kept alongside. OnLoad creates and
 * shows the child form, clones the current commidity from CommityService, builds the file path and
 * starts the browser, then subscribes to the main view's HostChanging event so the reader closes
 * itself when the shell moves to an unrelated form. Dispose removes that subscription and the
 * VisibleChanged handler. Page messages reach MuMediaReaderCefClient, which logs them.
 */
using System;
using DorlaTo.ModelService;
using DorlaTo.ModelService.Service;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.ICore;
using System.Windows.Forms;
using DorlaTo.Platform.Util;
using DorlaTo.Platform.Core.MVVM;
using Xilium.CefGlue.WindowsForms;
using Xilium.CefGlue;
using DorlaTo.Common;
using Microsoft.Practices.Unity;

namespace DorlaTo.Read.View
{
    public class FrmMuMediaReader : FrmViewBase
    {

        private CefWebBrowser web_view;
        private ICommityService icommitySvr;
        private CurrentCommidity m_CurrentCommidity;
        private IMainViewService imainview;
        private FrmOpacity childForm;
        private System.ComponentModel.IContainer components;

        public FrmMuMediaReader()
        {
            this.InitializeComponent();
            this.IsMdiForm = false;
        }

        /// <summary>
        /// Keeps the child form's visibility in step with this form; childForm is never null here
        /// because OnLoad creates it before attaching this handler.
        /// </summary>
        private void FrmBookthumbs_VisibleChanged(object sender, EventArgs e)
        {
            childForm.Visible = this.Visible;
        }

        private void FrmMuMediaReader_FormClosing(object sender, FormClosingEventArgs e)
        {

        } 

        private void SetBackGround()
        {
            MyApp.ThemeContext.ThemeName = DorlaTo.Common.Global.GlobalVariant.Instance.UserConfig.MainViewBackColor;
            SetTransparent();

        }

        private void SetTransparent()
        {
        }

        private void initCef(string url)
        {
            // Both settings let the local index.html page load other file URLs.
            var bws = new CefBrowserSettings();
            bws.UniversalAccessFromFileUrls = CefState.Enabled;
            bws.WebSecurity = CefState.Disabled;

            web_view = new CefWebBrowser();
            web_view.StartUrl = new Uri(url).ToString();
            web_view.Dock = DockStyle.Fill;
            web_view.AllowDrop = false;

            web_view.BrowserSettings = bws;

            // This client receives the page's messages in OnWebPageMessageReceived.
            var cefclient = new MuMediaReaderCefClient(web_view);
            web_view.Client = cefclient;

            Controls.Add(web_view);
        }

        private void pbback_Click(object sender, EventArgs e)
        {
            this.Close();
        }


        /// <summary>
        /// Asks the shell to switch full-screen mode for this form, and does nothing when no shell
        /// is registered.
        /// </summary>
        public void setscreen(bool screen)
        {
            if (MyApp.Instance.Shell == null)
                return;
            ((IMainViewService)MyApp.Instance.Shell).FuLLForm(this, screen);
        }

        private void initReader()
        { 
            icommitySvr = CommityService.Instance;
            // Cloning gives the reader its own copy, so later changes to the service's current
            // commidity do not alter the path used below.
            m_CurrentCommidity = icommitySvr.CurrentCommidity.Clone();
             

            var url = string.Format("{0}\\{1}", m_CurrentCommidity.CurrentMatOrAssModel.GetBookPageDir(), "index.html");
            initCef(url); 

            // This subscription is removed both in the handler and in Dispose.
            imainview = MyApp.ServiceLocator.GetInstance<Microsoft.Practices.Unity.IUnityContainer>().Resolve<IMainViewService>();
            imainview.HostChanging += imainview_HostChaning;
        }
         

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Making this form the Owner keeps the child form above it.
            childForm = new FrmOpacity();
            childForm.Owner = this;
            childForm.Dock = DockStyle.Fill;

            childForm.Show();
            childForm.BringToFront();
            this.VisibleChanged += FrmBookthumbs_VisibleChanged;

            if (childForm != null)
            {
                childForm.Location = Location;
            }

            initReader();

            // These run after initReader, so the browser already exists when the title panel is
            // hidden and the shell is asked to leave full-screen mode.
            this.Text = "阅读器";
            pnlTitle.Visible = false;
            this.setscreen(false);
        }

        /// <summary>
        /// Every branch returns true. The reader closes only when the two forms have different
        /// names, the second is not this form, and the pair is not FrmMuMediaReader followed by
        /// FrmLearningArchives. For example, FrmHome then FrmSettings closes it, while
        /// FrmMuMediaReader then FrmLearningArchives keeps it open.
        /// </summary>
        private bool imainview_HostChaning(Form arg1, Form arg2)
        { 
            if (arg1.Name == "FrmMuMediaReader" && arg2.Name == "FrmLearningArchives")
            {
                return true;
            }

            if(arg1.Name == arg2.Name)
            {
                return true;
            }

            if (arg2.Name == this.Name)
            {
                return true;
            }

            // Unsubscribing before Close stops this handler from running again for a reader that
            // is closing.
            if (imainview != null)
            {
              imainview.HostChanging  -= imainview_HostChaning;
            }

            this.Close();

            return true;
        }

        /// <summary>
        /// The handlers are removed before base disposal, so the main view service no longer holds
        /// a reference to this form through its event.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.web_view = null;
            childForm = null;
            this.VisibleChanged -= FrmBookthumbs_VisibleChanged;
            if (imainview != null)
            {
                imainview.HostChanging -= imainview_HostChaning;
            }


            if (disposing && (this.components != null)) 
                this.components.Dispose();
             
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 

            this.lblTitle.Size = new System.Drawing.Size(44, 12);
            this.lblTitle.Text = "阅读器"; 
            this.pnlButtons.Location = new System.Drawing.Point(855, 1);
            this.pnlTitle.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.pnlTitle.ForeColor = System.Drawing.SystemColors.ControlText; 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(970, 768);
            this.MaximumSize = new System.Drawing.Size(1366, 768);
            this.MinimumSize = new System.Drawing.Size(970, 726);
            this.Name = "FrmMuMediaReader";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmMuMediaReader";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }

    class MuMediaReaderCefClient : UcCefClient
    {
        public MuMediaReaderCefClient(CefWebBrowser core)
            : base(core)
        { }

        /// <summary>
        /// Logs every message body, returns false only when the browser has no matching
        /// CefWebBrowser control, and otherwise returns true without acting on the message.
        /// </summary>
        protected override bool OnWebPageMessageReceived(CefBrowser browser, string messageBody)
        {
            Console.WriteLine("Info:MuMediaReader:OnWebPageMessageReceived: " + messageBody);
            var cefWeb = CefWebBrowser.FromCefBrowser(browser);
            if (cefWeb == null)
            {
                return false;
            }

            return true;
        }
    }
}
