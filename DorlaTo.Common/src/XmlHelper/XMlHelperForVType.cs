using System;
using System.IO;
using System.Xml;

namespace DorlaTo.Common.XmlHelper
{
    /// <summary>
    /// 读取程序目录下config\versiontype.config中的版本类型：
    /// versionType节点为分支类型（common、belrotro…），productType节点（可选）为产品类型
    /// </summary>
    public class XMlHelperForVType
    {
        private static readonly XMlHelperForVType _instance = new XMlHelperForVType();

        private XMlHelperForVType()
        {
            BranchType = "common";
            ProductType = "";
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config", "versiontype.config");
            try
            {
                if (!File.Exists(path))
                    return;
                var document = new XmlDocument();
                document.Load(path);
                var branch = document.DocumentElement.SelectSingleNode("versionType");
                if (branch != null && !string.IsNullOrEmpty(branch.InnerText.Trim()))
                    BranchType = branch.InnerText.Trim();
                var product = document.DocumentElement.SelectSingleNode("productType");
                if (product != null)
                    ProductType = product.InnerText.Trim();
            }
            catch (Exception)
            {
                // 文件损坏时保持默认值common
            }
        }

        public static XMlHelperForVType Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// 分支类型，文件或节点缺失时为common
        /// </summary>
        public string BranchType { get; private set; }

        /// <summary>
        /// 产品类型，节点缺失时为空
        /// </summary>
        public string ProductType { get; private set; }
    }
}
