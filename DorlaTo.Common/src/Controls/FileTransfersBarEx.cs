using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.Common.Controls
{
    /// <summary>
    /// 可设置各部分颜色、并在进度条上写出百分比的传输进度条
    /// </summary>
    public class FileTransfersBarEx : FileTransfersBar
    {
        public Color BordertopColor { get { return BarBorderColor; } set { BarBorderColor = value; Invalidate(); } }
        public Color BorderdownColor { get; set; }
        public Color BorderdownangleColor { get; set; }
        public Color BorderinnerColor { get; set; }
        public Color ProgressbarbottomColor { get { return BarBackColor; } set { BarBackColor = value; Invalidate(); } }
        public Color ProgressBarColor { get { return BarColor; } set { BarColor = value; Invalidate(); } }
        public Color ProgressBarTextColor { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var inner = new Pen(BorderinnerColor))
            using (var down = new Pen(BorderdownColor))
            {
                e.Graphics.DrawRectangle(inner, 1, 1, Width - 3, Height - 3);
                e.Graphics.DrawLine(down, 0, Height - 1, Width - 1, Height - 1);
                TextRenderer.DrawText(e.Graphics, (int)(Ratio * 100) + "%", Font, ClientRectangle, ProgressBarTextColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
