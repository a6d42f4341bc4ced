using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Common.Controls
{
    /// <summary>
    /// 点击提示消息时的回调
    /// </summary>
    public delegate void MsgCliceCallBac();

    /// <summary>
    /// 屏幕右下角的提示消息：几秒后自动关闭，点击时调MsgCliceCallBacHandler并关闭
    /// </summary>
    public class Notification : Form
    {
        private readonly Timer _closeTimer = new Timer { Interval = 5000 };

        public Notification(string message)
        {
            Text = message;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(300, 70);
            BackColor = Color.White;
            var label = new Label
            {
                Text = message,
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("微软雅黑", 10F)
            };
            label.Click += (s, e) => OnMessageClick();
            Controls.Add(label);
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width - 10, area.Bottom - Height - 10);
            _closeTimer.Tick += (s, e) => Close();
            Shown += (s, e) => _closeTimer.Start();
            Disposed += (s, e) => _closeTimer.Dispose();
        }

        /// <summary>
        /// 点击消息时的操作（可为空）
        /// </summary>
        public MsgCliceCallBac MsgCliceCallBacHandler { get; set; }

        private void OnMessageClick()
        {
            _closeTimer.Stop();
            if (MsgCliceCallBacHandler != null)
            {
                MsgCliceCallBacHandler();
            }
            Close();
        }
    }
}
