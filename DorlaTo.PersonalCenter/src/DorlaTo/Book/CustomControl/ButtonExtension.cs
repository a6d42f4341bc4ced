/*
 * Extension methods that add usage logging to forms and controls by attaching event handlers. Each
 * handler sends a record through MyApp.Facade.BusLayer().UserAction. Every call adds new handlers,
 * so calling either method twice on the same object records each event twice.
 */
using System;
using System.Windows.Forms;
using DorlaTo.Platform.Core.App;
using DorlaTo.Platform.Core.Service;
using log4net;

namespace DorlaTo.Book.CustomControl
{
    /// <summary>
    /// 窗体、控件的使用记录：把窗体的打开、关闭和控件的点击记入用户行为记录（UserAction）。
    /// </summary>
    public static class ButtonExtension
    {
        private static readonly ILog _logger = LogManager.GetLogger("ButtonExtension");

        /// <summary>
        /// 记录窗体的生命周期：显示时记 "FormOpen"，关闭时记 "FormClose"（带打开的秒数 Duration）。
        /// </summary>
        /// <param name="form">窗体</param>
        /// <param name="name">记录用的名称，如 "FrmLogin"</param>
        public static void FormLifeRecord(this Form form, string name)
        {
            if (form == null)
            {
                return;
            }

            // Set at registration and reset on Shown, so a form closed without ever being shown
            // reports its duration from this moment.
            DateTime opened = DateTime.Now;

            form.Shown += (s, e) =>
            {
                opened = DateTime.Now;
                Record(() => MyApp.Facade.BusLayer().UserAction.AddUserAction(name, opened, "FormOpen"));
            };

            form.FormClosed += (s, e) =>
            {
                DateTime closed = DateTime.Now;
                // Duration is truncated to whole seconds: a form open for 65.9 seconds is recorded
                // as "65".
                string seconds = ((long)(closed - opened).TotalSeconds).ToString();
                Record(() => MyApp.Facade.BusLayer().UserAction.AddUserAction(name, closed, "FormClose", new ValueKeyPair("Duration", seconds)));
            };
        }

        /// <summary>
        /// 记录控件的每次点击时间
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="key">记录用的键，如 "btnLoginEnable"</param>
        public static void RegisterTimeRecord(this Control control, string key)
        {
            if (control == null)
            {
                return;
            }

            control.Click += (s, e) => Record(() => MyApp.Facade.BusLayer().UserAction.AddUserActionTime(key));
        }

        /// <summary>
        /// Runs the action and logs any exception at Debug level only, so failures stay invisible
        /// at higher log levels.
        /// </summary>
        private static void Record(Action action)
        {
            // Usage records must never break the window they describe, e.g. before the
            // application's services exist.
            try
            {
                action();
            }
            catch (Exception ex)
            {
                _logger.Debug("用户行为记录失败", ex);
            }
        }
    }
}
