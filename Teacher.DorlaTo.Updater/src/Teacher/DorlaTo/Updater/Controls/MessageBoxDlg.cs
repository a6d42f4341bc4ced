/*
 * The update prompt, whose text and buttons depend on the update type. NONE shows an up-to-date
 * notice with a single OK button. COERCE offers only an update-now button. UNCOERCE also offers a
 * button to postpone. The user's choice comes back as DialogResult OK or Cancel.
 */
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Updater.Controls;

namespace Teacher.DorlaTo.Updater.Controls
{
    /// <summary>
    /// 升级提示框
    /// </summary>
    public class MessageBoxDlg : Form
    {
        public MessageBoxDlg(UpdateType type, string version, string description)
        {
            Text = "系统更新";
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(360, 180);

            var lblMessage = new Label { Location = new Point(12, 12), Size = new Size(336, 120) };
            var btnOk = new Button { DialogResult = DialogResult.OK, Location = new Point(192, 142), Size = new Size(75, 26) };
            var btnCancel = new Button { Text = "以后再说", DialogResult = DialogResult.Cancel, Location = new Point(273, 142), Size = new Size(75, 26) };
            if (type == UpdateType.NONE)
            {
                lblMessage.Text = string.Format("当前版本{0}已是最新版本。", version);
                btnOk.Text = "确定";
                // The lone OK button moves into the right-hand slot that the hidden Cancel button
                // would have used.
                btnOk.Location = btnCancel.Location;
                btnCancel.Visible = false;
            }
            else
            {
                // Example: COERCE with version 2.1 shows the version followed by the forced-update
                // note, a blank line, then the description. UNCOERCE omits the note.
                lblMessage.Text = string.Format("发现新版本{0}{1}\r\n\r\n{2}", version, type == UpdateType.COERCE ? "（必须更新）" : "", description);
                btnOk.Text = "立即更新";
                // Only an optional update can be postponed. For COERCE, as for NONE, the Cancel
                // button stays hidden.
                btnCancel.Visible = type == UpdateType.UNCOERCE;
            }
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { lblMessage, btnOk, btnCancel });
        }
    }
}
