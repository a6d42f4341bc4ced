namespace DorlaTo.BookPack.UI
{
    partial class BuildProgress
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.progressBarSingle = new System.Windows.Forms.ProgressBar();
            this.labelDstFileName_Title = new System.Windows.Forms.Label();
            this.labelIsCompressing_Title = new System.Windows.Forms.Label();
            this.labelTotleProgress_Title = new System.Windows.Forms.Label();
            this.progressBarTotal = new System.Windows.Forms.ProgressBar();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxSingle = new System.Windows.Forms.GroupBox();
            this.labelIsCompressing = new System.Windows.Forms.Label();
            this.labelDstFileName = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelTotleProgress = new System.Windows.Forms.Label();
            this.groupBoxSingle.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // progressBarSingle
            // 
            this.progressBarSingle.Location = new System.Drawing.Point(29, 68);
            this.progressBarSingle.Name = "progressBarSingle";
            this.progressBarSingle.Size = new System.Drawing.Size(363, 18);
            this.progressBarSingle.TabIndex = 0;
            // 
            // labelDstFileName_Title
            // 
            this.labelDstFileName_Title.AutoSize = true;
            this.labelDstFileName_Title.Location = new System.Drawing.Point(27, 17);
            this.labelDstFileName_Title.Name = "labelDstFileName_Title";
            this.labelDstFileName_Title.Size = new System.Drawing.Size(77, 12);
            this.labelDstFileName_Title.TabIndex = 1;
            this.labelDstFileName_Title.Text = "压缩到文件：";
            // 
            // labelIsCompressing_Title
            // 
            this.labelIsCompressing_Title.AutoSize = true;
            this.labelIsCompressing_Title.Location = new System.Drawing.Point(27, 45);
            this.labelIsCompressing_Title.Name = "labelIsCompressing_Title";
            this.labelIsCompressing_Title.Size = new System.Drawing.Size(65, 12);
            this.labelIsCompressing_Title.TabIndex = 2;
            this.labelIsCompressing_Title.Text = "正在压缩：";
            // 
            // labelTotleProgress_Title
            // 
            this.labelTotleProgress_Title.AutoSize = true;
            this.labelTotleProgress_Title.Location = new System.Drawing.Point(27, 112);
            this.labelTotleProgress_Title.Name = "labelTotleProgress_Title";
            this.labelTotleProgress_Title.Size = new System.Drawing.Size(41, 12);
            this.labelTotleProgress_Title.TabIndex = 3;
            this.labelTotleProgress_Title.Text = "进度：";
            // 
            // progressBarTotal
            // 
            this.progressBarTotal.Location = new System.Drawing.Point(29, 131);
            this.progressBarTotal.Name = "progressBarTotal";
            this.progressBarTotal.Size = new System.Drawing.Size(363, 18);
            this.progressBarTotal.TabIndex = 4;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(165, 163);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // groupBoxSingle
            // 
            this.groupBoxSingle.Controls.Add(this.labelIsCompressing);
            this.groupBoxSingle.Controls.Add(this.labelDstFileName);
            this.groupBoxSingle.Location = new System.Drawing.Point(6, -1);
            this.groupBoxSingle.Name = "groupBoxSingle";
            this.groupBoxSingle.Size = new System.Drawing.Size(395, 98);
            this.groupBoxSingle.TabIndex = 6;
            this.groupBoxSingle.TabStop = false;
            // 
            // labelIsCompressing
            // 
            this.labelIsCompressing.Location = new System.Drawing.Point(104, 46);
            this.labelIsCompressing.Name = "labelIsCompressing";
            this.labelIsCompressing.Size = new System.Drawing.Size(282, 12);
            this.labelIsCompressing.TabIndex = 8;
            // 
            // labelDstFileName
            // 
            this.labelDstFileName.Location = new System.Drawing.Point(104, 18);
            this.labelDstFileName.Name = "labelDstFileName";
            this.labelDstFileName.Size = new System.Drawing.Size(282, 12);
            this.labelDstFileName.TabIndex = 8;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelTotleProgress);
            this.groupBox1.Location = new System.Drawing.Point(6, 99);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(395, 58);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            // 
            // labelTotleProgress
            // 
            this.labelTotleProgress.AutoSize = true;
            this.labelTotleProgress.Location = new System.Drawing.Point(68, 13);
            this.labelTotleProgress.Name = "labelTotleProgress";
            this.labelTotleProgress.Size = new System.Drawing.Size(17, 12);
            this.labelTotleProgress.TabIndex = 8;
            this.labelTotleProgress.Text = "0%";
            // 
            // BuildProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(405, 195);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.progressBarTotal);
            this.Controls.Add(this.labelTotleProgress_Title);
            this.Controls.Add(this.labelIsCompressing_Title);
            this.Controls.Add(this.labelDstFileName_Title);
            this.Controls.Add(this.progressBarSingle);
            this.Controls.Add(this.groupBoxSingle);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "BuildProgress";
            this.Text = "打包";
            this.groupBoxSingle.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBarSingle;
        private System.Windows.Forms.Label labelDstFileName_Title;
        private System.Windows.Forms.Label labelIsCompressing_Title;
        private System.Windows.Forms.Label labelTotleProgress_Title;
        private System.Windows.Forms.ProgressBar progressBarTotal;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.GroupBox groupBoxSingle;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelIsCompressing;
        private System.Windows.Forms.Label labelDstFileName;
        private System.Windows.Forms.Label labelTotleProgress;
    }
}
