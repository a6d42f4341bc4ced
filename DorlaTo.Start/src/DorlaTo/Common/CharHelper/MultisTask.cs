/*
 * Runs an action in one of three ways: on the thread pool, inline on the caller, or on a dedicated
 * thread whose priority is set before it starts.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace DorlaTo.Common.CharHelper
{
    public static class MultisTask
    {
        public static void TaskHandler(int processorCount,Action task)
        {
            // Example: processorCount 4 on a two-processor machine runs the action inline,
            // blocking the caller until it returns.
            if (CanUseTask(processorCount))
                Task.Factory.StartNew(task);
            else
                task();
        }

        public static bool CanUseTask(int processorCount)
        {
            return Environment.ProcessorCount >= processorCount;
        }


        public static void TaskLowestHandler(Action action,ThreadPriority priority = ThreadPriority.Lowest)
        {
            // The new thread is a foreground thread, so the process stays alive until the action
            // finishes.
            var t = new Thread(new ThreadStart(action.Invoke));
            t.Priority = priority;
            t.Start();
        }
    }
}
