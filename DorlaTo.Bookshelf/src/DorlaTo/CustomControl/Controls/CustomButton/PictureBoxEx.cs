/*
 * Tells single clicks from double clicks on a picture box by holding back the single click. Each
 * Click restarts a timer set to the system double-click time. A DoubleClick stops that timer and
 * raises DBClick at once, so SingleClick is raised only by a timer tick, when no second click came
 * in time. The WinForms timer ticks on the UI thread and is released in Dispose.
 */
using System;
using System.Windows.Forms;

namespace DorlaTo.CustomControl.Controls.CustomButton
{
    /// <summary>
    /// 区分单击和双击的图片框：双击只发出DBClick；单击在双击间隔过后没有第二次点击时才发出SingleClick
    /// </summary>
    public class PictureBoxEx : PictureBox
    {
        private readonly Timer _clickTimer = new Timer();

        public event MethodInvoker SingleClick;
        public event MethodInvoker DBClick;

        public PictureBoxEx()
        {
            _clickTimer.Interval = SystemInformation.DoubleClickTime;
            _clickTimer.Tick += (s, e) =>
            {
                // Stopping first makes each tick fire only once, so one click gives at most one
                // SingleClick.
                _clickTimer.Stop();
                if (SingleClick != null)
                {
                    SingleClick();
                }
            };
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            _clickTimer.Stop();
            _clickTimer.Start();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            _clickTimer.Stop();
            if (DBClick != null)
            {
                DBClick();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _clickTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
