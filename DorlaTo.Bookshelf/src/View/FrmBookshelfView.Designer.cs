using System.Drawing;
using System.Windows.Forms;
namespace DorlaTo.Bookshelf.View
{
    partial class FrmBookshelfView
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

        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            ((Control)pnlButtons).SuspendLayout();
            SuspendLayout();
            // 
            // pnlButtons
            // 
            ((Control)pnlButtons).Location = new System.Drawing.Point(1059, 2);
            // 
            // pnlTitle
            // 
            pnlTitle.Size = new System.Drawing.Size(810, 23);
            // 
            // FrmBookshelfView
            // 
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            base.ClientSize = new System.Drawing.Size(810, 360);
            MaximumSize = new System.Drawing.Size(0, 0);
            base.Name = "FrmBookshelfView";
            Text = "教学资源";
            ((Control)pnlButtons).ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
