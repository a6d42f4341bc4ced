/*
 * Connection states with alias names sharing the Online and Offline values: Close is 0, Open 1,
 * Online 2 and Offline 3.
 */
using System;

namespace DorlaTo.Platform.Core.App
{
    /// <summary>
    /// 网卡与平台连接状态。AppNetwork只设Close、Open、Online、Offline；
    /// 其余名称是各模块使用的同义名。
    /// </summary>
    public enum NetworkStatFlag
    {
        Close,
        Open,
        Online,
        Offline,
        /// <summary>平台可连接</summary>
        Connected = Online,
        /// <summary>
        /// These aliases equal Online, so they cannot be separate switch cases, and ToString may
        /// print any of the names.
        /// </summary>
        ConnectedInternet = Online,
        NetWorkConnect = Online,
        Platform = Online,
        /// <summary>平台不可连接</summary>
        NotConnected = Offline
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
