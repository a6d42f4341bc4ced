/*
 * Base for resource kinds that each wrap one database resource record and compute where its
 * content sits under the application's per-user folder. Subclasses decide the file name, relative
 * path, absolute locations and cloning. ResourceFormat holds the strings used both to pick a
 * subclass and as path segments.
 */
using System.IO;
using DorlaTo.Common.FileHelper;
using DorlaTo.Model.Database;

namespace DorlaTo.Model.ResModel
{
    using System;

    public abstract class ResourceBase
    {
        /// <summary>
        /// resource db res
        /// </summary>
        public resource res;

        public ResourceBase(resource res, string comiditySignString)
        {
            this.res = res;
            this.ComiditySignString = comiditySignString;
        }

        public string ComiditySignString { get; set; }

        /// <summary>
        /// {application directory}\\user\\userPlatformId\\
        /// </summary>
        public string UserDir
        {
            get { 
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                    "user\\" + res.user_platform_id + "\\");
            }
        }

        public abstract void SetFileNameFromIdAndFormat();
        public abstract void SetFileNameFromPath();
        public abstract void SetPath();
        public abstract string GetFullFileName();
        public abstract string GetFullPathName();
        public abstract ResourceBase Clone(string newId);

        public virtual long RefreshSize()
        {
            // Writes the measured size back into the record before returning it, and measures
            // whatever GetFullFileName returns for the subclass.
            res.size = FileHelper.GetFileSize(this.GetFullFileName());
            return res.size.Value;
        }

        public virtual bool HasWidthHeightInfo()
        {
            // True only when both values, truncated to int, are positive; width 0.5, for example,
            // casts to 0 and gives false.
            return (int)res.width.Value > 0 && (int)res.height.Value > 0;
        }
    }

    public class ResourceFormat
    {
        public const string ICONGROUP = "icongroup";
        public const string RESOURCE = "resource";
        public const string PAINT = "paint";
        public const string NOTE = "note";

        private ResourceFormat instace = null;

        public ResourceFormat Instance
        {
            get
            {
                return GetInstance();
            }
        }

        private ResourceFormat()
        {
        }

        private ResourceFormat GetInstance()
        {
            if (instace == null)
            {
                instace = new ResourceFormat();
            }
            return instace;
        }
    }
}
