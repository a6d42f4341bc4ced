using System;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using DorlaTo.Common.CharHelper;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Teacher.DorlaTo.Tests
{
    /// <summary>
    /// Runs the platform server stand-in once in this process, on 127.0.0.1 at the port of the
    /// program's "host" setting and the FTP port of its usage-log setting, over a data file in a fresh folder; test classes add the data
    /// they need with Start.
    /// </summary>
    public sealed class PlatformServerFixture
    {
        private static readonly Lazy<string> Started = new Lazy<string>(StartServer);
        private static string _folder;

        public string Folder => Started.Value == null ? null : _folder;
        public string Url => Started.Value;
        public string DataFile => Path.Combine(_folder, "data.json");

        public void Start(string data)
        {
            if (Started.Value != null)
            {
                PlatformServer.Program.Seed(JObject.Parse(data));
            }
        }

        private static string StartServer()
        {
            _folder = Path.Combine(Path.GetTempPath(), "platform-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_folder);
            var host = new Uri(ConfigAppSettingsHelper.GetStringValue("host"));
            var dataFile = Path.Combine(_folder, "data.json");
            var ftpPort = System.Xml.Linq.XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "userdatasvrinf", "userdatasvrinf.xml")).Element("port").Value;
            new Thread(() => PlatformServer.Program.Main(new[] { host.Port.ToString(), dataFile, ftpPort })) { IsBackground = true }.Start();
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    using (new TcpClient(host.Host, host.Port)) break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            return host.ToString();
        }
    }
}
