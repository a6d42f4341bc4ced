/*
 * Resource kind whose naming and path methods do nothing and whose two location getters return an
 * empty string. Clone therefore copies only the database record, giving it the new id and a fresh
 * local timestamp in the sortable "s" pattern. Filename and path keep the values that were copied,
 * and no file is touched.
 */
using DorlaTo.Model.Database;

namespace DorlaTo.Model.ResModel
{
    using System;

    public class IcongroupModel : ResourceBase
    {
        public IcongroupModel(resource res, string comiditySignString)
            : base(res, comiditySignString)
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
        }

        public override string GetFullFileName()
        {
            return string.Empty;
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
            var model = new IcongroupModel(newRes, this.ComiditySignString);
            model.SetFileNameFromIdAndFormat();
            model.SetPath();

            return model;
        }
    }
}
