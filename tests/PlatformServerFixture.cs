using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Teacher.DorlaTo.Tests
{
    /// <summary>
    /// Runs the platform server stand-in in this process on a free port of 127.0.0.1, over a data
    /// file in a fresh folder, and gives the folder for files it serves.
    /// </summary>
    public sealed class PlatformServerFixture
    {
        public PlatformServerFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "platform-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }

        public string Folder { get; }
        public int Port { get; }
        public string Url => "http://127.0.0.1:" + Port + "/";
        public string DataFile => Path.Combine(Folder, "data.json");

        public void Start(string data)
        {
            File.WriteAllText(DataFile, data);
            new Thread(() => PlatformServer.Program.Main(new[] { Port.ToString(), DataFile })) { IsBackground = true }.Start();
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    using (var client = new TcpClient("127.0.0.1", Port)) return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}
