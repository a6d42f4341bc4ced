/*
 * Picture box acting as a button: mouse events swap among three images and OnPaint draws a
 * centered label over the current image. NormalImage is the base picture, and a missing hover or
 * pressed image falls back to it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Read.Controls.CustomButton
{
    /// <summary>
    /// 三态图片按钮：普通、鼠标移上、按下各一张图，可带文字
    /// </summary>
    public class ThreeTypeButton : PictureBox
    {
        private Image _normal;
        private string _label = string.Empty;

        public ThreeTypeButton(IContainer container)
        {
            // Joining the container ties the button's disposal to that container.
            container.Add(this);
            Cursor = Cursors.Hand;
        }

        public Image NormalImage
        {
            get { return _normal; }
            set
            {
                _normal = value;
                Image = value;
            }
        }

        public Image DownImage { get; set; }

        public Image OverImage { get; set; }

        public string Label
        {
            get { return _label; }
            set
            {
                _label = value ?? string.Empty;
                // Invalidate repaints so the new text shows at once; null is stored as empty.
                Invalidate();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            Image = OverImage ?? _normal;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            Image = _normal;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Image = DownImage ?? _normal;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Release returns to the hover image, not the normal one.
            Image = OverImage ?? _normal;
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // Drawn after the base paint so the text sits on top of the image.
            TextRenderer.DrawText(pe.Graphics, _label, Font, ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
