// Stand-in for the Xilium.CefGlue browser engine (CEF); no package registry here serves it.
// CefRuntime only records that it was loaded/initialised and runs posted tasks on a pool
// thread (CEF would run them on its own IO/UI threads).
using System;
using System.Threading;

namespace Xilium.CefGlue
{
    public enum CefThreadId
    {
        UI,
        IO
    }

    /// <summary>A unit of work posted with CefRuntime.PostTask.</summary>
    public abstract class CefTask
    {
        protected abstract void Execute();

        internal void Run()
        {
            Execute();
        }
    }

    public sealed class CefMainArgs
    {
        public CefMainArgs(string[] args)
        {
            Args = args ?? new string[0];
        }

        public string[] Args { get; private set; }
    }

    public sealed class CefSettings
    {
        public bool MultiThreadedMessageLoop { get; set; }
    }

    public abstract class CefApp
    {
    }

    public static class CefRuntime
    {
        public static bool IsLoaded { get; private set; }

        public static bool IsInitialized { get; private set; }

        public static void Load()
        {
            IsLoaded = true;
        }

        public static void Initialize(CefMainArgs args, CefSettings settings, CefApp application, IntPtr windowsSandboxInfo)
        {
            if (!IsLoaded)
            {
                throw new InvalidOperationException("CefRuntime.Load must be called first.");
            }
            IsInitialized = true;
        }

        public static void Shutdown()
        {
            IsInitialized = false;
        }

        /// <summary>Runs the task asynchronously; always accepted.</summary>
        public static bool PostTask(CefThreadId threadId, CefTask task)
        {
            if (task == null)
            {
                throw new ArgumentNullException("task");
            }
            ThreadPool.QueueUserWorkItem(_ => task.Run());
            return true;
        }
    }
}
