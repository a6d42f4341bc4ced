/*
 * A fixed progress window for the update download that the user cannot close. Progress may be set
 * from any thread; the value is marshalled to the UI thread and clamped to 0–100.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Teacher.DorlaTo.Updater.Controls
{
    /// <summary>
    /// 升级包下载进度框
    /// </summary>
    public class DownloadDlg : Form
    {
        private readonly ProgressBar _progressBar = new ProgressBar { Location = new Point(12, 40), Size = new Size(336, 23) };

        public DownloadDlg()
        {
            Text = "正在下载更新";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // With ControlBox off there is no close button, so only code can dismiss the window
            // while the download runs.
            MaximizeBox = MinimizeBox = ControlBox = false;
            ClientSize = new Size(360, 80);
            Controls.Add(new Label { Text = "正在下载更新包，请稍候…", Location = new Point(12, 12), AutoSize = true });
            Controls.Add(_progressBar);
            // 下载在后台线程回报进度、关闭窗体，句柄须在界面线程上先建好
            CreateHandle();
        }

        public int Progress
        {
            get { return _progressBar.Value; }
            set
            {
                if (InvokeRequired)
                {
                    // BeginInvoke posts the call and returns at once, so the worker thread never
                    // blocks. The posted call re-enters this setter on the UI thread, where
                    // InvokeRequired is false.
                    BeginInvoke(new MethodInvoker(() => Progress = value));
                    return;
                }
                // ProgressBar throws outside its Minimum..Maximum range, which defaults to 0..100.
                // Clamping avoids this: 120 becomes 100 and -5 becomes 0.
                _progressBar.Value = System.Math.Max(0, System.Math.Min(100, value));
            }
        }
    }
}
