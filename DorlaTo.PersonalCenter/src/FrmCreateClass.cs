/*
 * A dialog hosting the platform's create-class web page, with the form itself as the page's
 * window.external object. ComVisible lets the WebBrowser expose it, so the page can call AddClass;
 * that raises ClassJoinEvent and closes the dialog with OK.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DorlaTo.ICore.IUserAtionRec;
using DorlaTo.Platform.Core.App;

namespace DorlaTo.PersonalCenter
{
    /// <summary>
    /// 创建班级对话框：显示平台的创建班级页面，页面建好班级后调用 window.external.AddClass，
    /// 对话框报出新班级（ClassJoinEvent）并关闭
    /// </summary>
    [ComVisible(true)]
    public class FrmCreateClass : Form
    {
        /// <summary>
        /// 新建了班级
        /// </summary>
        public event EventHandler<ClassComboBoxItemEventArg> ClassJoinEvent;

        public FrmCreateClass(IUserActionService userActionService)
        {
            Text = "创建班级";
            Size = new Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            WebBrowserExt webBrowser = new WebBrowserExt { Dock = DockStyle.Fill };
            Controls.Add(webBrowser);
            webBrowser.Initial();
            // ObjectForScripting is assigned before Navigate, so the page can call AddClass as
            // soon as it loads.
            webBrowser.ObjectForScripting = this;
            // The usage record is written when the dialog is constructed, even if it is never
            // shown.
            userActionService.AddUserActionTime("classSpace_CreateClass");
            // The current tick count makes each URL different; the path is appended directly to
            // WebClient.MainboUri.
            webBrowser.Navigate(string.Format("{0}class/getOrgName.do?paramNewpage={1}", WebClient.MainboUri, DateTime.Now.Ticks));
        }

        /// <summary>
        /// 页面创建了班级
        /// </summary>
        public void AddClass(string class_name, string class_num)
        {
            EventHandler<ClassComboBoxItemEventArg> handler = ClassJoinEvent;
            if (handler != null)
            {
                handler(this, new ClassComboBoxItemEventArg { Sender = this, Classname = class_name, Classnum = class_num });
            }
            // The event fires while the form is still open; afterwards ShowDialog returns
            // DialogResult.OK to the caller.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
