/*
 * Resource kind stored as a folder named by its id rather than as a single file. SetPath builds
 * that folder's path relative to the user's resource directory, and GetFullPathName makes it
 * absolute. Clone uses both to copy the whole folder to the new id's location, while the file-name
 * methods stay empty.
 */
using System.IO;
using DorlaTo.Model.Database;

namespace DorlaTo.Model.ResModel
{
    using System;

    using DorlaTo.Common.FileHelper;

    public class NoteModel : ResourceBase
    {
        public NoteModel(resource res, string comiditySignString) : base(res, comiditySignString)
        {
        }

        public override void SetFileNameFromIdAndFormat()
        {
        }

        public override void SetFileNameFromPath()
        {
        }

        public override void SetPath()
        {
            // For example, ComiditySignString "S", commidity_platform_id "7" and id "n1" give
            // "S_7\note\n1"; filename plays no part, so it keeps whatever value was copied.
            this.res.path = Path.Combine(ComiditySignString + "_" + res.commidity_platform_id, ResourceFormat.NOTE, this.res.id); 
        }

        public override string GetFullFileName()
        {
            return string.Empty;
        }

        public override string GetFullPathName()
        {
            return Path.Combine(this.UserDir, "resource", this.res.path);
        }

        public override ResourceBase Clone(string newId)
        {
            var newRes = new resource();
            newRes.Copy(this.res);
            newRes.id = newId;
            newRes.last_chage_time = DateTime.Now.ToString("s");
            var model = new NoteModel(newRes, this.ComiditySignString);
            model.SetFileNameFromIdAndFormat();
            model.SetPath();

            var srcPath = this.GetFullPathName();
            var dstPath = model.GetFullPathName();
            // The folder is copied, so the source note keeps its own folder.
            FileHelper.CopyDirectory(srcPath, dstPath);

            return model;
        }
    }
}
