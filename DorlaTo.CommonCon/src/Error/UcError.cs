using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.CommonCon.Error
{
    /// <summary>
    /// 元素类型不可用时（如没有Flash Player）代替元素显示的错误提示
    /// </summary>
    public class UcError : TeachControl
    {
        private Label lblTitle;
        private Label lblMessage;

        public UcError(string title, string message)
        {
            InitializeComponent();
            lblTitle.Text = title;
            lblMessage.Text = message;
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lblMessage = new Label();
            this.SuspendLayout();
            this.lblTitle.Dock = DockStyle.Top;
            this.lblTitle.Height = 28;
            this.lblTitle.Font = new Font("微软雅黑", 10.5F, FontStyle.Bold);
            this.lblTitle.Name = "lblTitle";
            this.lblMessage.Dock = DockStyle.Fill;
            this.lblMessage.TextAlign = ContentAlignment.MiddleCenter;
            this.lblMessage.Name = "lblMessage";
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblTitle);
            this.BackColor = Color.White;
            this.ResumeLayout(false);
        }
    }
}
