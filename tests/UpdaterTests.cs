using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CheckUpdate.Service;
using Ionic.Zip;
using Teacher.DorlaTo.Updater.Controls;
using Teacher.DorlaTo.Updater.Service;
using Xunit;

namespace Teacher.DorlaTo.Tests
{
    /// <summary>
    /// The updater's own check, download and unpack, against the server stand-in. ConfigService
    /// reads its files relative to the working folder, so the tests run from the program's bin\.
    /// </summary>
    public class UpdaterTests : IClassFixture<PlatformServerFixture>
    {
        private readonly PlatformServerFixture _server;

        public UpdaterTests(PlatformServerFixture server)
        {
            _server = server;
            if (!File.Exists(Path.Combine(server.Folder, "pack.zip")))
            {
                server.Start("{\"updates\":[{\"productType\":\"teacher\",\"projectType\":\"common\",\"version\":\"3.1.0\",\"description\":\"d\",\"file\":\"pack.zip\"}]}");
                using (var zip = new ZipFile())
                {
                    zip.AddEntry("update.exe", "installer");
                    zip.AddEntry("readme.txt", "3.1.0");
                    zip.Save(Path.Combine(server.Folder, "pack.zip"));
                }
            }
            var root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Teacher.DorlaTo.Start.csproj")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            Directory.SetCurrentDirectory(Path.Combine(root, "out", "bin"));
            ConfigService.Instance.Url = server.Url;
            ConfigService.Instance.ProductType = "teacher";
            ConfigService.Instance.ProjectType = "common";
            // messages other tests' windows left queued are handled here, not by the first dialog's loop, which they end
            Application.DoEvents();
        }

        /// <summary>
        /// Answers every dialog the updater shows with OK, once, until the call ends (not the windows
        /// other tests left open; the UI thread may change the list meanwhile).
        /// </summary>
        private static bool RunAnsweringDialogs(Func<bool> call)
        {
            bool done = false;
            var seen = Application.OpenForms.Cast<Form>().ToList();
            var answerer = new Thread(() =>
            {
                while (!Volatile.Read(ref done))
                {
                    try
                    {
                        foreach (var form in Application.OpenForms.Cast<Form>().Except(seen).ToList())
                        {
                            if (form is DownloadDlg || !form.Visible) continue;
                            seen.Add(form);
                            form.BeginInvoke(new MethodInvoker(() => { form.DialogResult = DialogResult.OK; form.Close(); }));
                        }
                    }
                    catch (InvalidOperationException)
                    {
                    }
                    Thread.Sleep(200);
                }
            }) { IsBackground = true };
            answerer.Start();
            try
            {
                return call();
            }
            finally
            {
                Volatile.Write(ref done, true);
            }
        }

        [Fact]
        public void NewerVersionIsDownloadedAndUnpacked()
        {
            ConfigService.Instance.Version = "3.0.0";
            // a running program (a process whose command line names Student.DorlaTo.Start.exe, as under Mono) is closed first
            var program = System.Diagnostics.Process.Start("/bin/bash", "-c \"exec -a Student.DorlaTo.Start.exe sleep 60\"");
            Assert.True(RunAnsweringDialogs(() => UpdateService.Instance.GetUpdateInfo()));
            Assert.True(program.WaitForExit(5000));
            var installer = global::Teacher.DorlaTo.Updater.GlobalVariant.Instance.UpdateAppPath;
            Assert.Equal("update.exe", Path.GetFileName(installer));
            Assert.Equal("3.1.0", File.ReadAllText(Path.Combine(Path.GetDirectoryName(installer), "readme.txt")));
        }

        [Fact]
        public void SameVersionGivesNoUpdate()
        {
            ConfigService.Instance.Version = "3.1.0";
            Assert.False(UpdateService.Instance.GetUpdateInfo());
        }

        [Fact]
        public void UnreachableServerGivesNoUpdate()
        {
            ConfigService.Instance.Version = "3.0.0";
            ConfigService.Instance.Url = "http://127.0.0.1:1/";
            Assert.False(RunAnsweringDialogs(() => UpdateService.Instance.GetUpdateInfo()));
        }
    }
}
