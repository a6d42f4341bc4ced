/*
 * Polls the machine's network interfaces on a thread-pool timer and raises events when an
 * interface's operational status differs from the last poll. StartMonitoring takes a baseline
 * snapshot, so only later changes are reported. Each event also needs its Monitor flag set to
 * true, and all three flags start false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;

namespace DorlaTo.Platform.Core.App.NetMon
{
    /// <summary>
    /// 轮询网卡状态，网卡连上、断开或改变时发出事件
    /// </summary>
    public class NetworkStatusMonitor
    {
        /// <summary>
        /// Poll period in milliseconds, also used as the delay before the first poll.
        /// </summary>
        private readonly int _interval;
        private Timer _timer;
        private Dictionary<string, OperationalStatus> _states = new Dictionary<string, OperationalStatus>();

        public NetworkStatusMonitor(int interval)
        {
            _interval = interval;
        }

        public bool MonitorAnyChanges { get; set; }
        public bool MonitorDisconnections { get; set; }
        public bool MonitorNewConnections { get; set; }

        public event EventHandler<StatusMonitorEventArgs> NetworkInterfaceConnected;
        public event EventHandler<StatusMonitorEventArgs> NetworkInterfaceDisconnected;
        public event EventHandler<StatusMonitorEventArgs> NetworkInterfaceChanged;

        public void StartMonitoring()
        {
            _states = NetworkInterface.GetAllNetworkInterfaces().ToDictionary(ni => ni.Id, ni => ni.OperationalStatus);
            // Poll runs on a timer thread, so handlers that touch UI controls must switch to the
            // UI thread.
            _timer = new Timer(o => Poll(), null, _interval, _interval);
        }

        public void StopMonitoring()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        private void Poll()
        {
            foreach (var ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                OperationalStatus old;
                bool known = _states.TryGetValue(ni.Id, out old);
                _states[ni.Id] = ni.OperationalStatus;
                // An interface not seen before counts as a change, so one that appears after start
                // is reported.
                if (known && old == ni.OperationalStatus)
                {
                    continue;
                }
                var args = new StatusMonitorEventArgs(ni);
                // Up counts as connected; any other status, such as Down or Dormant, counts as
                // disconnected.
                if (ni.OperationalStatus == OperationalStatus.Up)
                {
                    if (MonitorNewConnections && NetworkInterfaceConnected != null)
                        NetworkInterfaceConnected(this, args);
                }
                else if (MonitorDisconnections && NetworkInterfaceDisconnected != null)
                {
                    NetworkInterfaceDisconnected(this, args);
                }
                // Changed is raised in addition to Connected or Disconnected for the same change.
                if (MonitorAnyChanges && NetworkInterfaceChanged != null)
                    NetworkInterfaceChanged(this, args);
            }
        }

        public class StatusMonitorEventArgs : EventArgs
        {
            public StatusMonitorEventArgs(NetworkInterface ni)
            {
                Interface = ni;
            }

            public NetworkInterface Interface { get; private set; }
        }
    }
}
