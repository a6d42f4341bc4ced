/*
 * Builds file system paths used by packing: two configuration files under the application base
 * directory, and folder paths inside a packing directory, given both with an OPS level and as a
 * flat set of the same folder names.
 */
using System;
using System.IO;

namespace DorlaTo.BookPack.Utility
{
    public class DirectoryUtility
    {
        #region 配置路径

        public static string CfgEpubOption
        {
            get
            {
                // Path.Combine joins the base directory with a relative path, so the file is
                // looked up under the folder the application runs from.
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"config\packing\epubOption.xml");
            }
        }

        public static string CfgCryptSignInfo
        {
            get
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"config\crypt\cryptSignInfo.xml");
            }
        }
        #endregion

        #region 路径

        public static string GetOpsDirectory(string pathPerfix)
        {
            // The prefix is joined with a plain backslash rather than Path.Combine: "pack" gives
            // pack\OPS, and a prefix that already ends in a backslash gives a doubled one.
            return pathPerfix + "\\OPS";
        }

        public static string GetOpsCssDirectory(string pathPerfix)
        {
            return pathPerfix + "\\OPS\\Css";
        }

        public static string GetOpsImageDirectory(string pathPerfix)
        {
            return pathPerfix + "\\OPS\\Image";
        }

        public static string GetOpsNoteDirectory(string pathPerfix)
        {
            return pathPerfix + "\\OPS\\note";
        }

        public static string GetOpsPaintDirectory(string pathPerfix)
        {
            return pathPerfix + "\\OPS\\paint";
        }

        public static string GetOpsResourceDirectory(string pathPerfix)
        {
            return pathPerfix + "\\OPS\\resource";
        }

        public static string GetOpsDatabaseDirectory(string pathPerfix)
        {
            return pathPerfix + "\\OPS\\database";
        }

        public static string GetCssDirectory(string pathPerfix)
        {
            // The same folder names without the OPS level: "pack" gives pack\Css.
            return pathPerfix + "\\Css";
        }

        public static string GetImageDirectory(string pathPerfix)
        {
            return pathPerfix + "\\Image";
        }

        public static string GetNoteDirectory(string pathPerfix)
        {
            return pathPerfix + "\\note";
        }

        public static string GetPaintDirectory(string pathPerfix)
        {
            return pathPerfix + "\\paint";
        }

        public static string GetResourceDirectory(string pathPerfix)
        {
            return pathPerfix + "\\resource";
        }

        public static string GetDatabaseDirectory(string pathPerfix)
        {
            return pathPerfix + "\\database";
        }
        #endregion
    }
}
