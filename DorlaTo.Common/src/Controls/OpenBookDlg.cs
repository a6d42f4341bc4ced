using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Common.Controls
{
    /// <summary>
    /// 加载中提示窗口（无边框，显示一行文字），调用者在完成后关闭
    /// </summary>
    public class OpenBookDlg : Form
    {
        public OpenBookDlg(string text)
        {
            Text = text;
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(220, 60);
            BackColor = Color.White;
            Controls.Add(new Label
            {
                Text = text + "…",
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font("微软雅黑", 11F)
            });
        }
    }
}
