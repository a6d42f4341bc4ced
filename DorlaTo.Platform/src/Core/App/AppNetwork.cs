/*
 * Tracks whether the machine can reach the platform server and passes that state on to the
 * application. Inialize reads the host and a check interval, then starts a repeating timer that
 * pings the server only when nothing was sent during the last interval. StartMonitor attaches a
 * network interface monitor; its connect and disconnect events update CurrentNetworkState for the
 * adapter chosen by SetCurrentAdapter, raise NetworkConnecting and probe the server again. Outside
 * code can push an online or offline result through SetNetworkState, which also reaches MainView.
 * Inialize must run before StopMonitor, because StopMonitor uses the timer without a null check.
 */
using log4net;
using System;
using System.Linq;
using System.Timers;
using DorlaTo.Platform.Core.App.NetMon;
using DorlaTo.Platform.Error;
using DorlaTo.Common.CharHelper;
using RestSharp;
using System.Net;
using DorlaTo.Platform.ICore;
using System.Windows.Forms;
using DorlaTo.Platform.Util;

namespace DorlaTo.Platform.Core.App
{
    public class AppNetwork
    {
        private ILog _logger = LogManager.GetLogger("moduleCore");
        /// <summary>
        /// Static, so every instance shares this one lock; it guards the state change in
        /// SetNetworkState and the adapter name written by SetCurrentAdapter.
        /// </summary>
        private static object LockObject = new object();
        private NetworkStatusMonitor _monitor; //网络监控
        private Uri _host;
        private int _timeout;
        private int _interval;
        /// <summary>
        /// Time of the last outgoing traffic, set at initialization and by SetlastSendTime; the
        /// timer compares against it so that no ping is sent while the link is in use.
        /// </summary>
        private DateTime _lastSendTime { get; set; }
        private NetworkStatFlag _currentNetworkState;
        /// <summary>
        /// Name of the adapter that carries traffic. It stays null until SetCurrentAdapter finds a
        /// match, and while it is null no monitor event is treated as coming from our adapter.
        /// </summary>
        private string _curAdapterName { get; set; }
        private System.Timers.Timer _timer;
        public IMainViewService MainView;
        /// <summary>
        /// 当前网卡连接状态
        /// </summary>
        public NetworkStatFlag CurrentNetworkState
        {
            get
            {
                return _currentNetworkState;
            }
            private set
            {
                // The log line is written only on a real change, but the value is stored on every
                // assignment.
                if (_currentNetworkState != value)
                {
                    _logger.DebugFormat("适配器{0}网络状态改变为:{1}", _curAdapterName, Enum.GetName(typeof(NetworkStatFlag), value));
                }
                _currentNetworkState = value;
            }
        }

        /// <summary>
        /// 网络--连接
        /// </summary>
        public event EventHandler<NetworkStatEventArgs> NetworkConnecting;
        /// <summary>
        /// 重新登录事件
        /// </summary>
        public event MethodInvoker ReLogining;

        public AppNetwork() 
        {
            
        }

        #region initialize
        internal void Inialize()
        {
            ExcepionHandler.TryCatchBussinessLayer(() =>
            {
                _host = MyApp.HostUri;
                _timeout = ConfigAppSettingsHelper.GetIntValue("timeout", 5000);
                // Read as milliseconds: it becomes both the timer period and the idle threshold
                // checked in _timer_Elapsed.
                _interval = ConfigAppSettingsHelper.GetIntValue("interval", 300000);
            }, ErrorCode.PlatformNetWorkMonitorConfigUrlError);
            // Fires every _interval milliseconds and keeps firing because AutoReset is true.
            _timer = new System.Timers.Timer(_interval);
            _timer.Enabled = true;
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
            _timer.AutoReset = true;
            _lastSendTime = DateTime.Now;
        }

        internal void Dispose() 
        {
            this.StopMonitor();
        }

        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // The comparison is strict. With an interval of 300000, a last send 360000 ms ago
            // triggers a ping, while a SetlastSendTime call 120000 ms ago skips this tick.
            if ((DateTime.Now - _lastSendTime).TotalMilliseconds > _interval)
            {
                PingServer();
            }
        }
        #endregion
        #region monitor

        /// <summary>
        /// 启动异步监听网卡
        /// </summary>
        public void StartMonitor()
        {
            _logger.Info("开启网络监控");
            // Stops any earlier monitor so that a repeated StartMonitor call leaves a single
            // active one.
            if (_monitor != null)
            {
                _monitor.StopMonitoring();
            }

            _monitor = new NetworkStatusMonitor(300);
            _monitor.MonitorAnyChanges = false;
            _monitor.MonitorDisconnections = true;
            _monitor.MonitorNewConnections = true;
            // Handlers are attached before StartMonitoring so that events from the first poll are
            // not lost.
            _monitor.NetworkInterfaceConnected += new EventHandler<NetworkStatusMonitor.StatusMonitorEventArgs>(monitor_NetworkInterfaceConnected);
            _monitor.NetworkInterfaceDisconnected += new EventHandler<NetworkStatusMonitor.StatusMonitorEventArgs>(monitor_NetworkInterfaceDisconnected);
            _monitor.NetworkInterfaceChanged += new EventHandler<NetworkStatusMonitor.StatusMonitorEventArgs>(_monitor_NetworkInterfaceChanged);
            _timer?.Start();
            _monitor.StartMonitoring();
            //注册启动后没探测到网络则探测一次网络
            if (CurrentNetworkState == NetworkStatFlag.Close)
            {
                // If no connection has been seen after starting, the server is probed once through
                // MultisTask.TaskHandler, without waiting for a change event.
                MultisTask.TaskHandler(2, () =>
                {
                    PingServer();
                });
            }
        }

        /// <summary>
        /// 关闭监听网卡
        /// </summary>
        public void StopMonitor()
        {
            _logger.Info("关闭网络监控");
            if (_monitor != null)
            {
                _monitor.NetworkInterfaceConnected -= monitor_NetworkInterfaceConnected;
                _monitor.NetworkInterfaceDisconnected -= monitor_NetworkInterfaceDisconnected;
                _monitor.NetworkInterfaceChanged += new EventHandler<NetworkStatusMonitor.StatusMonitorEventArgs>(_monitor_NetworkInterfaceChanged);
                _monitor.StopMonitoring();
            }
            // Depends on Inialize having created _timer; without that call this line throws.
            _timer.Stop();
            _timer.Enabled = false;
        }
        #endregion

        #region network tool
        /// <summary>
        /// 提供给外部程序设置最后发送时间
        /// </summary>
        public void SetlastSendTime()
        {
            // Lets callers report real traffic so that the idle ping in _timer_Elapsed is pushed
            // back by a full interval.
            _lastSendTime = DateTime.Now;
        }

        //设置网络状态
        public void SetNetworkState(int online)
        {
            lock (LockObject)
            {
                // Only the value 1 means online; 0, 2 or -1 all set Offline.
                if (online == 1)
                {
                    CurrentNetworkState = NetworkStatFlag.Online;

                }
                else
                {
                    CurrentNetworkState = NetworkStatFlag.Offline;

                }
                // The raw int, not the mapped enum, is what the main view receives.
                ChangeNetworkState(online);
            }
        }
        #endregion
        #region ping server
        /// <summary>
        /// 检查网络连接--链接ucbook服务器
        /// </summary>
        /// <returns>界面提示，是否可以重新连接平台</returns>
        public bool PingServer()
        {
            try
            {
                // Inialize sets _host, so before it runs, or if reading the host failed, the check
                // reports unreachable.
                if (_host == null)
                {
                    return false;
                }
                WebClient client = new WebClient(_host.ToString());
                WebRequest request = WebRequest.Create("", "student/registered/agreement.html", Method.POST);
                var response = client.Execute(request);
                // Only an Error status counts as a failure; any other ResponseStatus value returns
                // true.
                if (response.ResponseStatus == ResponseStatus.Error)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception)
            {
                // The exception is logged and dropped, and the method falls through to return
                // false.
                _logger.Error("无法联上服务器，获取IP失败");
            }
            return false;
        }
        #endregion

        #region ping server on timeout
        /// <summary>
        /// 超时?ping服务器 
        /// </summary>
        public void PingServerOnTimeout()
        {
            _logger.DebugFormat("超时处理:重新登录");
            // Raised only when a handler is attached; otherwise the timeout is just logged.
            if (ReLogining != null)
            {
                ReLogining();
            }
        }
        #endregion
        #region 私有方法
        /// <summary>
        /// 检查网络:如果平台拥有ID则探测登录服务器
        /// </summary>
        private void Ping()
        {
            // With no CasUri set, a re-login is requested instead of a server probe; in the other
            // case the result of PingServer is discarded.
            if (WebClient.CasUri == null)
            {
                if (ReLogining != null)
                {
                    this.ReLogining();
                }
                return;
            }
            PingServer();
        }

        //获取当前发送通讯的IP
        private System.Net.IPAddress GetLocalAddress()
        {
            try
            {
                var addressList = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName()).AddressList;
                // Takes the first IPv4 address of the host entry. It returns null when there is
                // none or when the DNS lookup throws.
                return addressList.FirstOrDefault(ip => ip.AddressFamily.ToString() == "InterNetwork");
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// 找出发送通讯的适配器
        /// </summary>
        internal void SetCurrentAdapter()
        {
            System.Net.IPAddress current = GetLocalAddress();
            if (current == null)
            {
                return;
            }
            System.Net.NetworkInformation.NetworkInterface[] adapters = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();
            foreach (System.Net.NetworkInformation.NetworkInterface adapter in adapters)
            {
                System.Net.NetworkInformation.IPInterfaceProperties iPInterfaceProperties = adapter.GetIPProperties();
                if (iPInterfaceProperties.UnicastAddresses.Count > 0)
                {
                    foreach (System.Net.NetworkInformation.UnicastIPAddressInformation ipAddr in iPInterfaceProperties.UnicastAddresses)
                    {
                        System.Net.IPAddress ip = ipAddr.Address;
                        // Addresses are compared as strings. The break leaves only the inner loop,
                        // so a later adapter holding the same address would overwrite the name.
                        if (current.ToString() == ip.ToString())
                        {
                            lock (AppNetwork.LockObject)
                            {
                                _curAdapterName = adapter.Name;
                            }
                            _logger.DebugFormat("本地通信IP:[{0}]-适配器:{1} <状态:{2}>", current.ToString(), _curAdapterName, Enum.GetName(typeof(NetworkStatFlag), CurrentNetworkState));
                            break;
                        }
                    }
                }
            }

        }
        #endregion

        #region monitor event

        /// <summary>
        /// 网络卡断开
        /// </summary>
        void monitor_NetworkInterfaceDisconnected(object sender, NetworkStatusMonitor.StatusMonitorEventArgs e)
        {

            // The state becomes Close only when the event concerns our adapter, but Ping runs for
            // any adapter.
            if (IsNetworkInterface(e.Interface))
            {
                _logger.InfoFormat("<网卡：名称-{0},mac-{1} ->进入脱机状态", e.Interface.Name, e.Interface.GetPhysicalAddress().ToString());
                CurrentNetworkState = NetworkStatFlag.Close;
                if (NetworkConnecting != null)
                {
                    NetworkConnecting(sender, new NetworkStatEventArgs(CurrentNetworkState));
                }
            }
            Ping();
        }

        /// <summary>
        /// 网络卡连接
        /// </summary>
        void monitor_NetworkInterfaceConnected(object sender, NetworkStatusMonitor.StatusMonitorEventArgs e)
        {
            // Blocks the thread that raised the event for 20 seconds before the adapter check and
            // the probe run.
            System.Threading.Thread.Sleep(20000);
            if (IsNetworkInterface(e.Interface))
            {
                _logger.InfoFormat("<网卡：名称-{0},mac-{1} ->进入联机状态", e.Interface.Name, e.Interface.GetPhysicalAddress().ToString());
                // Open marks the adapter as connected; reachability of the server is still decided
                // separately by Ping.
                CurrentNetworkState = NetworkStatFlag.Open;
                if (NetworkConnecting != null)
                {
                    NetworkConnecting(sender, new NetworkStatEventArgs(CurrentNetworkState));
                }
            }
            Ping();
        }

        void _monitor_NetworkInterfaceChanged(object sender, NetworkStatusMonitor.StatusMonitorEventArgs e)
        {
        }

        private void ChangeNetworkState(int isCon)
        {
            if (MainView != null)
            {
                // MainView is an optional public field, so the view update is skipped while it is
                // unset.
                MainView.SetNetWorkState(isCon);
            }
        }

        /// <summary>
        /// 判断此卡是否发送通讯的适配器
        /// </summary>
        private bool IsNetworkInterface(System.Net.NetworkInformation.NetworkInterface ni)
        {
            // Matches by adapter name only, so the result is false for every adapter until
            // SetCurrentAdapter has run successfully.
            return ni.Name == _curAdapterName;
        }
        #endregion
    }
}
