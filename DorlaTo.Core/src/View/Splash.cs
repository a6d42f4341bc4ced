using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using log4net;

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
        private static readonly ILog _logger = LogManager.GetLogger("moduleCore");
        private static readonly object _sync = new object();
        private static Thread _thread;
        private static Form _form;
        private static bool _visible;
        private static ManualResetEvent _ready;

        /// <summary>
        /// Returns once the splash window exists and has been painted (at most 5 s), so a caller
        /// on the UI thread does not build its own windows while the splash thread builds this one.
        /// </summary>
        public static void Start()
        {
            Form form;
            lock (_sync)
            {
                _visible = true;
                form = _form;
                if (_thread == null)
                {
                    _ready = new ManualResetEvent(false);
                    _thread = new Thread(Run);
                    _thread.Name = "Splash";
                    _thread.IsBackground = true;
                    _thread.SetApartmentState(ApartmentState.STA);
                    _thread.Start();
                }
            }
            if (form != null)
            {
                form.BeginInvoke(new MethodInvoker(ApplyVisible));
            }
            _ready.WaitOne(5000);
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

        private static void Run()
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
                    // Ready once the first paint is over (the posted call runs after it).
                    PaintEventHandler painted = null;
                    painted = (s, e) =>
                    {
                        form.Paint -= painted;
                        form.BeginInvoke(new MethodInvoker(() => _ready.Set()));
                    };
                    form.Paint += painted;
                    form.Show();
                }
                else
                {
                    _ready.Set();
                }
                Application.Run();
            }
            catch (Exception ex)
            {
                // A splash that cannot be shown must not end the program.
                _logger.Warn("欢迎屏显示失败", ex);
            }
            finally
            {
                _ready.Set();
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
