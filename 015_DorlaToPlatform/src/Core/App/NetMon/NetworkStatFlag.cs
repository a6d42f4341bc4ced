using System;

namespace DorlaTo.Platform.Core.App.NetMon
{
    /// <summary>
    /// 网卡与平台连接状态
    /// </summary>
    public enum NetworkStatFlag
    {
        Close,
        Open,
        Online,
        Offline
    }

    public class NetworkStatEventArgs : EventArgs
    {
        public NetworkStatEventArgs(NetworkStatFlag flag)
        {
            Flag = flag;
        }

        public NetworkStatFlag Flag { get; private set; }
    }
}
