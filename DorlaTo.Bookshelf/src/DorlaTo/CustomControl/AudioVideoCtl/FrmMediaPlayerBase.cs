/*
 * Base for the player windows, with a state label and a Play button. It hands MediaUrl to the
 * system through Process.Start when the window is first shown or the button is clicked. Subclasses
 * set MediaUrl, may override CanOpen to block playback with a message, and call Open themselves
 * when already visible. State reports the text of the last attempt.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.CustomControl.AudioVideoCtl
{
    /// <summary>
    /// 视频播放窗口的共同部分：标题、状态和"播放"按钮；显示时把视频文件或地址交给系统的播放器
    /// </summary>
    public class FrmMediaPlayerBase : Form
    {
        public Label lblTitle;
        /// <summary>
        /// The state label fills the space left between the title and the button.
        /// </summary>
        private readonly Label _lblState = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };

        public FrmMediaPlayerBase()
        {
            ClientSize = new Size(420, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            // The title label starts hidden; subclasses still set its text, while the window
            // caption shows the title.
            lblTitle = new Label { Dock = DockStyle.Top, Height = 32, TextAlign = ContentAlignment.MiddleLeft, Visible = false };
            var play = new Button { Text = "播放", Dock = DockStyle.Bottom };
            play.Click += (s, e) => Open();
            // The Fill label is added first, so the Top and Bottom controls take their edges
            // before it fills the rest.
            Controls.Add(_lblState);
            Controls.Add(lblTitle);
            Controls.Add(play);
            // Opening on Shown lets a player prepared before it is shown start as soon as it
            // appears.
            Shown += (s, e) => Open();
        }

        /// <summary>
        /// 要播放的文件或地址
        /// </summary>
        public string MediaUrl { get; protected set; }

        /// <summary>
        /// 最近一次播放的结果
        /// </summary>
        public string State
        {
            get { return _lblState.Text; }
        }

        /// <summary>
        /// 能否播放；不能时message为提示
        /// </summary>
        protected virtual bool CanOpen(out string message)
        {
            message = null;
            return true;
        }

        /// <summary>
        /// 把MediaUrl交给系统打开
        /// </summary>
        public void Open()
        {
            string message;
            // Without MediaUrl, Open does nothing and leaves the previous state text.
            if (string.IsNullOrEmpty(MediaUrl))
            {
                return;
            }
            if (!CanOpen(out message))
            {
                _lblState.Text = message;
                return;
            }
            try
            {
                // Process.Start hands the file or address to the program the system associates
                // with it. Failures are caught and reported in the state label, not thrown.
                Process.Start(MediaUrl);
                _lblState.Text = "正在播放：" + MediaUrl;
            }
            catch (Exception ex)
            {
                _lblState.Text = "启动播放器出错：" + ex.Message;
            }
        }
    }
}
