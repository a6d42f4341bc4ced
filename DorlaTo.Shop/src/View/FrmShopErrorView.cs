/*
 * Shows a bare error page for the shop: it hides the base view's title and button panels, shows a
 * grey message with a refresh button, keeps both centred on resize, and turns the button click
 * into RefreshClick for the owner to handle.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.Platform.Core.MVVM;

namespace DorlaTo.Shop.View
{
    /// <summary>
    /// 书城加载失败页：提示网络异常，点"刷新"时发RefreshClick（由书城重新加载）
    /// </summary>
    public class FrmShopErrorView : FrmViewBase
    {
        private Label lblMessage;
        private Button btnRefresh;

        public FrmShopErrorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 点击刷新
        /// </summary>
        public event EventHandler RefreshClick;

        public override string SkinName
        {
            get { return string.Empty; }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            if (RefreshClick != null)
            {
                RefreshClick(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 提示和按钮保持在窗体中间
        /// </summary>
        private void FrmShopErrorView_SizeChanged(object sender, EventArgs e)
        {
            // The label's bottom edge sits at the vertical centre and the button starts 10 pixels
            // below it; at height 534 the label ends at 267 and the button starts at 277.
            lblMessage.Location = new Point((ClientSize.Width - lblMessage.Width) / 2, ClientSize.Height / 2 - lblMessage.Height);
            btnRefresh.Location = new Point((ClientSize.Width - btnRefresh.Width) / 2, ClientSize.Height / 2 + 10);
        }

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnRefresh = new Button();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();
            this.lblTitle.Visible = false;
            this.pnlTitle.Visible = false;
            this.pnlButtons.Visible = false;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Font = new Font("微软雅黑", 16F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.lblMessage.ForeColor = Color.FromArgb(170, 170, 170);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Text = "网络异常，书城加载失败";
            // 
            // btnRefresh
            // 
            this.btnRefresh.Font = new Font("微软雅黑", 14F, FontStyle.Regular, GraphicsUnit.Pixel);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(100, 34);
            this.btnRefresh.Text = "刷新";
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // FrmShopErrorView
            // 
            this.BackColor = Color.White;
            this.ClientSize = new Size(679, 534);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnRefresh);
            this.Name = "FrmShopErrorView";
            this.Text = "FrmShopErrorView";
            this.SizeChanged += new EventHandler(this.FrmShopErrorView_SizeChanged);
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
