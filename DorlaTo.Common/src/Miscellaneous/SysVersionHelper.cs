using System;

namespace DorlaTo.Common.Miscellaneous
{
    /// <summary>
    /// 版本辅助类
    /// 3.32.250.1.0.0的含义是：数据版本.服务器内容版本.客户端元数据版本.客户端本地内容版本
    /// </summary>
    public class SysVersionHelper
    {

        /// <summary>
        /// Positions of the parts in the dotted string, 0 to 3; NormalizeSysVersion guarantees four
        /// parts, so these indexes stay in range.
        /// </summary>
        static int index_data_version = 0;
        static int index_server_content_version = 1;
        static int index_metadata_version = 2;
        static int index_local_content_version = 3;

        //数据表对应的版本号
        public static int commidity_data_version_3 = 3;
        public static int commidity_data_version_31 = 31;

        /// <param name="sysVersion">3.32.0.0</param>
        public static string GetDataVersion(string sysVersion)
        {
            return NormalizeSysVersion(ref sysVersion).Split('.')[index_data_version];
        }
        /// <param name="sysVersion">3.32.0.0</param>
        public static string GetServerContentVersion(string sysVersion)
        {
            return NormalizeSysVersion(ref sysVersion).Split('.')[index_server_content_version];
        }
        /// <param name="sysVersion">3.32.0.0</param>
        public static string GetMetaDataVersion(string sysVersion)
        {
            return NormalizeSysVersion(ref sysVersion).Split('.')[index_metadata_version];
        }
        /// <param name="sysVersion">3.32.0.0</param>
        public static string GetLocalContentVersion(string sysVersion)
        {
            return NormalizeSysVersion(ref sysVersion).Split('.')[index_local_content_version];
        }

        /// <param name="sysVersion">3.32.0.0</param>
        public static string IncreaseDataVersion(string sysVersion)
        {
            return IncreaseVersion(sysVersion, index_data_version);
        }
        /// <summary>
        /// 服务器版本增1操作。
        /// </summary>
        /// <param name="sysVersion">3.32.0.0</param>
        public static string IncreaseServerContentVersion(string sysVersion)
        {
            return IncreaseVersion(sysVersion, index_server_content_version);
        }
        /// <summary>
        /// 客户端元数据增1操作。
        /// </summary>
        /// <param name="sysVersion">3.32.0.0</param>
        public static string IncreaseMetaDataVersion(string sysVersion)
        {
            return IncreaseVersion(sysVersion, index_metadata_version);
        }
        /// <summary>
        /// 客户端本地版本增1操作。
        /// </summary>
        /// <param name="sysVersion">3.32.0.0</param>
        public static string IncreaseLocalContentVersion(string sysVersion)
        {
            return IncreaseVersion(sysVersion, index_local_content_version);
        }

        /// <summary>
        /// 把数据库和服务器内容存放的版本合并成一个版本号
        /// </summary>
        public static string Get_Data_ServerContent_Version(string sysVersion)
        {
            return GetDataVersion(sysVersion) + "."
                + GetServerContentVersion(sysVersion);
        }

        private static string IncreaseVersion(string sysVersion, int index)
        {
            string PreSysVersion = string.Empty;

            string[] verSplitString = NormalizeSysVersion(ref sysVersion).Split('.');
            string strVer = string.Empty;

            for(int i=0;i<verSplitString.Length;i++)
            {
                strVer = verSplitString[i];
                // Only the chosen part is parsed as a number, so a non-numeric part elsewhere
                // passes through, while a non-numeric chosen part makes Convert.ToInt32 throw
                // FormatException.
                if (i == index)
                    strVer = (Convert.ToInt32(strVer) + 1).ToString();

                // Rejoins the parts with dots, with none before the first part.
                if (i > 0)
                    PreSysVersion += ".";
                PreSysVersion += strVer;
            }

            return PreSysVersion;
        }

        private static string NormalizeSysVersion(ref string sysVersion)
        {
            // A null sysVersion throws here from Split; a version with three or five parts is
            // replaced, not padded or cut. The ref only rewrites the calling method's own
            // parameter copy.
            if (sysVersion.Split('.').Length != 4)
                sysVersion = "3.0.0.0";
            return sysVersion;
        }
 
    }
}
