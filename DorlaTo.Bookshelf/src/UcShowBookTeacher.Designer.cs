namespace DorlaTo.Bookshelf
{
    partial class UcShowBookTeacher
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
            this.components = new System.ComponentModel.Container();
            this.toolTippbx = new System.Windows.Forms.ToolTip(this.components);
            this.pnlpbxBookimag = new System.Windows.Forms.Panel();
            this.pnldownpage = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblBookName = new System.Windows.Forms.Label();
            this.lblBookClass = new System.Windows.Forms.Label();
            this.fileTransfersBar1 = new DorlaTo.Common.Controls.FileTransfersBarEx();
            this.pboxDelBlue = new System.Windows.Forms.PictureBox();
            this.progressBarbookd = new System.Windows.Forms.ProgressBar();
            this.pboxBookDDel = new System.Windows.Forms.PictureBox();
            this.lblbookDProcess = new System.Windows.Forms.Label();
            this.pbxBookimag = new DorlaTo.CustomControl.Controls.CustomButton.PictureBoxEx();
            this.pnlpbxBookimag.SuspendLayout();
            this.pnldownpage.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxDelBlue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxBookDDel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxBookimag)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlpbxBookimag
            // 
            this.pnlpbxBookimag.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlpbxBookimag.BackColor = System.Drawing.Color.Transparent;
            this.pnlpbxBookimag.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pnlpbxBookimag.Controls.Add(this.pnldownpage);
            this.pnlpbxBookimag.Controls.Add(this.pbxBookimag);
            this.pnlpbxBookimag.Location = new System.Drawing.Point(0, 0);
            this.pnlpbxBookimag.Name = "pnlpbxBookimag";
            this.pnlpbxBookimag.Size = new System.Drawing.Size(138, 152);
            this.pnlpbxBookimag.TabIndex = 3;
            // 
            // pnldownpage
            // 
            this.pnldownpage.BackColor = System.Drawing.Color.Black;
            this.pnldownpage.Controls.Add(this.panel1);
            this.pnldownpage.Location = new System.Drawing.Point(20, 6);
            this.pnldownpage.Name = "pnldownpage";
            this.pnldownpage.Size = new System.Drawing.Size(99, 140);
            this.pnldownpage.TabIndex = 8;
            this.pnldownpage.Visible = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblBookName);
            this.panel1.Controls.Add(this.lblBookClass);
            this.panel1.Controls.Add(this.fileTransfersBar1);
            this.panel1.Controls.Add(this.pboxDelBlue);
            this.panel1.Controls.Add(this.progressBarbookd);
            this.panel1.Controls.Add(this.pboxBookDDel);
            this.panel1.Controls.Add(this.lblbookDProcess);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(99, 140);
            this.panel1.TabIndex = 7;
            // 
            // lblBookName
            // 
            this.lblBookName.BackColor = System.Drawing.Color.Transparent;
            this.lblBookName.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblBookName.ForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.lblBookName.Location = new System.Drawing.Point(3, 36);
            this.lblBookName.Name = "lblBookName";
            this.lblBookName.Size = new System.Drawing.Size(102, 20);
            this.lblBookName.TabIndex = 10;
            this.lblBookName.Text = "语文";
            this.lblBookName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblBookClass
            // 
            this.lblBookClass.BackColor = System.Drawing.Color.Transparent;
            this.lblBookClass.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblBookClass.ForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.lblBookClass.Location = new System.Drawing.Point(0, 52);
            this.lblBookClass.Name = "lblBookClass";
            this.lblBookClass.Size = new System.Drawing.Size(105, 20);
            this.lblBookClass.TabIndex = 9;
            this.lblBookClass.Text = "九年级下册";
            this.lblBookClass.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // fileTransfersBar1
            // 
            this.fileTransfersBar1.BackColor = System.Drawing.Color.FromArgb(85, 85, 85);
            this.fileTransfersBar1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.fileTransfersBar1.BorderdownangleColor = System.Drawing.Color.FromArgb(121, 121, 121);
            this.fileTransfersBar1.BorderdownColor = System.Drawing.Color.FromArgb(121, 121, 121);
            this.fileTransfersBar1.BorderinnerColor = System.Drawing.Color.FromArgb(121, 121, 121);
            this.fileTransfersBar1.BordertopColor = System.Drawing.Color.FromArgb(121, 121, 121);
            this.fileTransfersBar1.FileSize = 0L;
            this.fileTransfersBar1.Location = new System.Drawing.Point(3, 123);
            this.fileTransfersBar1.Name = "fileTransfersBar1";
            this.fileTransfersBar1.ProgressbarbottomColor = System.Drawing.Color.White;
            this.fileTransfersBar1.ProgressBarColor = System.Drawing.Color.FromArgb(51, 181, 229);
            this.fileTransfersBar1.ProgressBarTextColor = System.Drawing.Color.FromArgb(39, 115, 239);
            this.fileTransfersBar1.Size = new System.Drawing.Size(80, 15);
            this.fileTransfersBar1.TabIndex = 8;
            this.fileTransfersBar1.Text = "fileTransfersBar1";
            this.fileTransfersBar1.TotalTransfersSize = 0L;
            // 
            // pboxDelBlue
            // 
            this.pboxDelBlue.BackColor = System.Drawing.Color.Transparent;
            this.pboxDelBlue.Location = new System.Drawing.Point(81, 46);
            this.pboxDelBlue.Name = "pboxDelBlue";
            this.pboxDelBlue.Size = new System.Drawing.Size(12, 12);
            this.pboxDelBlue.TabIndex = 7;
            this.pboxDelBlue.TabStop = false;
            this.pboxDelBlue.Visible = false;
            // 
            // progressBarbookd
            // 
            this.progressBarbookd.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.progressBarbookd.Location = new System.Drawing.Point(6, 123);
            this.progressBarbookd.Name = "progressBarbookd";
            this.progressBarbookd.Size = new System.Drawing.Size(79, 15);
            this.progressBarbookd.Step = 1;
            this.progressBarbookd.TabIndex = 1;
            this.progressBarbookd.Value = 10;
            this.progressBarbookd.Visible = false;
            // 
            // pboxBookDDel
            // 
            this.pboxBookDDel.BackColor = System.Drawing.Color.Transparent;
            this.pboxBookDDel.Location = new System.Drawing.Point(85, 125);
            this.pboxBookDDel.Name = "pboxBookDDel";
            this.pboxBookDDel.Size = new System.Drawing.Size(12, 12);
            this.pboxBookDDel.TabIndex = 6;
            this.pboxBookDDel.TabStop = false;
            // 
            // lblbookDProcess
            // 
            this.lblbookDProcess.BackColor = System.Drawing.Color.Transparent;
            this.lblbookDProcess.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblbookDProcess.ForeColor = System.Drawing.Color.FromArgb(153, 153, 153);
            this.lblbookDProcess.Location = new System.Drawing.Point(6, 99);
            this.lblbookDProcess.Name = "lblbookDProcess";
            this.lblbookDProcess.Size = new System.Drawing.Size(88, 20);
            this.lblbookDProcess.TabIndex = 0;
            this.lblbookDProcess.Text = "20%";
            this.lblbookDProcess.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbxBookimag
            // 
            this.pbxBookimag.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbxBookimag.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pbxBookimag.Location = new System.Drawing.Point(20, 6);
            this.pbxBookimag.Name = "pbxBookimag";
            this.pbxBookimag.Size = new System.Drawing.Size(99, 140);
            this.pbxBookimag.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxBookimag.TabIndex = 0;
            this.pbxBookimag.TabStop = false;
            // 
            // UcShowBookTeacher
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.pnlpbxBookimag);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(134)));
            this.Name = "UcShowBookTeacher";
            this.Size = new System.Drawing.Size(138, 152);
            this.pnlpbxBookimag.ResumeLayout(false);
            this.pnldownpage.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pboxDelBlue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pboxBookDDel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbxBookimag)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTippbx;
        public DorlaTo.CustomControl.Controls.CustomButton.PictureBoxEx pbxBookimag;
        public System.Windows.Forms.Panel pnlpbxBookimag;
        public System.Windows.Forms.Panel pnldownpage;
        public System.Windows.Forms.PictureBox pboxBookDDel;
        public System.Windows.Forms.PictureBox pboxDelBlue;
        public System.Windows.Forms.Label lblbookDProcess;
        public System.Windows.Forms.Panel panel1;
        public DorlaTo.Common.Controls.FileTransfersBarEx fileTransfersBar1;
        private System.Windows.Forms.ProgressBar progressBarbookd;
        public System.Windows.Forms.Label lblBookName;
        public System.Windows.Forms.Label lblBookClass;
    }
}
