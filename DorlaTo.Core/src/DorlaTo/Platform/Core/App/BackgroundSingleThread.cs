/*
 * Runs queued delegates one at a time, in push order, on a single dedicated thread. Push adds a
 * BackThreadStart to a locked queue. The thread is started by the static constructor on first use
 * of the class; it polls that queue every 10 ms, invokes each delegate with no arguments and
 * reports the outcome through its optional callback. Setting IsExit to true ends the loop after
 * the current item, leaving any still-queued items unrun.
 */
namespace DorlaTo.Platform.Core.App
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using static DorlaTo.Common.Log;

    /// <summary>
    /// 后台线程: 如果你的delegate方法中会阻止线程交换方法，尽量使用这个类
    /// </summary>
    public static class BackgroundSingleThread
    {
        #region 字段

        /// <summary>
        /// 后台线程
        /// </summary>
        private static Thread _threadForCef = null;

        /// <summary>
        /// 执行集合
        /// </summary>
        private static Queue<BackThreadStart> _delegateQueue = new Queue<BackThreadStart>();

        /// <summary>
        /// 后台线程启动类
        /// </summary>
        public class BackThreadStart
        {
            /// <summary>
            /// Invoked with DynamicInvoke and no arguments, so a delegate that needs parameters
            /// throws, and that exception goes to the callback.
            /// </summary>
            private Delegate _delegateMethod;
            /// <summary>
            /// Receives null after success or the caught exception after failure; when it is null,
            /// failures are dropped without a report.
            /// </summary>
            private Action<Exception> _callback;

            public Delegate DelegateMethod { get { return _delegateMethod; } set { _delegateMethod = value; } }
            public Action<Exception> Callback { get { return _callback; } set { _callback = value; } }

            /// <summary>
            /// 后台线程启动类
            /// </summary>
            /// <param name="delegateMethod"></param>
            /// <param name="callback"></param>
            public BackThreadStart(Delegate delegateMethod, Action<Exception> callback)
            {
                this.Callback = callback;
                this.DelegateMethod = delegateMethod;
            }
        }

        /// <summary>
        /// 是否结束
        /// </summary>
        public static bool IsExit { get; set; }
        #endregion

        #region 方法

        /// <summary>
        /// 后台线程: 请添加方法到队列中
        /// </summary>
        static BackgroundSingleThread()
        {
            _threadForCef = new Thread(() =>
            {
                #region while
                while (!IsExit)
                {
                    BackThreadStart backThread = null;
                    bool hasItem = false;
                    // The lock covers only the dequeue, so Push callers are not blocked while a
                    // delegate runs.
                    lock (_delegateQueue)
                    {
                        if (_delegateQueue.Count > 0)
                        {
                            backThread = _delegateQueue.Dequeue();
                            hasItem = true;
                        }
                    }

                    if (!hasItem)
                    {
                        // With an empty queue, the thread sleeps instead of spinning, so a newly
                        // pushed item can wait up to about 10 ms before it starts.
                        Thread.Sleep(10);
                        continue;
                    }

                    try
                    {
                        // Exceptions thrown by the target arrive wrapped in
                        // TargetInvocationException because the call goes through DynamicInvoke.
                        backThread.DelegateMethod.DynamicInvoke();
                        if (backThread.Callback != null)
                        {
                            backThread.Callback(null);
                        }
                        // Logged only on success, after the callback has returned.
                        Logger.Debug(string.Format("BackgroundSingleThread已经执行完方法:{0}", backThread.DelegateMethod.Method.Name));
                    }
                    catch (Exception ex)
                    {
                        if (backThread.Callback != null)
                        {
                            backThread.Callback(ex);
                        }
                    }
                }
                #endregion
            });

            _threadForCef.Start();
        }

        /// <summary>
        /// 增加到队里
        /// </summary>
        /// <param name="del"></param>
        public static void Push(BackThreadStart del)
        {
            // Uses the same lock object as the worker's dequeue, so pushes from any thread are
            // kept in first-in, first-out order.
            lock (_delegateQueue)
            {
                _delegateQueue.Enqueue(del);
            }
        }

        #endregion
    }
}
