using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DorlaTo.Common.Global;
using DorlaTo.Model.Database;

namespace DorlaTo.Core.View
{
    /// <summary>
    /// 帐号到期提醒: 显示当前用户的到期信息 (ServerAuth 写入的 ErrorInfo 和 DeadStatus)
    /// </summary>
    public class FrmAccountDeadline : Form
    {
        /// <summary>
        /// type 0 is the small notice that AccountDeadHelper places at the bottom right; other
        /// types open centred on the screen.
        /// </summary>
        public FrmAccountDeadline(int type)
        {
            Text = "帐号到期提醒";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            StartPosition = type == 0 ? FormStartPosition.Manual : FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 140);

            var lblMessage = new Label();
            lblMessage.Dock = DockStyle.Fill;
            lblMessage.Padding = new Padding(12);
            lblMessage.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            lblMessage.Text = GetMessage(GlobalVariant.Instance.User);

            var btnOk = new Button();
            btnOk.Text = "确定";
            btnOk.Dock = DockStyle.Bottom;
            btnOk.Click += (s, e) => Close();

            Controls.Add(lblMessage);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
        }

        /// <summary>
        /// ErrorInfo is written for an HTML view (&lt;span class="red"&gt;), so the tags are dropped.
        /// DeadStatus 2 means expired, 1 expiring soon.
        /// </summary>
        private static string GetMessage(app_user user)
        {
            if (user == null)
            {
                return "";
            }
            string message = Regex.Replace(user.ErrorInfo ?? "", "<[^>]+>", "");
            if (message.Length > 0)
            {
                return message;
            }
            return user.DeadStatus == 2
                ? "您的账号已经到期,部分服务将无法使用,为了不影响您的正常使用请及时续费."
                : "您的账号即将到期,为了不影响您的正常使用请及时续费.";
        }
    }
}
