/*
 * A Panel that draws an optional image pinned to the bottom-left of its client area as part of its
 * background. When FixedBackground is true, it also changes scroll redrawing in three ways. Wheel
 * scrolling runs with window updates locked and then invalidates, scroll events unlock and
 * repaint, and some scroll messages are re-sent depending on the full-window-drag setting read at
 * handle creation. The Win32 calls are wrapped to return false without acting off Windows.
 * InitializeComponent creates a components container that Dispose releases.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DorlaTo.Common.CharHelper;

namespace DorlaTo.Bookshelf
{
    public class FixedBackgroundPanel : Panel
    {
        private IContainer components;

        public FixedBackgroundPanel()
        {
            InitializeComponent();
            DoubleBuffered = true;
        }

        /// <summary>
        /// Adds the panel to the given container, so it is disposed with it. Unlike the
        /// parameterless constructor, this one leaves DoubleBuffered at its default.
        /// </summary>
        public FixedBackgroundPanel(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        #region -- 成员变量 --
        /// <summary>
        /// Filled in OnHandleCreated from SPI_GETDRAGFULLWINDOWS. WndProc reads it to decide
        /// whether to send a scroll message a second time.
        /// </summary>
        bool bolDragFullWindows;
        bool bolFixedBackground;
        System.Drawing.Image myBgImage;
        #endregion

        #region -- 常数定义 --
        const int SPI_GETDRAGFULLWINDOWS = 38;
        #endregion

        #region -- Win32 API --
        [DllImport("user32.dll", EntryPoint = "SystemParametersInfo", SetLastError = true)]
        private static extern bool NativeSystemParametersInfoGetBool(
            int action,
            uint param,
            ref bool vparam,
            uint init
        );

        /// <summary>
        /// user32只在Windows上有；别的系统（Mono）当作查询失败
        /// </summary>
        private static bool SystemParametersInfoGetBool(int action, uint param, ref bool vparam, uint init)
        {
            // Off Windows the && stops before the native call, so false is returned and vparam is
            // left untouched.
            return Environment.OSVersion.Platform == PlatformID.Win32NT && NativeSystemParametersInfoGetBool(action, param, ref vparam, init);
        }
        #endregion

        #region -- 重写Handle事件 --
        protected override void OnHandleCreated(EventArgs e)
        {
            // The field is reset first, so a failed or skipped query leaves it false. The check
            // below also forces false if the call reports failure.
            bolDragFullWindows = false;
            if (!SystemParametersInfoGetBool(SPI_GETDRAGFULLWINDOWS, 0, ref bolDragFullWindows, 0))
            {
                bolDragFullWindows = false;
            }
            base.OnHandleCreated(e);
        }
        #endregion

        #region -- 冻结窗体 --
        [DllImport("user32.dll", EntryPoint = "LockWindowUpdate")]
        private static extern bool NativeLockWindowUpdate(IntPtr hWnd);

        /// <summary>
        /// 只在Windows上冻结窗口重绘，别的系统（Mono）不做
        /// </summary>
        private static bool LockWindowUpdate(IntPtr hWnd)
        {
            // IntPtr.Zero unlocks the locked window. A real handle freezes drawing to it.
            return Environment.OSVersion.Platform == PlatformID.Win32NT && NativeLockWindowUpdate(hWnd);
        }
        #endregion

        #region -- 自定义属性 --
        /// <summary>
        /// 是否固定背景
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool FixedBackground
        {
            get { return bolFixedBackground; }
            set { bolFixedBackground = value; }
        }
        /// <summary>
        /// 背景图片
        /// </summary>
        [Category("Appearance")]
        public Image LogonImage
        {
            get { return myBgImage; }
            set { myBgImage = value; }
        }
        #endregion

        #region -- 重写OnPaintBackground消息处理 --
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The normal background is painted first, so the image is drawn over it.
            base.OnPaintBackground(e);
            if (myBgImage != null)
            {
                try
                {
                    // The image keeps its own pixel size, and its bottom edge sits on the client
                    // area's bottom. For example, a 300x80 image in a panel 500 high is drawn from
                    // y=420. In a panel shorter than the image, y goes negative and the top is cut
                    // off.
                    System.Drawing.RectangleF destRect = new RectangleF(0, ClientSize.Height - myBgImage.Height, myBgImage.Width, myBgImage.Height);
                    System.Drawing.RectangleF srcRect = new RectangleF(0, 0, myBgImage.Width, myBgImage.Height);
                    GraphicsUnit units = GraphicsUnit.Pixel;

                    e.Graphics.DrawImage(myBgImage, destRect, srcRect, units);
                }
                catch (Exception)
                {
                    // A failed draw is not rethrown. Win32Helper.ClearMemorySafe is called
                    // instead, and the image is missing for that paint only.
                    Win32Helper.ClearMemorySafe();
                }
            }
        }
        #endregion

        #region -- 重写相应WIN32消息 --
        /// <summary>
        /// 重写OnMouseWheel相应
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (bolFixedBackground)
            {
                // Drawing stays frozen during the base scroll. It is then released, and one full
                // invalidate repaints the background at its fixed place.
                LockWindowUpdate(Handle);
                base.OnMouseWheel(e);
                LockWindowUpdate(System.IntPtr.Zero);
                Invalidate();
            }
            else
            {
                base.OnMouseWheel(e);
            }
        }
        /// <summary>
        ///重写OnScroll 消息响应
        /// </summary>
        /// <param name="se"></param>
        protected override void OnScroll(ScrollEventArgs se)
        {
            if (bolFixedBackground)
            {
                // While the thumb is dragged, updates are unlocked for a synchronous Refresh and
                // then locked again. Other scroll types only unlock and queue a repaint.
                if (se.Type == ScrollEventType.ThumbTrack)
                {
                    LockWindowUpdate(System.IntPtr.Zero);
                    Refresh();
                    LockWindowUpdate(Handle);
                }
                else
                {
                    LockWindowUpdate(System.IntPtr.Zero);
                    Invalidate();
                }
            }
            // The base handler always runs, after the redraw steps when FixedBackground is true.
            base.OnScroll(se);
        }

        /// <summary>
        /// 重写WndProc消息处理
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Only messages for this panel's own handle are altered.
            if (bolFixedBackground && m.HWnd == Handle)
            {
                if (m.Msg == 0x114 || m.Msg == 0x115)
                {
                    int wParam = m.WParam.ToInt32();
                    // For 0x114 or 0x115 with the low four bits of wParam equal to 5, the message
                    // is handled once. When full-window dragging is off, it is handled again with
                    // wParam one lower: low bits 5 become 4, and the higher bits stay the same.
                    if ((wParam & 15) == 5)
                    {
                    base.WndProc(ref m);
                        if (!bolDragFullWindows)
                        {
                            wParam--;
                            m.WParam = new System.IntPtr(wParam);
                        base.WndProc(ref m);
                        }
                    }
                    else
                    {
                        base.WndProc(ref m);
                    }
                }
                else
                {
                    base.WndProc(ref m);
                }
            }
            else
            {
                base.WndProc(ref m);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates only the container that Dispose releases when disposing is true.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }

    }
}
