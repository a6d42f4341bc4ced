using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;

namespace DorlaTo.BlackBord
{
    /// <summary>
    /// 黑板上的一笔：笔宽、颜色和经过的点；板擦的一笔用底色画
    /// </summary>
    public class Shape
    {
        public Shape()
        {
            _points = new List<Point>();
            Color = Color.LightGray;
            Width = 6f;
        }

        public string ID { get; set; }

        /// <summary>
        /// 是否为板擦
        /// </summary>
        public bool IsEraser { get; set; }

        /// <summary>
        /// 笔宽
        /// </summary>
        public float Width { get; set; }

        public Color Color { get; set; }

        /// <summary>
        /// 画这一笔时画板的宽（0：没有记录，按原坐标画）
        /// </summary>
        public int FrmWidth { get; set; }

        /// <summary>
        /// 画这一笔时画板的高（0：没有记录，按原坐标画）
        /// </summary>
        public int FrmHeight { get; set; }

        /// <summary>
        /// 经过的点
        /// </summary>
        public List<Point> _points { get; set; }

        /// <summary>
        /// 清除经过的点
        /// </summary>
        public void Clear()
        {
            _points.Clear();
        }

        /// <summary>
        /// 在大小为size的画板上画出这一笔：画板大小与画时不同则按比例缩放各点
        /// </summary>
        public void Draw(Graphics g, Size size)
        {
            if (_points.Count == 0)
            {
                return;
            }
            Point[] points = _points.Select(p => Scale(p, size)).ToArray();
            DrawPoints(g, points);
        }

        /// <summary>
        /// 画出最后一段（正在画时用）
        /// </summary>
        public void DrawLast(Graphics g)
        {
            DrawPoints(g, _points.Skip(_points.Count - 2).ToArray());
        }

        private void DrawPoints(Graphics g, Point[] points)
        {
            // A single click leaves one point; it is drawn as a dot of the pen's width.
            if (points.Length == 1)
            {
                using (Brush brush = new SolidBrush(Color))
                {
                    g.FillEllipse(brush, points[0].X - Width / 2, points[0].Y - Width / 2, Width, Width);
                }
                return;
            }
            using (Pen pen = new Pen(Color, Width))
            {
                pen.StartCap = LineCap.Round;
                pen.EndCap = LineCap.Round;
                pen.LineJoin = LineJoin.Round;
                g.DrawLines(pen, points);
            }
        }

        private Point Scale(Point point, Size size)
        {
            if (FrmWidth == 0 || FrmHeight == 0)
            {
                return point;
            }
            return new Point(point.X * size.Width / FrmWidth, point.Y * size.Height / FrmHeight);
        }
    }

    /// <summary>
    /// 工具栏选的笔（画笔、板擦）画的一笔
    /// </summary>
    public class Shape0 : Shape
    {
    }

    /// <summary>
    /// 新画板默认的笔画的一笔
    /// </summary>
    public class PenShape : Shape
    {
    }
}
