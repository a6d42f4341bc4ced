/*
 * Borderless base window for reader tools, with an icon at the top left, a title label that drags
 * the window, and a painted close box anchored to the top right. Subclasses reach the close box
 * through the protected field.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Read.View
{
    /// <summary>
    /// 阅读器工具窗口的基类：无边框，左上角图标和标题（拖动移动窗口），右上角关闭按钮
    /// </summary>
    public class FrmReadBase : Form
    {
        /// <summary>
        /// Mouse position inside the title label when the button was pressed; each move is measured
        /// against it.
        /// </summary>
        private Point _dragStart;
        protected PictureBox closeBtn;

        public FrmReadBase(Image icon, string title)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Text = title;
            var iconBox = new PictureBox { Image = icon, Location = new Point(10, 9), Size = new Size(24, 24), SizeMode = PictureBoxSizeMode.Zoom };
            var titleLabel = new Label { Text = title, Location = new Point(40, 14), AutoSize = true };
            closeBtn = new PictureBox { Size = new Size(24, 24), Anchor = AnchorStyles.Top | AnchorStyles.Right, Cursor = Cursors.Hand, Name = "closeBtn" };
            ((ISupportInitialize)closeBtn).BeginInit();
            // The close box has no image; the × glyph is drawn centred with the form's font and
            // fore colour on every paint.
            closeBtn.Paint += (s, e) => TextRenderer.DrawText(e.Graphics, "×", Font, closeBtn.ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            closeBtn.Click += (s, e) => Close();
            ((ISupportInitialize)closeBtn).EndInit();
            titleLabel.MouseDown += (s, e) => _dragStart = e.Location;
            titleLabel.MouseMove += (s, e) =>
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Pressing at (50,8) and moving to (60,5) moves the window by (+10,−3). The
                    // label moves with the window, so the pointer is back at the start point and
                    // each move adds only the new distance.
                    Location = new Point(Location.X + e.X - _dragStart.X, Location.Y + e.Y - _dragStart.Y);
                }
            };
            Controls.Add(iconBox);
            Controls.Add(titleLabel);
            Controls.Add(closeBtn);
        }
    }
}
