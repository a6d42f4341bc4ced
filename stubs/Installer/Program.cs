// Stand-in for the installer update.exe that the updater unpacks from the update zip and starts.
// It copies the files unpacked beside it into the install folder (first argument) and starts the
// program (second argument) in the install folder. The third argument, the download folder, is not used.
using System;
using System.Diagnostics;
using System.IO;

namespace Installer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            var source = AppDomain.CurrentDomain.BaseDirectory;
            var target = args[0];
            var self = Path.GetFileName(typeof(Program).Assembly.Location);
            foreach (var file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                var name = file.Substring(source.Length).TrimStart(Path.DirectorySeparatorChar);
                if (name == self || name == "update.zip")
                {
                    continue;
                }
                var dest = Path.Combine(target, name);
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                File.Copy(file, dest, true);
            }
            if (args.Length > 1 && File.Exists(args[1]))
            {
                Process.Start(new ProcessStartInfo(args[1]) { WorkingDirectory = target });
            }
        }
    }
}
