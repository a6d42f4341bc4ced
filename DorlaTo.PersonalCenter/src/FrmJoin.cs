/*
 * Same layout as the create-class dialog but pointed at the class search page; when the page calls
 * AddClass, the dialog only closes with OK.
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
    /// 加入班级对话框：显示平台的查找班级页面，页面加入班级后调用 window.external.AddClass 关闭对话框
    /// </summary>
    [ComVisible(true)]
    public class FrmJoin : Form
    {
        public FrmJoin(IUserActionService userActionService)
        {
            Text = "加入班级";
            Size = new Size(640, 480);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            WebBrowserExt webBrowser = new WebBrowserExt { Dock = DockStyle.Fill };
            Controls.Add(webBrowser);
            webBrowser.Initial();
            webBrowser.ObjectForScripting = this;
            userActionService.AddUserActionTime("classSpace_JoinClass");
            // The tick count makes each URL distinct.
            webBrowser.Navigate(string.Format("{0}class/searchClass.do?paramNewpage={1}", WebClient.MainboUri, DateTime.Now.Ticks));
        }

        /// <summary>
        /// 页面加入了班级
        /// </summary>
        public void AddClass(string class_name, string class_num)
        {
            // The class name and number from the page are not used; the caller learns of the join
            // only from DialogResult.OK.
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
