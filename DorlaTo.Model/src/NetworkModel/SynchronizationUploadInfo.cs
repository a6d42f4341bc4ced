/*
 * Response shapes for synchronization. Upload info and download info each carry a result code and
 * a list of UploadInfo, while the upload result carries only the code. The list is under
 * _APP_RESULT_LIST for uploads but under result for downloads, so the two shapes cannot be read
 * the same way. UploadInfo gives one device's FTP and HTTP access details and several relative
 * URLs.
 */
using System.Collections.Generic;
using log4net;

namespace DorlaTo.Model.NetworkModel
{
    public class SynchronizationUploadInfo
    {
        public int _APP_RESULT_OPT_CODE;
        public List<UploadInfo> _APP_RESULT_LIST;
    }

    public class SynchronizationUploadResult
    {
        public int _APP_RESULT_OPT_CODE;
    }

    public class SynchronizationDownloadInfo
    {
        public int _APP_RESULT_OPT_CODE;
        public List<UploadInfo> result;
    }

    /// <summary>
    /// The field types are mixed: deviceType and ftpPort are ints, while networkType, deviceContent
    /// and serverId are strings.
    /// </summary>
    public class UploadInfo
    {
        public string ftpUser;
        public string deviceContent;
        public string relativeURL;
        public int deviceType;
        public string ftpPWD;
        public int ftpPort;
        public string serverId;
        public string ftpRelativeURL;
        public string httpURL;
        public string ftpHost;
        public string deviceId;
        public string networkTypeName;
        public string networkType;
        public string uuid;
        public string down_priority;
        public string nameRelativeURL;
        public string entityRelativeUrl;
        public string taskRelativeUrl;
        public string orgType;
    }
}
