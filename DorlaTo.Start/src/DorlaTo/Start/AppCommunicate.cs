using System;
using ThreadMessaging;

namespace DorlaTo.Start
{
    /// <summary>
    /// Wraps two shared mailboxes of 1024 bytes each: one for writing splash messages, one for
    /// reading them.
    /// </summary>
    public class AppCommunicate : IDisposable
    {
        public const string APPMEMORY = "Student.DorlaTo";

        /// <summary>
        /// 闪光窗口显示消息
        /// </summary>
        public const string SPLASHMEMORY = "Splash";

        /// <summary>
        /// 显示闪光窗口消息
        /// </summary>
        public const string WM_SHOWSPLASH = "WM_SHOWSPLASH";

        public const string WM_SHOWSNEWPLASH = "WM_SHOWSNEWPLASH";

        /// <summary>
        /// 隐藏闪光窗口消息
        /// </summary>
        public const string WM_HIDESPLASH = "WM_HIDESPLASH";

        /// <summary>
        /// 关闭闪光窗口消息
        /// </summary>
        public const string WM_CLOSESPLASH = "WM_CLOSESPLASH";

        /// <summary>
        /// 加载进度条开始
        /// </summary>
        public const string WM_BEGINSPLASH = "WM_BEGINSPLASH";

        /// <summary>
        /// 加载进度条结束
        /// </summary>
        public const string WM_ENDSPLASH = "WM_ENDSPLASH";

        private ProcessMailBox _sendmail = null;

        private ProcessMailBox _receivemail = null;

        private string _message = null;

        /// <summary>
        /// 进程通信 隔离操作
        /// </summary>
        public AppCommunicate()
        {
            // Writes go to "Student.DorlaToSplash" and reads come from "Student.DorlaTo", so the
            // process at the other end must use the same two names the other way round.
            this._sendmail = new ProcessMailBox($"{APPMEMORY}Splash", 1024);
            this._receivemail = new ProcessMailBox(APPMEMORY, 1024);
        }

        private void RunWriter()
        {
            this._sendmail.Content = this._message;
        }

        private void RunReader()
        {
            this._message = (string)this._receivemail.Content;
        }

        /// <summary>
        /// The message is held in a field only for the length of the write and is cleared
        /// afterwards, so calls from more than one thread at once can interfere with each other.
        /// </summary>
        public void Send(string message)
        {
            this._message = message;
            this.RunWriter();
            this._message = null;
        }

        /// <summary>
        /// The callback gets whatever the mailbox returns, which may be null, and the field is
        /// cleared after the callback returns.
        /// </summary>
        public void Receive(Action<string> act)
        {
            this.RunReader();
            act(this._message);
            this._message = null;
        }

        /// <summary>
        /// Safe to call more than once, because the fields are set to null after the first dispose.
        /// </summary>
        public void Dispose()
        {
            if (this._sendmail != null)
                this._sendmail.Dispose();

            if (this._receivemail != null)
                this._receivemail.Dispose();

            this._sendmail = null;
            this._receivemail = null;
            this._message = null;
        }
    }
}
