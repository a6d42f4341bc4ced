/*
 * Builds EPUB 2.0 zip packages from a folder and extracts them, using DotNetZip. BuildToFile lists
 * the folder's files and writes the mimetype entry and META-INF/container.xml, which points at
 * content.opf. It then writes a content.opf whose metadata comes from Metadata and whose manifest
 * lists every file, with a media type taken from Structure.Directories, and adds the files
 * themselves. ExtractFromFile checks every entry path first and only then unpacks. Progress
 * handlers are passed as objects and used only when they have the matching DotNetZip handler type.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Ionic.Zip;

namespace DorlaTo.EpubTool
{
    /// <summary>
    /// 目录文件（toc）的生成方式
    /// </summary>
    public enum TocOptions
    {
        None
    }

    /// <summary>
    /// EPUB包的元数据（写入content.opf的dc元素）
    /// </summary>
    public class EpubMetadata
    {
        public string Creator { get; set; }
        public string Publisher { get; set; }
        public string Language { get; set; }
        public string Title { get; set; }
        public string Date { get; set; }
        public string Subject { get; set; }
        public string Source { get; set; }
        public string Rights { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// 包内的目录：图片、样式表和其他文件所在的文件夹名
    /// </summary>
    public class EpubDirectories
    {
        public string ImageFolder { get; set; }
        public string CssFolder { get; set; }
        public string other { get; set; }
    }

    public class EpubStructure
    {
        private readonly EpubDirectories _directories = new EpubDirectories();

        public EpubDirectories Directories
        {
            get { return _directories; }
        }
    }

    /// <summary>
    /// EPUB包：一个目录打成zip（mimetype、META-INF/container.xml、content.opf加目录下的文件），或解开到目录
    /// </summary>
    public abstract class EpubBase
    {
        private readonly EpubMetadata _metadata = new EpubMetadata();
        private readonly EpubStructure _structure = new EpubStructure();

        protected EpubBase(string directory, TocOptions tocOptions)
        {
            Directory = directory;
            TocOptions = tocOptions;
            // Only top-level files are packed unless a caller switches this to AllDirectories.
            DirectorySearchOption = SearchOption.TopDirectoryOnly;
        }

        /// <summary>
        /// 解压进度（EventHandler&lt;ExtractProgressEventArgs&gt;）
        /// </summary>
        public object extractProgress;

        /// <summary>
        /// 压缩进度（EventHandler&lt;SaveProgressEventArgs&gt;）
        /// </summary>
        public object saveProgress;

        public string Directory { get; private set; }

        public TocOptions TocOptions { get; private set; }

        public SearchOption DirectorySearchOption { get; set; }

        public EpubMetadata Metadata
        {
            get { return _metadata; }
        }

        public EpubStructure Structure
        {
            get { return _structure; }
        }

        public abstract void BuildToFile(string fileName);

        public abstract void ExtractFromFile(string fileName, string directory);
    }

    public class Epub : EpubBase
    {
        private const string OpfName = "content.opf";
        private static readonly XNamespace Opf = "http://www.idpf.org/2007/opf";
        private static readonly XNamespace Dc = "http://purl.org/dc/elements/1.1/";
        private static readonly XNamespace Container = "urn:oasis:names:tc:opendocument:xmlns:container";

        public Epub(string directory, TocOptions tocOptions)
            : base(directory, tocOptions)
        {
        }

        private string MediaType(string relativePath)
        {
            // Only the first path segment decides the type. For images/Cover.PNG with ImageFolder
            // set to images, the type is image/png. A top-level file's segment is its own name,
            // and anything unmatched is application/octet-stream.
            string folder = relativePath.Split('/')[0];
            var dirs = Structure.Directories;
            if (!string.IsNullOrEmpty(dirs.ImageFolder) && string.Equals(folder, dirs.ImageFolder, StringComparison.OrdinalIgnoreCase))
            {
                return "image/" + Path.GetExtension(relativePath).TrimStart('.').ToLowerInvariant();
            }
            if (!string.IsNullOrEmpty(dirs.CssFolder) && string.Equals(folder, dirs.CssFolder, StringComparison.OrdinalIgnoreCase))
            {
                return "text/css";
            }
            return "application/octet-stream";
        }

        private XDocument CreateOpf(string[] files)
        {
            // The dc prefix is declared on metadata, so each dc element is written as dc:name.
            var metadata = new XElement(Opf + "metadata", new XAttribute(XNamespace.Xmlns + "dc", Dc));
            Action<string, string> add = (name, value) =>
            {
                // Empty or null values get no element.
                if (!string.IsNullOrEmpty(value))
                {
                    metadata.Add(new XElement(Dc + name, value));
                }
            };
            add("title", Metadata.Title);
            add("creator", Metadata.Creator);
            add("publisher", Metadata.Publisher);
            add("language", Metadata.Language);
            add("date", Metadata.Date);
            add("subject", Metadata.Subject);
            add("source", Metadata.Source);
            add("rights", Metadata.Rights);
            add("description", Metadata.Description);
            // Items are numbered by their position in files (item0, item1 and so on), so the
            // sorted file order fixes the ids.
            var manifest = new XElement(Opf + "manifest",
                files.Select((f, i) => new XElement(Opf + "item",
                    new XAttribute("id", "item" + i), new XAttribute("href", f), new XAttribute("media-type", MediaType(f)))));
            return new XDocument(new XElement(Opf + "package", new XAttribute("version", "2.0"), metadata, manifest));
        }

        /// <summary>
        /// 把Directory下的文件（按DirectorySearchOption）打包成EPUB
        /// </summary>
        public override void BuildToFile(string fileName)
        {
            // The trailing separator lets Substring cut exactly the root, leaving paths such as
            // images/a.png once backslashes become slashes.
            string root = Path.GetFullPath(Directory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Files with the generated names are left out, so the folder cannot add a second
            // mimetype, content.opf or META-INF entry. Ordinal sorting keeps the manifest order
            // the same on every machine.
            string[] files = System.IO.Directory.GetFiles(root, "*", DirectorySearchOption)
                .Select(f => f.Substring(root.Length).Replace('\\', '/'))
                .Where(f => f != "mimetype" && f != OpfName && !f.StartsWith("META-INF/"))
                .OrderBy(f => f, StringComparer.Ordinal)
                .ToArray();
            var container = new XDocument(new XElement(Container + "container", new XAttribute("version", "1.0"),
                new XElement(Container + "rootfiles", new XElement(Container + "rootfile",
                    new XAttribute("full-path", OpfName), new XAttribute("media-type", "application/oebps-package+xml")))));
            using (var zip = new ZipFile(Encoding.UTF8))
            {
                // mimetype is the first entry and is stored uncompressed, as the EPUB container
                // format requires.
                zip.AddEntry("mimetype", Encoding.ASCII.GetBytes("application/epub+zip")).CompressionLevel = Ionic.Zlib.CompressionLevel.None;
                zip.AddEntry("META-INF/container.xml", Encoding.UTF8.GetBytes(container.ToString()));
                zip.AddEntry(OpfName, Encoding.UTF8.GetBytes(CreateOpf(files).ToString()));
                foreach (string file in files)
                {
                    // The second argument is the folder inside the archive, so each file keeps its
                    // relative folder; top-level files go to the archive root.
                    zip.AddFile(Path.Combine(root, file), Path.GetDirectoryName(file));
                }
                // Attached only when the object is a DotNetZip save-progress handler; any other
                // value is ignored.
                var progress = saveProgress as EventHandler<SaveProgressEventArgs>;
                if (progress != null)
                {
                    zip.SaveProgress += progress;
                }
                zip.Save(fileName);
            }
        }

        /// <summary>
        /// 解开EPUB；有条目落在目标目录之外时什么也不解开并抛异常
        /// </summary>
        public override void ExtractFromFile(string fileName, string directory)
        {
            // The trailing separator stops a sibling folder from passing the prefix test. With
            // root C:\tmp\pack\, an entry resolving to C:\tmp\pack2\x fails, and so does ../x.txt,
            // which resolves to C:\tmp\x.txt.
            string root = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            using (var zip = ZipFile.Read(fileName, new ReadOptions { Encoding = Encoding.UTF8 }))
            {
                // Every entry is checked before ExtractAll runs, so one bad path means nothing is
                // written.
                foreach (ZipEntry entry in zip)
                {
                    if (!Path.GetFullPath(Path.Combine(root, entry.FileName)).StartsWith(root, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new IOException("EPUB条目路径无效: " + entry.FileName);
                    }
                }
                var progress = extractProgress as EventHandler<ExtractProgressEventArgs>;
                if (progress != null)
                {
                    zip.ExtractProgress += progress;
                }
                // Existing files in the target folder are overwritten without asking.
                zip.ExtractAll(root, ExtractExistingFileAction.OverwriteSilently);
            }
        }
    }
}
