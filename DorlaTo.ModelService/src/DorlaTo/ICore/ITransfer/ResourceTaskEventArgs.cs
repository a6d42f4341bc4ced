/*
 * Event data carrying one resource transfer task, set once in the constructor.
 */
using System;

namespace DorlaTo.ICore.ITransfer
{
    /// <summary>
    /// 资源下载任务的事件参数
    /// </summary>
    public class ResourceTaskEventArgs : EventArgs
    {
        public ResourceTaskEventArgs(ResourceFileTaskInf resourceFileTaskInf)
        {
            ResourceFileTaskInf = resourceFileTaskInf;
        }

        public ResourceFileTaskInf ResourceFileTaskInf { get; private set; }
    }
}
