namespace DorlaTo.Bookshelf
{
    partial class UCThumbnailBooksTeacher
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
            this.components = new System.ComponentModel.Container();
            this.flpBooks = new FixedBackgroundFlowLayoutPanelTeacher();
            this.toolTipBook = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // flpBooks
            // 
            this.flpBooks.AutoScroll = true;
            this.flpBooks.AutoScrollMinSize = new System.Drawing.Size(100, 120);
            this.flpBooks.BackColor = System.Drawing.Color.Transparent;
            this.flpBooks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flpBooks.DrawLineImage = null;
            this.flpBooks.Location = new System.Drawing.Point(0, 0);
            this.flpBooks.LogonImage = null;
            this.flpBooks.Name = "flpBooks";
            this.flpBooks.Size = new System.Drawing.Size(372, 185);
            this.flpBooks.TabIndex = 0;
            this.flpBooks.Scroll += new System.Windows.Forms.ScrollEventHandler(this.flpBooks_Scroll);
            this.flpBooks.SizeChanged += new System.EventHandler(this.flpBooks_SizeChanged);
            // 
            // UCThumbnailBooksTeacher
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.flpBooks);
            this.Name = "UCThumbnailBooksTeacher";
            this.Size = new System.Drawing.Size(372, 185);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolTip toolTipBook;
        private FixedBackgroundFlowLayoutPanelTeacher flpBooks;
    }
}
