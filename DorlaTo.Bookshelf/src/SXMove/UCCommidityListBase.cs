/*
 * Hosts a web page in a browser control and ties it to the desktop app. The page URL is built from
 * the current book's chapter code, the user id, a seconds timestamp and an MD5 token.
 * ScriptManagerSX is exposed to the page's script, so the page can return to the shelf, play a
 * video in a modal player, reload, or show a local error page. Reload shows a loading dialog that
 * DocumentCompleted closes. While the player dialog is open, its page changes steer this browser.
 * Disposing the control removes its full-screen entry and unhooks its handlers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using DorlaTo.Model;
using DorlaTo.Common.Global;
using DorlaTo.Common.Catelog;
using DorlaTo.Platform.Core.App;
using DorlaTo.Common.Controls;
using System.Diagnostics;
using System.Runtime.InteropServices;
using DorlaTo.Bookshelf.View;
using DorlaTo.Common;
using DorlaTo.CustomControl.AudioVideoCtl;
using Microsoft.Practices.Unity;
using DorlaTo.Model.CommidityModel;
using DorlaTo.Platform.ICore;

namespace DorlaTo.Bookshelf.SXMove
{
    /// <summary>
    /// 书架微课堂主窗体 
    /// </summary>
    public class UCSXMoveContent : UserControl
    {
        CurrentCommidity m_CurrentCommidity;//当前资源包数据模型
        /// <summary>
        /// Loading dialog shown by Reload. A new one replaces it on each Reload, and it is closed
        /// when the page finishes loading.
        /// </summary>
        OpenBookDlg _loading;


        public UCSXMoveContent(CurrentCommidity currentCommidity)
        {
            InitializeComponent();
            m_CurrentCommidity = currentCommidity;

          
            // Exposes the script bridge, so the page's script can call BackSelf, PlayMove, Reload
            // and ErrorLoad on this control.
            webBrowserExt1.ObjectForScripting = new ScriptManagerSX(this);

            webBrowserExt1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowserExt1_DocumentCompleted);

            Disposed += new EventHandler(UCWeiKeTangMain_Disposed);
        }


        /// <summary>
        /// Retries the page from scratch and shows the browser again. The signed URL is rebuilt
        /// with a new timestamp.
        /// </summary>
        private void errorpage_RefreshClick(object sender, EventArgs e)
        {
            Reload();
            this.webBrowserExt1.Visible = true;
        }
        /// <summary>
        /// 页面加载完成
        /// </summary>
        private void webBrowserExt1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Null before the first Reload, because InitanlControl navigates without a loading
            // dialog.
            if (_loading != null)
            {
                _loading.Close();
            }

        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void InitanlControl()
        {

            // The parent must be a Form, because SetUrl needs it to find the screen working area.
            // Any failure while building the URL or navigating is caught and ignored, and the
            // browser is left without a page.
            try
            {
                webBrowserExt1.Navigate(SetUrl((Form)this.Parent));
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Sends uid, nickname, schoolid, grade, class and avatarid to the user-info SOAP service
        /// and maps the reply code to a flag and message. A reply of "1" returns true, and each
        /// listed error code sets msg to a matching text. All six keys must be present in
        /// postvalue, or the lookup throws.
        /// </summary>
        private bool SXUserInfo(Dictionary<string, string> postvalue, ref string msg)
        {
            bool flag = false;
            object ret = WebServiceHelper.InvokeWebService("http://www.classhall.example/api/nusoap/Sserver_UserInfo.php",  "UserInfo", "CallUserInfo", new object[] { postvalue["uid"], postvalue["nickname"], postvalue["schoolid"], postvalue["grade"], postvalue["class"], postvalue["avatarid"] });
            switch (ret.ToString())
            {
                case "1":
                    { flag = true; break; }
                case "2":
                    { msg = "uid不合法"; flag = false; break; }
                case "3":
                    { msg = "数据表更新失败"; flag = false; break; }
                case "4":
                    { msg = "nickname不合法"; flag = false; break; }
                case "5":
                    { msg = "schoolid不合法"; flag = false; break; }
                case "6":
                    { msg = "avatarid不合法"; flag = true; break; }
                case "7":
                    { msg = "grade不合法"; flag = false; break; }
                case "8":
                    { msg = "class不合法"; flag = false; break; }
                case "9":
                    { msg = "未知情形"; flag = false; break; }
                // A reply code that is not listed leaves msg untouched and returns false.
                default:
                    break;
            }
            return flag;

        }

        /// <summary>
        /// Sends the logged-in user's organisation id and name to the school-info service. The
        /// reply code is mapped to a flag and message in the same way as in SXUserInfo.
        /// </summary>
        private bool SXSchoolInfo(ref string msg)
        {
            bool flag = false;

            object retex = WebServiceHelper.InvokeWebService("http://www.classhall.example/api/nusoap/Sserver_SchoolInfo.php", " SchoolInfo", "CallSchoolInfo", new object[] { "1", GlobalVariant.Instance.User.org_id, GlobalVariant.Instance.User.org_name });

            switch (retex.ToString())
            {
                case "1":
                    { flag = true; break; }
                case "2":
                    { msg = "学校名不合法"; flag = false; break; }
                case "4":
                    { msg = "学校ID不合法"; flag = false; break; }
                case "6":
                    { msg = "市县ID不合法"; flag = true; break; }
                case "9":
                    { msg = "未知情形"; flag = false; break; }
                default:
                    break;
            }
            return flag;

        }
        /// <summary>
        /// Key appended last to the string that SetUrl hashes into the token parameter.
        /// </summary>
        string keysx = "YOUR_TOKEN_KEY";
        /// <summary>
        /// 生成页面地址
        /// </summary>
        private string SetUrl(Form frm)
        {

            Rectangle ScreenArea = new Rectangle();
            ScreenArea = System.Windows.Forms.Screen.GetWorkingArea(frm);
            string s = ScreenArea.Width + "*" + ScreenArea.Height;
            // Seconds since the 1970 epoch, so each call yields a different token as the clock
            // advances.
            string time = UCSXMoveContent.ConvertDateTimeInt(DateTime.Now).ToString();
            //获取coursecode
            string coursecode = GetCoursecode();
            // The token is the lowercase MD5 hex of coursecode, user id, time and key, joined by
            // "|". For example, coursecode C1, user 42 and time 1000 give the hashed text
            // "C1|42|1000|" followed by the key.
            return String.Format("http://www.classhall.example/web/log.php?coursecode={0}&uid={1}&time={2}&token={3}"
                , coursecode
                , GlobalVariant.Instance.User.id
                    , time
                    , MD5Encrypt(coursecode + "|" + GlobalVariant.Instance.User.id + "|" + time + "|" + keysx));
        }

        /// <summary>
        /// 获取章节coursecode
        /// </summary>
        /// <returns></returns>
        private string GetCoursecode()
        {
            // Takes the folder of the current chapter path and reads the chapter.xml file beside
            // it. For example, D:\b1\ch3\p.html gives D:\b1\ch3\chapter.xml. The path must contain
            // a backslash, or Substring gets a length of -1 and throws.
            var AbsoluteToGo = ((BookModel)m_CurrentCommidity.TeachAssModel).UserCurrentChapter.Substring(0, ((BookModel)m_CurrentCommidity.TeachAssModel).UserCurrentChapter.LastIndexOf("\\")) + @"\chapter.xml";
            // The course code is the UID of the first catalog entry, so an empty catalog throws.
            return CatelogHelper.GetInstance().LoadBookCatelogEx(AbsoluteToGo)[0].UID;
        }

        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static long ConvertDateTimeInt(System.DateTime time)
        {
            // The epoch is shifted to local time, so subtracting it from a local DateTime.Now
            // gives Unix seconds.
            System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
            // A tick is 100 ns, so dividing by 10,000,000 gives whole seconds, with any fraction
            // dropped.
            long t = (time.Ticks - startTime.Ticks) / 10000000;
            return t;
        }
        /// <summary>
        /// MD5
        /// </summary>
        /// <param name="pToEncrypt"></param>
        /// <returns>返回一个加密后的32位字符串</returns>
        public string MD5Encrypt(string pToEncrypt)
        {
            // Hashes the UTF-8 bytes of the input and writes each of the 16 digest bytes as two
            // lowercase hex digits, which gives 32 characters.
            System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();

            byte[] fromData = System.Text.Encoding.UTF8.GetBytes(pToEncrypt);
            byte[] targetData = md5.ComputeHash(fromData);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < targetData.Length; i++)
            {
                sb.AppendFormat("{0:x2}", targetData[i]);
            }
            return sb.ToString();
        }
        //BASE64 编码​
        public static string EncodeBase64(byte[] bytes_1)
        {
            // Returns the Base64 text of the bytes, or an empty string when the conversion throws,
            // as it does for a null array.
            string entity;
            try
            {
                entity = Convert.ToBase64String(bytes_1);
            }
            catch
            {
                entity = "";
            }
            return entity;
        }

        /// <summary>
        /// Frees memory, switches the main view back to the bookshelf by its "moduleShelf" key, and
        /// then disposes this control. Disposing runs the Disposed cleanup.
        /// </summary>
        public void BackSelf()
        {
            System.GC.Collect();
            // Passing -1 for both sizes asks Windows to trim the process working set. This is
            // attempted only on NT platforms.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, new IntPtr(-1), new IntPtr(-1));
            MyApp.ServiceLocator.GetInstance<IUnityContainer>().Resolve<IMainViewService>().PerformClick("moduleShelf");
            this.Dispose();
        }

        public void PlayMove(string url, string title)
        {

            // The player is one shared instance. The handler is attached only around the modal
            // ShowDialog, so player page changes steer this browser only while the dialog is open.
            FrmSXMovePlayer.Instance.LoadUrl(url, title);
            FrmSXMovePlayer.Instance.SXMoveNavPageEvent += new EventHandler<SXMoveEventArg>(Instance_SXMoveNavPageEvent);
            FrmSXMovePlayer.Instance.ShowDialog();
            // Removal with a new delegate works because delegates with the same target and method
            // compare equal. Without it, the shared player would keep calling this control after
            // it is gone.
            FrmSXMovePlayer.Instance.SXMoveNavPageEvent -= new EventHandler<SXMoveEventArg>(Instance_SXMoveNavPageEvent);
        }

        public void Reload()
        {
            // Each call creates a new loading dialog, and DocumentCompleted closes whichever one
            // is current.
            _loading = new OpenBookDlg("正在加载");

            Point pt = this.PointToScreen(new Point(0, 0));

            _loading.Show();
            // Places the dialog near the middle of this control, shifted 20 pixels left and 50
            // pixels up. For example, a 400×300 control at screen (100,100) puts it at (280,200).
            _loading.Location = new Point(pt.X + this.Width / 2 - 20, pt.Y + this.Height / 2 - 50);

            webBrowserExt1.Navigate(SetUrl((Form)this.Parent));
        }

        public void ErrorLoad()
        {
            // Loads the bundled 404 page from the error folder under the application base
            // directory.
            webBrowserExt1.Navigate(AppDomain.CurrentDomain.BaseDirectory + "error\\404.html");
        }

        //播放窗口中切换页面时 浏览器跟随导航
        void Instance_SXMoveNavPageEvent(object sender, SXMoveEventArg e)
        {
            webBrowserExt1.Navigate(e.Url);
        }

        private void UnRegisterEvents()
        {
            // Removes both handlers that the constructor added. Removing Disposed from inside its
            // own handler is allowed.
            Disposed -= new EventHandler(UCWeiKeTangMain_Disposed);
            this.webBrowserExt1.DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(webBrowserExt1_DocumentCompleted);

        }

        private void UCWeiKeTangMain_Disposed(object sender, EventArgs e)
        {
            string full_form_key = "moduleSXMove";//当前最大化窗口模块的关键字

            if (GlobalVariant.Instance.FullFormList.ContainsKey(full_form_key))
            {
                GlobalVariant.Instance.FullFormList.Remove(full_form_key);
            }
            // Drops the model reference, so the disposed control no longer holds the resource
            // package.
            m_CurrentCommidity = null;
            UnRegisterEvents();
        }

        /// <summary>
        /// Win32 call that BackSelf uses to shrink the working set.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        public static extern int SetProcessWorkingSetSize(IntPtr process, IntPtr minSize, IntPtr maxSize);

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        DorlaTo.Platform.Core.App.WebBrowserExt webBrowserExt1;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowserExt1 = new DorlaTo.Platform.Core.App.WebBrowserExt();
            this.SuspendLayout();
            // 
            // webBrowserExt1
            // 
            this.webBrowserExt1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowserExt1.Location = new System.Drawing.Point(0, 0);
            this.webBrowserExt1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserExt1.Name = "webBrowserExt1";
            this.webBrowserExt1.ScriptErrorsSuppressed = true;
            this.webBrowserExt1.Size = new System.Drawing.Size(232, 228);
            this.webBrowserExt1.TabIndex = 0;
            // 
            // UCSXMoveContent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.webBrowserExt1);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "UCSXMoveContent";
            this.Size = new System.Drawing.Size(232, 228);
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

    }

    /// <summary>
    /// 页面脚本回调执行类
    /// </summary>
    [ComVisible(true)]
    public class ScriptManagerSX
    {
        /// <summary>
        /// Control that receives every script call; it is set once in the constructor.
        /// </summary>
        UCSXMoveContent _FrmCreateClass;

        public ScriptManagerSX(UCSXMoveContent frmCreateClass)
        {
            _FrmCreateClass = frmCreateClass;
        }

        /// <summary>
        /// Each bridge method passes its script call, with its arguments unchanged, to the
        /// same-named method on the control.
        /// </summary>
        public void BackSelf()
        {
            _FrmCreateClass.BackSelf();
        }

        public void PlayMove(string url, string title)
        {
            _FrmCreateClass.PlayMove(url, title);
        }

        public void Reload()
        {
            _FrmCreateClass.Reload();
        }

        public void ErrorLoad()
        {
            _FrmCreateClass.ErrorLoad();
        }
    }
}
