/*
 * General resource kind stored as one file named from its id and res_type. Order matters: set the
 * filename, then call SetPath, then resolve GetFullFileName under the user's resource folder.
 * Clone repeats these steps for the new id and copies the file across.
 */
using System.IO;
using DorlaTo.Model.Database;

namespace DorlaTo.Model.ResModel
{
    using System;

    using DorlaTo.Common.FileHelper;

    /// <summary>
    /// 资源包内资源, 幻灯, swf等普通资源
    /// </summary>
    public class ResourceModel : ResourceBase
    {
        public ResourceModel(resource res, string comiditySignString) : base(res, comiditySignString)
        {
        }

        public override void SetFileNameFromIdAndFormat()
        {
            // For id "r1" and res_type "swf" this gives "r1.swf"; an empty res_type leaves "r1."
            // with a trailing dot.
            this.res.filename = string.Format("{0}.{1}", this.res.id, this.res.res_type);
        }

        public override void SetFileNameFromPath()
        {
            this.res.filename = Path.GetFileName(this.res.path);
        }

        public override void SetPath()
        {
            this.res.path = Path.Combine(ComiditySignString + "_" + res.commidity_platform_id, ResourceFormat.RESOURCE, this.res.filename);
        }

        public override string GetFullFileName()
        {
            return Path.Combine(UserDir, "resource", res.path); 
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
            var model = new ResourceModel(newRes, this.ComiditySignString);
            model.SetFileNameFromIdAndFormat();
            // SetPath reads the filename set just before it. In the reverse order the path would
            // be built from the copied source filename, making the destination of the copy the
            // same path as the source.
            model.SetPath();

            var srcPath = this.GetFullFileName();
            var dstPath = model.GetFullFileName();
            FileHelper.CopyFile(srcPath, dstPath);

            return model;
        }
    }
}
