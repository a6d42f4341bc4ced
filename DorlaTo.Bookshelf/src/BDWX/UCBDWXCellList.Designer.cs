namespace DorlaTo.Bookshelf.BDWX
{
    partial class UCBDWXCellList
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pboxTitle = new System.Windows.Forms.PictureBox();
            this.FFblCellList = new FixedBackgroundFlowLayoutPanel();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxTitle)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(66, 66, 66);
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Controls.Add(this.pboxTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(886, 38);
            this.panel1.TabIndex = 0;
            this.panel1.Click += new System.EventHandler(this.FFblCellList_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.lblTitle.Location = new System.Drawing.Point(43, 7);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(159, 21);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "第一单元 大叔的认识";
            // 
            // pboxTitle
            // 
            this.pboxTitle.BackColor = System.Drawing.Color.Transparent;
            this.pboxTitle.Location = new System.Drawing.Point(16, 6);
            this.pboxTitle.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pboxTitle.Name = "pboxTitle";
            this.pboxTitle.Size = new System.Drawing.Size(24, 24);
            this.pboxTitle.TabIndex = 0;
            this.pboxTitle.TabStop = false;
            // 
            // FFblCellList
            // 
            this.FFblCellList.AutoScroll = true;
            this.FFblCellList.AutoScrollMinSize = new System.Drawing.Size(100, 120);
            this.FFblCellList.BackColor = System.Drawing.Color.FromArgb(233, 233, 233);
            this.FFblCellList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FFblCellList.DrawLineImage = null;
            this.FFblCellList.Location = new System.Drawing.Point(0, 38);
            this.FFblCellList.LogonImage = null;
            this.FFblCellList.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.FFblCellList.Name = "FFblCellList";
            this.FFblCellList.Size = new System.Drawing.Size(886, 290);
            this.FFblCellList.TabIndex = 1;
            this.FFblCellList.Click += new System.EventHandler(this.FFblCellList_Click);
            // 
            // UCBDWXCellList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.FFblCellList);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "UCBDWXCellList";
            this.Size = new System.Drawing.Size(886, 328);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxTitle)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.PictureBox pboxTitle;
        private System.Windows.Forms.Label lblTitle;
        private FixedBackgroundFlowLayoutPanel FFblCellList;
    }
}
