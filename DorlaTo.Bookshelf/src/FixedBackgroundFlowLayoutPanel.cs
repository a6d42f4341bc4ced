/*
 * A FlowLayoutPanel whose scroll handling changes only when FixedBackground is true. Then
 * mouse-wheel scrolling runs with window updates locked and ends with a full invalidate, and
 * scroll events unlock updates and repaint. Two message codes, 0x114 and 0x115, may also be
 * handled a second time, depending on the system's full-window-drag setting, which is read once
 * when the handle is created. The Win32 calls go through wrappers that return false without acting
 * off Windows. With FixedBackground false, each of these overrides just calls the base behavior.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DorlaTo.Common.CharHelper;
using DorlaTo.Common.Res;

namespace DorlaTo.Bookshelf
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(FixedBackgroundFlowLayoutPanel))]
    public class FixedBackgroundFlowLayoutPanel : FlowLayoutPanel
    {

        public FixedBackgroundFlowLayoutPanel()
        {

            // Double buffering is on from construction, which limits flicker from the Refresh and
            // Invalidate calls in the scroll handlers.
            DoubleBuffered = true;
        }

        #region -- 成员变量 --
        /// <summary>
        /// Holds the result of the SPI_GETDRAGFULLWINDOWS query. OnHandleCreated fills it, and
        /// WndProc reads it to decide whether to send a scroll message a second time.
        /// </summary>
        bool bolDragFullWindows;
        bool bolFixedBackground;
        bool _splitBookcase;
        bool _showShadow;
        System.Drawing.Image myBgImage;
        System.Drawing.Image myDrawLineImage;
        int PnlHeight = 205;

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
            // The && short-circuits, so off Windows the native call is never reached and vparam
            // keeps the value passed in.
            return Environment.OSVersion.Platform == PlatformID.Win32NT && NativeSystemParametersInfoGetBool(action, param, ref vparam, init);
        }
        #endregion

        #region -- 重写Handle事件 --
        protected override void OnHandleCreated(EventArgs e)
        {
            // The field is reset before the query, so a non-Windows platform leaves it false. The
            // check below forces false again if the call reports failure, in case it wrote a value
            // anyway.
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
            // Passing IntPtr.Zero unlocks the locked window. A non-zero handle freezes drawing to
            // that window.
            return Environment.OSVersion.Platform == PlatformID.Win32NT && NativeLockWindowUpdate(hWnd);
        }
        #endregion

        #region -- CreateHandle --
        protected override void CreateHandle()
        {
            // Creation is tried only when there is no handle yet. Any exception from the base call
            // is swallowed. If still no handle exists afterwards, RecreateHandle is called as a
            // second attempt.
            if (!IsHandleCreated)
            {
                try
                {
                    base.CreateHandle();
                }
                catch
                {
                }
                finally
                {
                    if (!IsHandleCreated)
                    {
                        RecreateHandle();
                    }
                }
            }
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

        [Category("Appearance")]
        [DefaultValue(false)]
        public bool splitBookcase
        {
            get { return _splitBookcase; }
            set { _splitBookcase = value; }
        }

        [Category("Appearance")]
        [DefaultValue(false)]
        public bool showShadow
        {
            get { return _showShadow; }
            set { _showShadow = value; }
        }

        /// <summary>
        /// 背景图片
        /// </summary>
        [Category("Appearance")]
        public System.Drawing.Image LogonImage
        {
            get { return myBgImage; }
            set { myBgImage = value; }
        }
        [Category("Appearance")]
        public System.Drawing.Image DrawLineImage
        {
            get { return myDrawLineImage; }
            set { myDrawLineImage = value; }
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
                // Drawing is frozen while the base class scrolls. It is then released and the
                // whole client area is invalidated, so the panel repaints once at the new
                // position.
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
                // While the thumb is dragged, updates are unlocked, the panel is painted at once
                // with Refresh, and then it is locked again until the next step. Any other scroll
                // type only unlocks and queues a repaint.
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
            // The base handler runs after the redraw steps above, and on its own when
            // FixedBackground is false.
            base.OnScroll(se);
        }

        /// <summary>
        /// 重写WndProc消息处理
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // Only messages addressed to this control's own handle are altered.
            if (bolFixedBackground && m.HWnd == Handle)
            {
                if (m.Msg == 0x114 || m.Msg == 0x115)
                {
                    int wParam = m.WParam.ToInt32();
                    // For message 0x114 or 0x115 with the low four bits of wParam equal to 5, the
                    // message is first handled normally. Then, if full-window dragging is off, it
                    // is sent again with wParam one lower: low bits 5 become 4, and the upper bits
                    // are unchanged because no borrow occurs.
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

    }
}
