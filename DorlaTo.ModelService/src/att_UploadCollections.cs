/*
 * JSON models for attachment upload and download answers. The download classes opt in, so only
 * fields marked with JsonProperty are read or written. Each HomeWorkPublished pairs one file path
 * with the FTP and HTTP details of the server that holds it.
 */
using System.Collections.Generic;
using DorlaTo.Model.NetworkModel;
using Newtonsoft.Json;

namespace DorlaTo.ModelService
{
    /// <summary>
    /// 机构的附件上传服务器（att_Upload）：result[0]的FTP主机、端口、账号、目录和http地址
    /// </summary>
    public class att_UploadCollections : ErrorNoteFtpNModel
    {
    }

    /// <summary>
    /// 附件下载信息（att_Down）
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class att_DownCollections
    {
        [JsonProperty("result")]
        public List<HomeWorkPublished> result;
    }

    /// <summary>
    /// 服务器上一个作业文件及其所在的服务器
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class HomeWorkPublished
    {
        /// <summary>
        /// 文件路径，以/开头
        /// </summary>
        [JsonProperty("filePath")]
        public string filePath;
        [JsonProperty("ftp_host")]
        public string ftp_host;
        /// <summary>
        /// The port arrives and is kept as a string, so convert it before use.
        /// </summary>
        [JsonProperty("ftp_port")]
        public string ftp_port;
        [JsonProperty("ftp_user")]
        public string ftp_user;
        [JsonProperty("ftp_pwd")]
        public string ftp_pwd;
        [JsonProperty("ftp_relativeurl")]
        public string ftp_relativeurl;
        [JsonProperty("http_url")]
        public string http_url;
        [JsonProperty("device_type")]
        public string device_type;
    }
}
