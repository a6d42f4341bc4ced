// Stand-in for an organisation's FTP file server (homework attachments, error notes, usage logs): a passive-mode
// FTP server on 127.0.0.1 that stores files under "files" beside the data file. It starts with the
// server, on the port named on its command line (else any free one), and takes any user name and password.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PlatformServer
{
    public partial class Program
    {
        /// <summary>
        /// Reading FtpPort starts the listener once, with a background accept loop that gives each
        /// connection its own thread, and FtpSession prints whatever ends a session. FtpCommands
        /// handles one command per line, resolves its argument through FtpPath (null outside the
        /// root) and keeps, for each session, a folder, a pending passive listener and a restart
        /// offset. Each RETR or STOR needs a prior PASV, uses that one data connection, then clears
        /// the listener and the offset.
        /// </summary>
        private static TcpListener _ftp;
        private static int _ftpPort;

        /// <summary>
        /// The FTP server's port; Main starts it.
        /// </summary>
        private static int FtpPort
        {
            get
            {
                if (_ftp == null)
                {
                    _ftp = new TcpListener(IPAddress.Loopback, _ftpPort);
                    _ftp.Start();
                    new Thread(() =>
                    {
                        while (true)
                        {
                            var client = _ftp.AcceptTcpClient();
                            new Thread(() => FtpSession(client)) { IsBackground = true }.Start();
                        }
                    }) { IsBackground = true }.Start();
                }
                return ((IPEndPoint)_ftp.LocalEndpoint).Port;
            }
        }

        private static string FtpRoot
        {
            get { return Path.Combine(Path.GetDirectoryName(_dataFile), "files"); }
        }

        /// <summary>
        /// A path under the root from the current folder and a command's argument; null when it
        /// leaves the root.
        /// </summary>
        private static string FtpPath(string cwd, string arg)
        {
            var virtualPath = arg.StartsWith("/") ? arg : cwd.TrimEnd('/') + "/" + arg;
            var full = Path.GetFullPath(Path.Combine(FtpRoot, virtualPath.TrimStart('/')));
            return full.StartsWith(Path.GetFullPath(FtpRoot)) ? full : null;
        }

        private static void FtpSession(TcpClient client)
        {
            try
            {
                FtpCommands(client);
            }
            catch (Exception ex)
            {
                Console.WriteLine("ftp: " + ex.Message);
            }
        }

        private static void FtpCommands(TcpClient client)
        {
            Directory.CreateDirectory(FtpRoot);
            using (client)
            using (var stream = client.GetStream())
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                var writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\r\n" };
                writer.WriteLine("220 file server stand-in");
                string cwd = "/", line;
                TcpListener passive = null;
                long restart = 0;
                while ((line = reader.ReadLine()) != null)
                {
                    int space = line.IndexOf(' ');
                    string cmd = (space < 0 ? line : line.Substring(0, space)).ToUpperInvariant(), arg = space < 0 ? "" : line.Substring(space + 1);
                    string path = FtpPath(cwd, arg);
                    switch (cmd)
                    {
                        case "USER": writer.WriteLine("331 password please"); break;
                        case "PASS": writer.WriteLine("230 logged in"); break;
                        case "PWD": writer.WriteLine("257 \"" + cwd + "\""); break;
                        case "CWD":
                            if (path != null && Directory.Exists(path))
                            {
                                cwd = "/" + path.Substring(Path.GetFullPath(FtpRoot).Length).Replace('\\', '/').Trim('/');
                                writer.WriteLine("250 ok");
                            }
                            else writer.WriteLine("550 no such folder");
                            break;
                        case "MKD":
                            if (path == null || Directory.Exists(path)) writer.WriteLine("550 exists");
                            else { Directory.CreateDirectory(path); writer.WriteLine("257 created"); }
                            break;
                        case "SIZE":
                            if (path != null && File.Exists(path)) writer.WriteLine("213 " + new FileInfo(path).Length);
                            else writer.WriteLine("550 no such file");
                            break;
                        case "REST":
                            long.TryParse(arg, out restart);
                            writer.WriteLine("350 restarting at " + restart);
                            break;
                        case "PASV":
                            passive = new TcpListener(IPAddress.Loopback, 0);
                            passive.Start();
                            int port = ((IPEndPoint)passive.LocalEndpoint).Port;
                            writer.WriteLine("227 Entering Passive Mode (127,0,0,1,{0},{1})", port / 256, port % 256);
                            break;
                        case "RETR":
                        case "STOR":
                            if (passive == null || path == null || (cmd == "RETR" && !File.Exists(path)))
                            {
                                writer.WriteLine("550 not available");
                                break;
                            }
                            writer.WriteLine("150 opening data connection");
                            using (var data = passive.AcceptTcpClient())
                            using (var dataStream = data.GetStream())
                            {
                                if (cmd == "RETR")
                                {
                                    using (var file = File.OpenRead(path))
                                    {
                                        file.Seek(Math.Min(restart, file.Length), SeekOrigin.Begin);
                                        file.CopyTo(dataStream);
                                    }
                                }
                                else
                                {
                                    // STOR always writes the file anew from its start and leaves a
                                    // REST offset unused, whereas an FTP server that accepts REST
                                    // resumes a STOR at that offset.
                                    using (var file = File.Create(path)) dataStream.CopyTo(file);
                                }
                            }
                            passive.Stop();
                            passive = null;
                            restart = 0;
                            writer.WriteLine("226 done");
                            break;
                        case "QUIT": writer.WriteLine("221 bye"); return;
                        case "TYPE":
                        case "OPTS":
                        case "NOOP": writer.WriteLine("200 ok"); break;
                        default: writer.WriteLine("502 not implemented"); break;
                    }
                }
            }
        }
    }
}
