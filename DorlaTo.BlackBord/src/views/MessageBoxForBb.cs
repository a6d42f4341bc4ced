/*
 * Modal dialog that asks for a board name, prefilled with the given name; type 0 gives it the
 * rename title and any other value the save title. OK checks the trimmed text, then closes with
 * DialogResult.OK and the name in Tag. Cancel or Esc closes with DialogResult.Cancel and leaves
 * Tag untouched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Common.Controls;

namespace DorlaTo.BlackBord.views
{
    /// <summary>
    /// 输入板书名称（0：重命名，其他：保存新板书）；确定后名称在Tag中
    /// </summary>
    public class MessageBoxForBb : Form
    {
        private readonly TextBox _txtName = new TextBox();

        public MessageBoxForBb(int type, string name)
        {
            Text = type == 0 ? "重命名板书" : "保存板书";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(320, 110);
            Label lblName = new Label();
            lblName.Text = "板书名称：";
            lblName.SetBounds(16, 22, 76, 20);
            _txtName.SetBounds(92, 18, 210, 24);
            // Names are capped at 50 characters as they are typed.
            _txtName.MaxLength = 50;
            _txtName.Text = name;
            Button btnOk = new Button();
            btnOk.Text = "确定";
            btnOk.SetBounds(142, 66, 76, 28);
            btnOk.Click += new EventHandler(btnOk_Click);
            Button btnCancel = new Button();
            btnCancel.Text = "取消";
            btnCancel.SetBounds(226, 66, 76, 28);
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { lblName, _txtName, btnOk, btnCancel });
            // Enter runs the same check as clicking OK; Esc maps to the cancel button.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        /// <summary>
        /// The OK button has no DialogResult of its own, so the dialog stays open until a name
        /// passes the check.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = _txtName.Text.Trim();
            // Text made only of spaces counts as empty: "  " trims to length 0, shows the notice
            // and keeps the dialog open.
            if (name.Length == 0)
            {
                using (MessageBoxDlg dlg = new MessageBoxDlg())
                {
                    dlg.InitialData("板书名称不能为空!", "提示", MessageBoxButtons.OK, MessageBoxDlgIcon.Information);
                    dlg.ShowDialog();
                }
                return;
            }
            // Tag is set before DialogResult, which closes the modal dialog, so the caller can
            // read the name once ShowDialog returns OK.
            Tag = name;
            DialogResult = DialogResult.OK;
        }
    }
}
