/*
 * Resource kind saved as one XML file named after its id. The filename comes from the id, SetPath
 * places it in the paint subfolder of the commodity folder, and GetFullFileName makes that path
 * absolute under the user directory. Clone follows the same order for the new id and then copies
 * the file.
 */
using System.IO;
using DorlaTo.Model.Database;

namespace DorlaTo.Model.ResModel
{
    using System;

    using DorlaTo.Common.FileHelper;

    public class PaintModel : ResourceBase
    {
        public PaintModel(resource res, string comiditySignString) : base(res, comiditySignString)
        {
        }

        public override void SetFileNameFromIdAndFormat()
        {
            this.res.filename = string.Format("{0}.{1}", this.res.id, "xml");
        }

        public override void SetFileNameFromPath()
        {
            this.res.filename = Path.GetFileName(this.res.path);
        }

        public override void SetPath()
        {
            // Reads res.filename, so SetFileNameFromIdAndFormat or SetFileNameFromPath must run
            // first. For example, sign "S", platform id "7" and filename "p1.xml" give
            // "S_7\paint\p1.xml".
            this.res.path = Path.Combine(ComiditySignString + "_" + res.commidity_platform_id, ResourceFormat.PAINT, this.res.filename); 
        }

        public override string GetFullFileName()
        {
            return Path.Combine(UserDir, "resource", this.res.path); 
        }

        public override string GetFullPathName()
        {
            return string.Empty;
        }

        public override ResourceBase Clone(string newId)
        {
            var newRes = new resource();
            newRes.Copy(this.res);
            newRes.id = newId;
            newRes.last_chage_time = DateTime.Now.ToString("s");
            var model = new PaintModel(newRes, this.ComiditySignString);
            model.SetFileNameFromIdAndFormat();
            model.SetPath();

            var srcPath = this.GetFullFileName();
            var dstPath = model.GetFullFileName();
            FileHelper.CopyFile(srcPath, dstPath);

            return model;
        }
    }
}
