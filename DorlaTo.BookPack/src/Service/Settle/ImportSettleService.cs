/*
 * Moves an imported book out of the temporary packing area into its permanent place. The package
 * file is copied to the book's destination. The entity, pages and thumbs folders, the cover and
 * the chapter file go into the commidity's resource folder, and the temporary folder is then
 * deleted. RepairFileName then brings resource file names in line with their types in that
 * folder's resource subfolder. CryptDir encrypts each file of a folder in place.
 */
namespace DorlaTo.BookPack.Service.Settle
{
    using DorlaTo.BookPack.Do;
    using DorlaTo.Common.Global;
    using DorlaTo.Common.FileHelper;

    using System.IO;
    using DorlaTo.Model.ResModel;
    using System.Reflection;
    using log4net;
    using DorlaTo.Common.Crypto;
    using System;

    public class ImportSettleService
    {
        private static ILog _logger = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        private PubRVariant rVariant;

        public ImportSettleService(PubRVariant rVariant)
        {
            this.rVariant = rVariant;
        }

        public void Excute()
        {
            //移动book文件未系统目录
            var _bookpath = rVariant.BookModel.GetCommidityDestFileName();
            // The comparison ignores case because Windows paths do, and copying a file onto itself
            // would fail. Both paths are made full with one kind of separator first (a downloaded
            // package already lies at the book's place, named with "\\" or "/").
            if (Path.GetFullPath(rVariant.EpubFileName.Replace('\\', '/')).ToLower() != Path.GetFullPath(_bookpath.Replace('\\', '/')).ToLower())
            {
                FileHelper.CopyFile(rVariant.EpubFileName, _bookpath);
            }

            var comResDir = rVariant.BookModel.GetResurceCommidityIDDir();
            // Folder paths are joined with backslashes, so these paths follow the Windows layout.
            var _opdirs = new string[] { "entity", "pages", "thumbs" };
            foreach (var dir in _opdirs)
            {
                string oldPath = string.Concat(rVariant.TempUserPackingOpsDirs, "\\", dir);
                string newPath = string.Concat(comResDir, "\\", dir);
                FileHelper.MovePath_copy_delete(oldPath, newPath);
            }
            FileHelper.MoveFile(rVariant.TempUserPackingCover, comResDir + "\\cover.png");
            FileHelper.MoveFile(rVariant.TempUserPackingChapter, comResDir + "\\chapter.xml");

            // This folder is deleted only after everything has been moved out of it.
            FileHelper.DeletePath(rVariant.TempUserPackingDir);
            var commdityId = rVariant.BookModel.commidity.id; 
            var writeToDir = rVariant.BookModel.GetResurceCommidityIDDir()+ "\\resource";
            RepairFileName(commdityId, writeToDir);

        }

        public void CryptDir(string dir)
        {
            if (!Directory.Exists(dir)) { return; }
            var files = Directory.GetFiles(dir);
            // Only top-level files are handled. Each is renamed to <name>_tmp, encrypted back to
            // its original name with a new random ResPlatformID, and the _tmp copy is then
            // deleted. If encryption throws, the _tmp file stays and the original name is absent.
            foreach(var file in files)
            {
                File.Move(file, file + "_tmp");
                var crypter = new DorlaTo.Common.Crypto.CryptoService();
                var info = new SignInfo()
                {
                    OrgPlatformID = GlobalVariant.Instance.User.org_id,
                    OrgName = GlobalVariant.Instance.User.org_name,
                    ResName = file,
                    ResPlatformID = Guid.NewGuid().ToString(),
                    ResVersion = "0",
                    CryptoVersion = DorlaTo.Common.ICore.CryptoVersion.UCB3,
                    UserAccount = GlobalVariant.Instance.User.account,
                    UserPlatformID = GlobalVariant.Instance.User.id,
                    Tag = "http://vendor.example/",
                    ResMainTyp = "tmpSwf",
                };
                crypter.Encrypt( file + "_tmp", file, info);
                File.Delete(file + "_tmp");
            }
        }

        public void RepairFileName(string packageId, string path)
        {
            foreach (var item in rVariant.Resources)
            {
                var res = item.res;
                // A name is rewritten when its extension differs from res_type or the type name is
                // empty. For example, filename clip.dat with res_type mp4 becomes clip.mp4, and an
                // empty res_type_name becomes mp4. path keeps its folder but takes the new name.
                if (Path.GetExtension(res.filename).ToLower() != "." + res.res_type || string.IsNullOrEmpty(res.res_type_name))
                {
                    res.filename = Path.GetFileNameWithoutExtension(res.filename) + "." + res.res_type;
                    if (string.IsNullOrEmpty(res.res_type_name))
                    {
                        res.res_type_name = res.res_type;
                    }
                    res.path = Path.Combine(Path.GetDirectoryName(res.path), res.filename);
                }
                var newPath = Path.Combine(path, res.filename);
                // A file stored without an extension (clip) is renamed on disk to the repaired
                // name (clip.mp4), unless that name already exists.
                var oldPath = Path.Combine(path, Path.GetFileNameWithoutExtension(res.filename));
                if (!File.Exists(newPath) && File.Exists(oldPath))
                {
                    File.Move(oldPath, newPath);
                }
                // A file that is still missing is only logged, and the loop goes on with the next
                // resource.
                if (!File.Exists(newPath))
                {
                    var _resInfoString = string.Format("id:{0} commidity_id:{1} title:{2} filename:{3} path:{4} index_id:{5} chapter_name{6}", res.id, res.commidity_id, res.title, res.filename, res.path, res.index_id, res.chapter_name);
                    _logger.Info("资源文件不存在: " + _resInfoString);
                }
            }
        }
    }
}
