namespace DorlaTo.Shop.Control
{
    partial class KeyWrodSearchControl
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.searchBtn = new System.Windows.Forms.PictureBox();
            this.keywordTxt = new System.Windows.Forms.TextBox();
            this.clearBtn = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.searchBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clearBtn)).BeginInit();
            this.SuspendLayout();
            // 
            // searchBtn
            // 
            this.searchBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.searchBtn.Location = new System.Drawing.Point(172, 7);
            this.searchBtn.Name = "searchBtn";
            this.searchBtn.Size = new System.Drawing.Size(16, 16);
            this.searchBtn.TabIndex = 0;
            this.searchBtn.TabStop = false;
            // 
            // keywordTxt
            // 
            this.keywordTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.keywordTxt.Font = new System.Drawing.Font("微软雅黑", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.keywordTxt.Location = new System.Drawing.Point(10, 7);
            this.keywordTxt.Name = "keywordTxt";
            this.keywordTxt.Size = new System.Drawing.Size(125, 19);
            this.keywordTxt.TabIndex = 1;
            // 
            // clearBtn
            // 
            this.clearBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clearBtn.Location = new System.Drawing.Point(146, 7);
            this.clearBtn.Name = "clearBtn";
            this.clearBtn.Size = new System.Drawing.Size(16, 16);
            this.clearBtn.TabIndex = 2;
            this.clearBtn.TabStop = false;
            // 
            // KeyWrodSearchControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.clearBtn);
            this.Controls.Add(this.keywordTxt);
            this.Controls.Add(this.searchBtn);
            this.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "KeyWrodSearchControl";
            this.Size = new System.Drawing.Size(200, 32);
            ((System.ComponentModel.ISupportInitialize)(this.searchBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clearBtn)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.PictureBox searchBtn;
        private System.Windows.Forms.TextBox keywordTxt;
        private System.Windows.Forms.PictureBox clearBtn;
    }
}
