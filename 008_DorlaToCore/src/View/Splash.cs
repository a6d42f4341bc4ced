using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace DorlaTo.Core.View
{
    /// <summary>
    /// 欢迎屏: 在自己的线程上显示一个小窗体; End 隐藏, Start 再显示.
    /// The thread and its window are made once and then live as long as the program: under Mono,
    /// a second UI thread that builds or ends while the main thread draws text can crash
    /// libgdiplus, so the window is only shown and hidden after that.
    /// </summary>
    public static class Splash
    {
        private static readonly object _sync = new object();
        private static Thread _thread;
        private static Form _form;
        private static bool _visible;

        /// <summary>
        /// The first call returns once the splash is on screen and painted (at most 5 s), so a caller on the
        /// UI thread does not build its own windows while the splash thread builds this one.
        /// </summary>
        public static void Start()
        {
            ManualResetEvent ready = null;
            Form form;
            lock (_sync)
            {
                _visible = true;
                form = _form;
                if (_thread == null)
                {
                    ready = new ManualResetEvent(false);
                    _thread = new Thread(() => Run(ready));
                    _thread.Name = "Splash";
                    _thread.IsBackground = true;
                    _thread.SetApartmentState(ApartmentState.STA);
                    _thread.Start();
                }
            }
            if (ready != null)
            {
                ready.WaitOne(5000);
            }
            else if (form != null)
            {
                form.BeginInvoke(new MethodInvoker(ApplyVisible));
            }
        }

        public static void End()
        {
            Form form;
            lock (_sync)
            {
                _visible = false;
                form = _form;
            }
            // Before the window exists Run reads _visible itself.
            if (form != null)
            {
                form.BeginInvoke(new MethodInvoker(ApplyVisible));
            }
        }

        /// <summary>
        /// Runs on the splash thread; the latest Start or End wins.
        /// </summary>
        private static void ApplyVisible()
        {
            bool visible;
            lock (_sync)
            {
                visible = _visible;
            }
            _form.Visible = visible;
        }

        private static void Run(ManualResetEvent ready)
        {
            try
            {
                Form form = CreateForm();
                var handle = form.Handle;
                bool visible;
                lock (_sync)
                {
                    _form = form;
                    visible = _visible;
                }
                if (visible)
                {
                    form.Show();
                }
                // The first idle comes after the window is shown and painted.
                EventHandler idle = null;
                idle = (s, e) =>
                {
                    Application.Idle -= idle;
                    ready.Set();
                };
                Application.Idle += idle;
                Application.Run();
            }
            finally
            {
                ready.Set();
            }
        }

        /// <summary>
        /// A plain coloured box: text, animation or images drawn on this thread while the main
        /// thread draws can crash libgdiplus under Mono.
        /// </summary>
        private static Form CreateForm()
        {
            var form = new Form();
            form.FormBorderStyle = FormBorderStyle.None;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ShowInTaskbar = false;
            form.TopMost = true;
            form.ClientSize = new Size(360, 160);
            form.BackColor = Color.FromArgb(0, 139, 255);
            return form;
        }
    }
}
