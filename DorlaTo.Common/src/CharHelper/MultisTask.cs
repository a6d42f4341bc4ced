/*
 * Runs actions off the caller's thread: TaskHandler uses the thread pool only when the machine has
 * at least the requested core count, otherwise runs inline; TaskLowestHandler starts a dedicated
 * thread at a chosen priority.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

namespace DorlaTo.Common.CharHelper
{
    public static class MultisTask
    {
        public static void TaskHandler(int processorCount, Action task)
        {
            if (CanUseTask(processorCount))
            {
                // Returns at once without waiting; with 2 cores against a request of 4 the action
                // runs inline before returning.
                Task.Factory.StartNew(task);
            }
            else
            {
                task();
            }
        }
        /// <summary>
        /// 是否可以使用并行
        /// </summary>
        /// <param name="processorCount">核数</param>
        /// <returns></returns>
        public static bool CanUseTask(int processorCount)
        {
            return Environment.ProcessorCount >= processorCount;
        }


        /// <summary>
        /// 线程的优先级 默认 最低
        /// </summary>
        /// <param name="action"></param>
        public static void TaskLowestHandler(Action action, ThreadPriority priority = ThreadPriority.Lowest)
        {
            Thread t = new Thread(new ThreadStart(action))
            {
                Priority = priority
            };
            t.Start();
        }
    }
}
