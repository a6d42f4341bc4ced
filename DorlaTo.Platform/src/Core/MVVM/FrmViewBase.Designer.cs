using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Common.Controls.CustomButton;

namespace DorlaTo.Platform.Core.MVVM
{
    public partial class FrmViewBase
    {
        private IContainer components;
        protected Label lblTitle;
        protected ImageButton btnClose;
        protected ImageButton btnMin;
        protected InheritanceFlowLayoutPanel pnlButtons;
        protected ImageButton btnMax;
        protected Panel pnlTitle;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlButtons = new InheritanceFlowLayoutPanel();
            this.btnMin = new ImageButton();
            this.btnMax = new ImageButton();
            this.btnClose = new ImageButton();
            this.lblTitle = new Label();
            this.pnlTitle = new Panel();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlButtons
            // 
            this.pnlButtons.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pnlButtons.Controls.Add(this.btnMin);
            this.pnlButtons.Controls.Add(this.btnMax);
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Location = new Point(930, 1);
            this.pnlButtons.Margin = new Padding(0);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new Size(92, 22);
            this.pnlButtons.TabIndex = 44;
            this.pnlButtons.WrapContents = false;
            // 
            // btnMin
            // 
            this.btnMin.BackColor = Color.Transparent;
            this.btnMin.IsSelected = false;
            this.btnMin.Location = new Point(0, 0);
            this.btnMin.Margin = new Padding(0);
            this.btnMin.Name = "btnMin";
            this.btnMin.Size = new Size(30, 20);
            this.btnMin.TabIndex = 41;
            this.btnMin.Text = "bounceButton1";
            // 
            // btnMax
            // 
            this.btnMax.BackColor = Color.Transparent;
            this.btnMax.IsSelected = false;
            this.btnMax.Location = new Point(30, 0);
            this.btnMax.Margin = new Padding(0);
            this.btnMax.Name = "btnMax";
            this.btnMax.Size = new Size(30, 20);
            this.btnMax.TabIndex = 43;
            this.btnMax.Text = "bounceButton3";
            // 
            // btnClose
            // 
            this.btnClose.BackColor = Color.Transparent;
            this.btnClose.IsSelected = false;
            this.btnClose.Location = new Point(60, 0);
            this.btnClose.Margin = new Padding(0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(30, 20);
            this.btnClose.TabIndex = 42;
            this.btnClose.Text = "bounceButton2";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = SystemColors.Control;
            this.lblTitle.Font = new Font("宋体", 12F, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = Color.Black;
            this.lblTitle.Location = new Point(14, 10);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(57, 12);
            this.lblTitle.TabIndex = 40;
            this.lblTitle.Text = "标题信息";
            // 
            // pnlTitle
            // 
            this.pnlTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlTitle.Location = new Point(2, 2);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new Size(966, 23);
            this.pnlTitle.TabIndex = 45;
            // 
            // FrmViewBase
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(970, 728);
            this.ControlBox = false;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.pnlTitle);
            this.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "FrmViewBase";
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
