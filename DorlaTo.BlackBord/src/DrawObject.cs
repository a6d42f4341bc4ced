using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DorlaTo.BlackBord
{
    /// <summary>
    /// 画图方式：画笔、板擦
    /// </summary>
    public enum dModes
    {
        Brush,
        Eraser
    }

    /// <summary>
    /// 画板的画图对象：当前的笔、已画的图形和画图方式
    /// </summary>
    public class DrawObject
    {
        private readonly Control _owner;

        public DrawObject(Control owner)
        {
            _owner = owner;
            ListShape = new List<Shape>();
            CurrentShape = new PenShape();
            dmode = dModes.Brush;
        }

        /// <summary>
        /// 当前的笔（正在画的一笔）
        /// </summary>
        public Shape CurrentShape { get; set; }

        /// <summary>
        /// 已画的图形
        /// </summary>
        public List<Shape> ListShape { get; private set; }

        public dModes dmode { get; set; }

        /// <summary>
        /// 画板所在的面板
        /// </summary>
        public Control DrawCon { get; set; }

        /// <summary>
        /// 把已画的图形和正在画的一笔画到g上；g为null时让画板重画
        /// </summary>
        public void Refresh(Graphics g)
        {
            if (g == null)
            {
                _owner.Invalidate();
                return;
            }
            foreach (Shape shape in ListShape)
            {
                shape.Draw(g, _owner.Size);
            }
            CurrentShape.Draw(g, _owner.Size);
        }
    }
}
