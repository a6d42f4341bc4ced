namespace DorlaTo.Bookshelf.MicroClassroomTeacher
{
    partial class UCCell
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

        private void InitializeComponent()
        {
            this.lblname = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.pboxMark = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.Panel();
            this.pboxVideo = new System.Windows.Forms.PictureBox();
            this.pnlCurrentTime = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblCurrentTime = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pboxMark)).BeginInit();
            this.pictureBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxVideo)).BeginInit();
            this.pnlCurrentTime.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblname
            // 
            this.lblname.BackColor = System.Drawing.Color.Transparent;
            this.lblname.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblname.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.lblname.Location = new System.Drawing.Point(2, 208);
            this.lblname.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblname.Name = "lblname";
            this.lblname.Size = new System.Drawing.Size(152, 21);
            this.lblname.TabIndex = 0;
            this.lblname.Text = "亿以上数的读法";
            this.lblname.Click += new System.EventHandler(this.pictureBox1_Click);
            this.lblname.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.lblname.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.BackColor = System.Drawing.Color.Transparent;
            this.lblTime.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblTime.ForeColor = System.Drawing.Color.FromArgb(119, 119, 119);
            this.lblTime.Location = new System.Drawing.Point(158, 208);
            this.lblTime.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(72, 21);
            this.lblTime.TabIndex = 1;
            this.lblTime.Text = "01:20:20";
            this.lblTime.Click += new System.EventHandler(this.pictureBox1_Click);
            this.lblTime.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.lblTime.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            // 
            // pboxMark
            // 
            this.pboxMark.Location = new System.Drawing.Point(196, 0);
            this.pboxMark.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pboxMark.Name = "pboxMark";
            this.pboxMark.Size = new System.Drawing.Size(20, 29);
            this.pboxMark.TabIndex = 2;
            this.pboxMark.TabStop = false;
            this.pboxMark.Visible = false;
            this.pboxMark.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pboxMark.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Controls.Add(this.pboxVideo);
            this.pictureBox1.Controls.Add(this.lblTime);
            this.pictureBox1.Controls.Add(this.lblname);
            this.pictureBox1.Location = new System.Drawing.Point(0, 7);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(235, 238);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            // 
            // pboxVideo
            // 
            this.pboxVideo.Location = new System.Drawing.Point(3, 28);
            this.pboxVideo.Name = "pboxVideo";
            this.pboxVideo.Size = new System.Drawing.Size(229, 175);
            this.pboxVideo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pboxVideo.TabIndex = 2;
            this.pboxVideo.TabStop = false;
            this.pboxVideo.Click += new System.EventHandler(this.pictureBox1_Click);
            this.pboxVideo.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pboxVideo.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            // 
            // pnlCurrentTime
            // 
            this.pnlCurrentTime.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlCurrentTime.Controls.Add(this.panel2);
            this.pnlCurrentTime.Controls.Add(this.panel1);
            this.pnlCurrentTime.Location = new System.Drawing.Point(126, 3);
            this.pnlCurrentTime.Name = "pnlCurrentTime";
            this.pnlCurrentTime.Size = new System.Drawing.Size(100, 40);
            this.pnlCurrentTime.TabIndex = 2;
            this.pnlCurrentTime.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(50, 166, 218);
            this.panel2.Controls.Add(this.lblCurrentTime);
            this.panel2.Location = new System.Drawing.Point(5, 5);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(90, 30);
            this.panel2.TabIndex = 3;
            // 
            // lblCurrentTime
            // 
            this.lblCurrentTime.AutoSize = true;
            this.lblCurrentTime.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblCurrentTime.ForeColor = System.Drawing.Color.White;
            this.lblCurrentTime.Location = new System.Drawing.Point(4, 5);
            this.lblCurrentTime.Name = "lblCurrentTime";
            this.lblCurrentTime.Size = new System.Drawing.Size(63, 20);
            this.lblCurrentTime.TabIndex = 0;
            this.lblCurrentTime.Text = "00:04:28";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Location = new System.Drawing.Point(1, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(98, 38);
            this.panel1.TabIndex = 4;
            // 
            // UCCell
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pboxMark);
            this.Controls.Add(this.pnlCurrentTime);
            this.Controls.Add(this.pictureBox1);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "UCCell";
            this.Size = new System.Drawing.Size(235, 245);
            ((System.ComponentModel.ISupportInitialize)(this.pboxMark)).EndInit();
            this.pictureBox1.ResumeLayout(false);
            this.pictureBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pboxVideo)).EndInit();
            this.pnlCurrentTime.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lblname;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Panel pictureBox1;
        private System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.PictureBox pboxVideo;
        public System.Windows.Forms.PictureBox pboxMark;
        public System.Windows.Forms.Panel pnlCurrentTime;
        public System.Windows.Forms.Label lblCurrentTime;
        private System.Windows.Forms.Panel panel1;
    }
}
