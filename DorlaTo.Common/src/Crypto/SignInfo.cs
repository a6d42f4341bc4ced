using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using DorlaTo.Common.ICore;

namespace DorlaTo.Common.Crypto
{
    /// <summary>
    /// 加密文件的签名信息：资源、机构、用户和有效期。
    /// 序列化为UTF-8的XML，末尾的Sign是其余各项的MD5，Validate据此校验
    /// </summary>
    public class SignInfo : ISignInfo
    {
        private string _sign;

        public SignInfo()
        {
            BeginDateTime = DateTime.MinValue;
            EndDateTime = DateTime.MaxValue;
            CryptoVersion = CryptoVersion.V3_1;
        }

        #region 签名内容
        public DateTime BeginDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public string Criteria { get; set; }
        public CryptoVersion CryptoVersion { get; set; }
        public string OrgName { get; set; }
        public string OrgPlatformID { get; set; }
        public string RegionName { get; set; }
        public string RegionPlatformID { get; set; }
        public string ResName { get; set; }
        public string ResPlatformID { get; set; }
        public string ResVersion { get; set; }
        public string ResMainTyp { get; set; }
        public string Tag { get; set; }
        public string UserAccount { get; set; }
        public string UserPlatformID { get; set; }
        #endregion

        /// <summary>
        /// 标识：资源的平台id
        /// </summary>
        public string ID
        {
            get { return ResPlatformID; }
        }

        /// <summary>
        /// 签名信息在加密文件中的位置（读取时设置）
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// 签名信息的字节数（读取时设置）
        /// </summary>
        public int Length { get; set; }

        private XElement Content()
        {
            return new XElement("SignInfo",
                new XElement("BeginDateTime", BeginDateTime.ToString("o", CultureInfo.InvariantCulture)),
                new XElement("EndDateTime", EndDateTime.ToString("o", CultureInfo.InvariantCulture)),
                new XElement("Criteria", Criteria ?? ""),
                new XElement("CryptoVersion", (int)CryptoVersion),
                new XElement("OrgName", OrgName ?? ""),
                new XElement("OrgPlatformID", OrgPlatformID ?? ""),
                new XElement("RegionName", RegionName ?? ""),
                new XElement("RegionPlatformID", RegionPlatformID ?? ""),
                new XElement("ResName", ResName ?? ""),
                new XElement("ResPlatformID", ResPlatformID ?? ""),
                new XElement("ResVersion", ResVersion ?? ""),
                new XElement("ResMainTyp", ResMainTyp ?? ""),
                new XElement("Tag", Tag ?? ""),
                new XElement("UserAccount", UserAccount ?? ""),
                new XElement("UserPlatformID", UserPlatformID ?? ""));
        }

        private static string Hash(XElement content)
        {
            using (var md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(content.ToString(SaveOptions.DisableFormatting)));
                return BitConverter.ToString(hash).Replace("-", "");
            }
        }

        /// <summary>
        /// 序列化，同时写入签名
        /// </summary>
        public byte[] Serialize()
        {
            XElement content = Content();
            _sign = Hash(content);
            content.Add(new XElement("Sign", _sign));
            return Encoding.UTF8.GetBytes(content.ToString(SaveOptions.DisableFormatting));
        }

        /// <summary>
        /// 反序列化；不是签名信息的数据抛出InvalidDataException
        /// </summary>
        public void Deserialize(byte[] data)
        {
            XElement root;
            try
            {
                root = XElement.Parse(Encoding.UTF8.GetString(data));
            }
            catch (System.Xml.XmlException ex)
            {
                throw new InvalidDataException("签名信息无法读取", ex);
            }
            Func<string, string> value = name => (string)root.Element(name) ?? "";
            BeginDateTime = DateTime.Parse(value("BeginDateTime"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            EndDateTime = DateTime.Parse(value("EndDateTime"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            Criteria = value("Criteria");
            CryptoVersion = (CryptoVersion)int.Parse(value("CryptoVersion"), CultureInfo.InvariantCulture);
            OrgName = value("OrgName");
            OrgPlatformID = value("OrgPlatformID");
            RegionName = value("RegionName");
            RegionPlatformID = value("RegionPlatformID");
            ResName = value("ResName");
            ResPlatformID = value("ResPlatformID");
            ResVersion = value("ResVersion");
            ResMainTyp = value("ResMainTyp");
            Tag = value("Tag");
            UserAccount = value("UserAccount");
            UserPlatformID = value("UserPlatformID");
            _sign = value("Sign");
        }

        /// <summary>
        /// 签名与内容相符时为true
        /// </summary>
        public bool Validate()
        {
            return !string.IsNullOrEmpty(_sign) && _sign == Hash(Content());
        }
    }
}
