using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DorlaTo.Common.Controls
{
    /// <summary>
    /// 大消息框窗体基类；ReleaseCapture、SendMessage供无边框窗体拖动时把移动交给系统
    /// （SendMessage(Handle, WM_SYSCOMMAND, SC_MOVE|HTCAPTION, 0)）
    /// </summary>
    public class FrmBaseBigMsgDlg : Form
    {
        /// <summary>
        /// 右上角的关闭按钮，点击关闭窗体
        /// </summary>
        protected PictureBox pbxClose;

        /// <summary>
        /// 标题栏与关闭按钮之间的分隔线
        /// </summary>
        protected PictureBox pspliter;

        public FrmBaseBigMsgDlg()
        {
            pbxClose = new PictureBox { Name = "pbxClose", Size = new System.Drawing.Size(24, 24), Cursor = Cursors.Hand };
            pbxClose.Click += (s, e) => Close();
            pspliter = new PictureBox { Name = "pspliter" };
            Controls.Add(pbxClose);
            Controls.Add(pspliter);
        }

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        private static extern bool NativeReleaseCapture();

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr NativeSendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// 释放鼠标捕获；没有user32（Mono）时返回false
        /// </summary>
        public static bool ReleaseCapture()
        {
            try
            {
                return NativeReleaseCapture();
            }
            catch (DllNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// 向窗口发送消息；没有user32（Mono）时不发送，返回IntPtr.Zero
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            try
            {
                return NativeSendMessage(hWnd, msg, wParam, lParam);
            }
            catch (DllNotFoundException)
            {
                return IntPtr.Zero;
            }
        }
    }
}
