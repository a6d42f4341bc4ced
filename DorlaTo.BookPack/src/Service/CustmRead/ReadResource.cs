/*
 * Adds a resource package to an existing book model, working in a scratch folder under the user
 * directory. The package is first decrypted there and unpacked as an EPUB. If decryption throws
 * for any reason, the package is taken as a v2.1 zip, copied raw and read through its index.xml.
 * On either path the content is checked against the book and turned into a resource list, and the
 * scratch files are then deleted.
 */
namespace DorlaTo.BookPack.Service.CustmRead
{
    using DorlaTo.BookPack.Crypt;
    using DorlaTo.BookPack.Do;
    using DorlaTo.BookPack.Service.Resource2_1;
    using DorlaTo.Common.FileHelper;
    using DorlaTo.Common.Global;
    using DorlaTo.EpubTool;
    using DorlaTo.Model.CommidityModel;
    using DorlaTo.Model.ResModel;
    using System;
    using System.Collections.Generic;
    using log4net;
    using System.IO;
    using Ionic.Zip;

    public class ReadResource
    {

        private string tempUnpackFileName;

        private string tempUnpackRootDir;

        private string packFileName;

        public IList<ResourceBase> Read(BookModel bookModel, string packFileName, object readProgress)
        {
            // PrepareDir must run first, because it fixes the scratch paths that decryption,
            // extraction and Clear all use.
            PrepareDir(packFileName);
            try
            {
                var info = new DecryptService().Excute(packFileName, this.TempUnpackFileName);
            }
            catch (Exception)
            {

                //v2.1资源解压
                File.Copy(packFileName, this.TempUnpackFileName);
                ExtractV2_1(readProgress);
                var service = new ResourceInfoService();
                var info = service.GetInfomation(Path.Combine(TempUnpackRootDir, "index.xml"));
                info.Save(Path.Combine(TempUnpackRootDir, "tmp.xml"));

                // GetInfomation keeps the Book element's attributes while rebuilding its children,
                // so ppid from index.xml is still present. A missing ppid throws
                // NullReferenceException, which is not caught here.
                var com_id = info.Element("Book").Attribute("ppid").Value;
                var vivisitbook_id = "";
                //判断新加资源包 是否属于 老的可视化文件夹
                if (!new ReadResourceCore().CheckTheSameBookModel2_1(bookModel, tempUnpackRootDir, com_id, out vivisitbook_id))
                {
                    Clear();
                    // Both failure paths delete the scratch files before throwing. The message is
                    // whatever id the check placed in its out parameter.
                    throw new ApplicationException(vivisitbook_id);
                }
                IList<ResourceBase> resources2 = new ReadResourceCore().ReadResource2_1(bookModel, this.tempUnpackRootDir);
                Clear();
                return resources2;
            }
            //解压资源
            Extract(readProgress);
            string vivisitbook_id1 = "";
            //判断新加资源包 是否属于 老的可视化文件夹
            if (!new ReadResourceCore().CheckTheSameBookModel(bookModel, tempUnpackRootDir, out vivisitbook_id1))
            {
                Clear();
                throw new ApplicationException(vivisitbook_id1);
            }
            IList<ResourceBase> resources1 = new ReadResourceCore().ReadResource(bookModel, this.tempUnpackRootDir);
            Clear();
            return resources1;
        }

        private void PrepareDir(string packFileName)
        {
            // Order matters: packFileName and TempUnpackRootDir must both be set before the
            // TempUnpackFileName setter reads them. The null values are ignored, because both
            // setters compute their own paths.
            this.packFileName = packFileName;
            TempUnpackRootDir = null;
            TempUnpackFileName = null;
            FileHelper.ClearOrCreatePath(TempUnpackRootDir);
        }

        private void Extract(object extractProgress)
        {
            EpubBase tool = new Epub(this.TempUnpackRootDir, TocOptions.None);
            tool.extractProgress = extractProgress;
            tool.ExtractFromFile(this.TempUnpackFileName, this.TempUnpackRootDir);
        }

        private void ExtractV2_1(object extractProgress)
        {
            using (ZipFile file = new ZipFile(this.TempUnpackFileName))
            {
                string rootDir = Path.GetFullPath(this.TempUnpackRootDir);
                if (!rootDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    rootDir += Path.DirectorySeparatorChar;
                }
                foreach (ZipEntry entry in file)
                {
                    string target = Path.GetFullPath(Path.Combine(rootDir, entry.FileName));
                    if (!target.StartsWith(rootDir, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new IOException("压缩包条目路径无效: " + entry.FileName);
                    }
                }
                file.ExtractAll(this.TempUnpackRootDir);
            }
        }

        private void Clear()
        {
            FileHelper.DeleteFile(TempUnpackFileName);
            FileHelper.DeletePath(TempUnpackRootDir);
        }

        public string TempUnpackRootDir
        {
            get
            {
                return tempUnpackRootDir;
            }
            set
            {
                // The assigned value is ignored. Any assignment sets the root to tmp_resPack under
                // the current user's directory.
                tempUnpackRootDir = Path.Combine(GlobalVariant.Instance.UserDir, "tmp_resPack");
            }
        }

        public string TempUnpackFileName
        {
            get
            {
                return tempUnpackFileName;
            }
            set
            {
                // Builds <root>\<name>_raw_<n><ext>, starting at n = 0 and counting up until no
                // file of that name exists. For pack.zip the first choice is pack_raw_0.zip, then
                // pack_raw_1.zip.
                var _filename = Path.GetFileNameWithoutExtension(this.packFileName);
                var _dir = TempUnpackRootDir;
                var _extention = Path.GetExtension(this.packFileName);
                int i = 0;
                this.tempUnpackFileName = Path.Combine(_dir, _filename + "_raw_" + (i++).ToString() + _extention);
                while (File.Exists(this.tempUnpackFileName))
                {
                    //这里是为了防止创建多个名字同名文件，视情况而进行了优化
                    this.tempUnpackFileName = Path.Combine(_dir, _filename + "_raw_" + (i++).ToString() + _extention);
                }
            }
        }
    }
}
