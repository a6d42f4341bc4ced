/*
 * Gives a container control MouseEnter, MouseMove and MouseLeave events that cover the container
 * together with all its child controls. It does this by watching WM_MOUSEMOVE messages as an
 * IMessageFilter. PreFilterMessage checks whether the window under each move is the container or
 * one of its descendants. It raises enter once when the pointer arrives, raises move with
 * coordinates in the container's client space, and raises leave once when a move lands elsewhere.
 * The _isEntered flag carries that state between messages, and the filter removes itself when the
 * container is disposed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace DorlaTo.Common.MouseEventsMessageFilter
{
    /// <summary>
    /// 【\DorlaToCommon\SourceCode\Resource\MouseEventsMessageFilter\ContainerLevelMouseEventsMessageFilter.cs】
    /// 提供一套类似于MouseMove、MouseEnter、MouseLeave的鼠标事件机制，
    /// 该机制仅在该容器及其子控件范围内有效。
    /// </summary>
    public class ContainerLevelMouseEventsMessageFilter : IMessageFilter
    {
        private Control _container;
        /// <summary>
        /// True between a raised MouseEnter and the next MouseLeave, so neither fires on every
        /// move.
        /// </summary>
        private bool _isEntered;
        /// <summary>
        /// Win32 mouse-move message id.
        /// </summary>
        private const int WM_MOUSEMOVE = 0x0200;

        #region 实现鼠标事件的相关机制
        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        public event MouseEventHandler MouseMove;
        /// <summary>
        /// 鼠标进入事件
        /// </summary>
        public event EventHandler MouseEnter;
        /// <summary>
        /// 鼠标离开事件
        /// </summary>
        public event EventHandler MouseLeave;

        /// <summary>
        /// 激发鼠标移动事件
        /// </summary>
        protected virtual void  OnMouseMove(MouseEventArgs e)
        {
            if (MouseMove != null)
                MouseMove(_container, e);
        }
        /// <summary>
        /// 激发鼠标离开事件
        /// </summary>
        protected virtual void OnMouseLeave()
        {
            if (MouseLeave != null)
                MouseLeave(_container, EventArgs.Empty);
        }
        /// <summary>
        /// 激发鼠标进入事件
        /// </summary>
        protected virtual void OnMouseEnter()
        {
            if (MouseEnter != null)
                MouseEnter(_container, EventArgs.Empty);
        }
        #endregion

        /// <summary>
        /// 消息过滤函数；使用这个方法可以截获
        /// 向当前程序中所有窗口派发的消息。
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            // lParam packs the client coordinates in the window under the pointer, X in the low
            // word and Y in the high word, which the Point(int) constructor unpacks.
            if (m.Msg == WM_MOUSEMOVE)
            {
                //Get the control that the mouse is currently over
                Point mousePosition = new Point((int)(long)m.LParam);
                // Null when the window is not a WinForms control; that case counts as leaving the
                // container.
                Control c = Control.FromHandle(m.HWnd);
                //判断是否控件进入容器范围
                if (c != null && (c == _container || _container.Contains(c)))
                {
                    if (!_isEntered)
                    {
                        OnMouseEnter();
                        _isEntered = true;
                    }

                    //触发容器的MouseMove消息之前，先对鼠标坐标进行修正
                    Point p;
                    #region 鼠标位置修正
                    //如果鼠标在子控件中
                    if (c != _container)
                    {
                        //坐标从子控件坐标系变换到用户控件坐标系
                        //ScreenToClient和PointToScreen是对称的。

                        //从工作区坐标变换到屏幕坐标
                        Point screenPoint = c.PointToScreen(mousePosition);
                        //从屏幕坐标变换到容器的客户坐标
                        p = _container.PointToClient(screenPoint);
                    }
                    else
                        p = mousePosition;
                    #endregion

                    // Example: for a child whose client area starts at (10,20) inside the
                    // container's client area, a move at (5,5) in the child is reported as
                    // (15,25).
                    OnMouseMove(new MouseEventArgs(MouseButtons.None,
                        0, p.X, p.Y, 0));
                }
                else
                {
                    if (_isEntered)
                    {
                        OnMouseLeave();
                        _isEntered = false;
                    }
                }
            }
            // Returning false lets every message, mouse moves included, go on to its window as
            // usual.
            return false;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ContainerLevelMouseEventsMessageFilter(Control container)
        {
            if (container == null)
                throw new ArgumentNullException("container");

            _container = container;
            // The filter only receives messages after it is added with
            // Application.AddMessageFilter; this Disposed hook takes it out again.
            _container.Disposed += new EventHandler(_container_Disposed);
        }

        /// <summary>
        /// 当容器控件被销毁之后，将过滤器移除。
        /// </summary>
        private void _container_Disposed(object sender, EventArgs e)
        {
            try
            {
                // Exceptions during removal are swallowed so the container's disposal is not
                // interrupted.
                _container = null;
                Application.RemoveMessageFilter(this);
            }
            catch
            { }
        }

    }
}
