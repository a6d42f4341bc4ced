/*
 * Service surface of the reading module, exposing the record and net resource services and the
 * data of each open reader.
 */
using System.Collections.Generic;
using DorlaTo.ICore.IReader;

namespace DorlaTo.ICore.UI
{
    /// <summary>
    /// 阅读模块的界面服务：阅读记录、网络资源窗口，以及打开着的阅读器的数据
    /// </summary>
    public interface IReaderUI
    {
        IRecBook IRecBookSvr { get; }

        INetResource INetResSvr { get; }

        /// <summary>
        /// 当前打开的各个阅读器
        /// </summary>
        List<IReaderData> GetReaderData();

        void Dispose();
    }
}
