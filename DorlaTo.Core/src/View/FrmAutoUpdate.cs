/*
 * A dialog that shows the new version's description in a read-only text box. The update button
 * starts the updater exe in the bin folder with argument "1" and then closes the dialog. A later
 * button is added only when canLater is true.
 */
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DorlaTo.Core.View
{
    /// <summary>
    /// 升级提示: 显示新版本说明, "立即更新" 启动 bin 下的升级程序
    /// </summary>
    public class FrmAutoUpdate : Form
    {
        /// <summary>
        /// canLater shows a "以后再说" button; topMost keeps the notice above other windows.
        /// </summary>
        public FrmAutoUpdate(string updateContent, bool canLater, bool topMost)
        {
            Text = "发现新版本";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterScreen;
            // When true, the notice stays above the program's other windows.
            TopMost = topMost;
            ClientSize = new Size(320, 200);

            var txtContent = new TextBox();
            txtContent.Multiline = true;
            txtContent.ReadOnly = true;
            txtContent.ScrollBars = ScrollBars.Vertical;
            txtContent.Dock = DockStyle.Fill;
            txtContent.Text = updateContent;

            var pnlButtons = new FlowLayoutPanel();
            pnlButtons.Dock = DockStyle.Bottom;
            // Right-to-left flow puts the first button added, the update button, at the far right,
            // with the later button to its left.
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Height = 34;
            var btnUpdate = new Button();
            btnUpdate.Text = "立即更新";
            btnUpdate.Click += (s, e) =>
            {
                // "1": the updater also reports when there is nothing to install.
                string runFile = Path.Combine(Application.StartupPath, "bin", "Student.DorlaTo.Updater.exe");
                var info = new ProcessStartInfo(runFile, "1");
                info.WorkingDirectory = Path.GetDirectoryName(runFile);
                // The exe is started directly rather than through the shell. Its working directory
                // is bin, so relative paths inside the updater resolve there.
                info.UseShellExecute = false;
                // A missing updater makes Process.Start throw, and Close is then not reached.
                Process.Start(info);
                Close();
            };
            pnlButtons.Controls.Add(btnUpdate);
            if (canLater)
            {
                var btnLater = new Button();
                btnLater.Text = "以后再说";
                btnLater.Click += (s, e) => Close();
                pnlButtons.Controls.Add(btnLater);
            }

            Controls.Add(txtContent);
            // Added after the Fill box, the panel docks first and takes the bottom strip. Swapping
            // the two Add calls would let the text box cover the buttons.
            Controls.Add(pnlButtons);
        }
    }
}
