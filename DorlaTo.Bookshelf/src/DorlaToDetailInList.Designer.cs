using System;
using DorlaTo.Common.Extension;
using DorlaTo.Model.CommidityModel;
using System.Drawing;
using System.Windows.Forms;
using DorlaTo.ModelService.Read;

namespace DorlaTo.Bookshelf
{
    public class DorlaToDetailInList : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public BookModel Book;
        private static int x1 = 117;
        private static int x2 = 325;
        private static int x3 = 534;
        private static int y = 28;
        public DorlaToDetailInList()
        {
            InitializeComponent();
            this.rbtnBook.Visible = false;
            this.pbxBook.Visible = false;
            this.MouseLeave += DorlaToDetailInList_MouseLeave;
            this.MouseDown += DorlaToDetailInList_MouseDown;
        }

        void DorlaToDetailInList_MouseDown(object sender, MouseEventArgs e)
        {
            this.rbtnBook.Checked = true;
            this.BackColor = Color.Moccasin;
        }

        void DorlaToDetailInList_MouseLeave(object sender, EventArgs e)
        {
            this.BackColor = Color.White;
        }

        void DorlaToDetailInList_MouseEnter(object sender, EventArgs e)
        {
            this.BackColor = Color.Moccasin;
        }

        public void InitiaData(BookModel b)
        {
            Book = b;
            if (Book != null)
            {
                this.pbxBook.SetImage(t => t.Image, Book.ConverBmp);
                this.rbtnBook.Visible = true;
                this.pbxBook.Visible = true;
            }
            else
            {
                this.rbtnBook.Visible = false;
                this.pbxBook.Visible = false;
            }
            this.Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Book != null)
            {
                Graphics graph = e.Graphics;
                Font f = new Font("宋体", 15, FontStyle.Bold, GraphicsUnit.Pixel);
                Font f1 = new Font("宋体", 12, FontStyle.Regular, GraphicsUnit.Pixel);
                using (Brush bush = new SolidBrush(Color.FromArgb(76, 73, 72)))
                {
                    graph.DrawString(Book.commidity.com_name, f, bush, x1, 8);
                    graph.DrawString(string.Format("学科： {0}", Book.commidity.subject), f1, bush, x1, y);
                    graph.DrawString(string.Format("年级： {0}", Book.commidity.grade_level), f1, bush, x2, y);
                    graph.DrawString(string.Format("类型： {0}", Book.commidity.com_type_name), f1, bush, x3, y);
                    graph.DrawString(string.Format("出版社： {0}", Book.commidity.publisher), f1, bush, x1, y + 18);
                    graph.DrawString(string.Format("版次： {0}", Book.commidity.book_edtion), f1, bush, x2, y + 18);
                    graph.DrawString(string.Format("上架时间： {0}", string.IsNullOrEmpty(Book.commidity.shelf_time) ? "" : DateTime.Parse(Book.commidity.shelf_time).ToString("yyyy年MM月dd日")), f1, bush, x3, y + 18);
                    graph.DrawString(string.Format("更新时间： {0}", string.IsNullOrEmpty(Book.commidity.modified_time) ? "" : DateTime.Parse(Book.commidity.modified_time).ToString("yyyy年MM月dd日")), f1, bush, x1, y + 36);
                    graph.DrawString(string.Format("下载时间： {0}", string.IsNullOrEmpty(Book.commidity.download_time) ? "" : DateTime.Parse(Book.commidity.download_time).ToString("yyyy年MM月dd日  HH:mm")), f1, bush, x2, y + 36);
                    graph.DrawString(string.Format("大小： {0}", SizeHelper.GetText(Book.commidity.size ?? 0)), f1, bush, x3, y + 36);
                }
            }
        }
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbtnBook = new System.Windows.Forms.RadioButton();
            this.pbxBook = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbxBook)).BeginInit();
            this.SuspendLayout();
            // 
            // rbtnBook
            // 
            this.rbtnBook.AutoSize = true;
            this.rbtnBook.Enabled = false;
            this.rbtnBook.Location = new System.Drawing.Point(15, 39);
            this.rbtnBook.Name = "rbtnBook";
            this.rbtnBook.Size = new System.Drawing.Size(14, 13);
            this.rbtnBook.TabIndex = 0;
            this.rbtnBook.TabStop = true;
            this.rbtnBook.UseVisualStyleBackColor = true;
            // 
            // pbxBook
            // 
            this.pbxBook.Enabled = false;
            this.pbxBook.Location = new System.Drawing.Point(45, 6);
            this.pbxBook.Name = "pbxBook";
            this.pbxBook.Size = new System.Drawing.Size(67, 85);
            this.pbxBook.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbxBook.TabIndex = 1;
            this.pbxBook.TabStop = false;
            // 
            // DorlaToDetailInList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.pbxBook);
            this.Controls.Add(this.rbtnBook);
            this.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.Name = "DorlaToDetailInList";
            this.Size = new System.Drawing.Size(650, 102);
            ((System.ComponentModel.ISupportInitialize)(this.pbxBook)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private RadioButton rbtnBook;
        private PictureBox pbxBook;

    }
}
