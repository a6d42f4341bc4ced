/*
 * Looks up which experiment type belongs to a learning-tool screen. The emulate catalog XML is
 * read once, by Lazy, on the first GetInstance. GetStr matches the first FileType whose face
 * attribute equals the enum name and returns that element's name attribute.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using DorlaTo.Common;
using DorlaTo.LearningTools.ToolModel;

namespace DorlaTo.LearningTools.AppCode
{
    /// <summary>
    /// 学科工具界面与实验目录中实验类型的对应：目录(CommonFileDefine.EmulateFile)里每个FileType
    /// 以face属性写明它所属的界面(LearningFace的名称)，以act属性写明拖放类型(DragAct的名称)
    /// </summary>
    public class NewLearningConfigHelper
    {
        private static readonly Lazy<NewLearningConfigHelper> _instance = new Lazy<NewLearningConfigHelper>(() => new NewLearningConfigHelper());
        private readonly XElement _config;

        private NewLearningConfigHelper()
        {
            // A missing or malformed file makes the Lazy factory throw, and Lazy rethrows that
            // same exception on every later GetInstance.
            _config = XElement.Load(CommonFileDefine.EmulateFile);
        }

        public static NewLearningConfigHelper GetInstance()
        {
            return _instance.Value;
        }

        /// <summary>
        /// 界面对应的实验类型名；目录中没有这个界面时返回null，拖放类型为Default
        /// </summary>
        public string GetStr(LearningFace face, out DragAct act)
        {
            act = DragAct.Default;
            var fileType = _config.Descendants("FileType").FirstOrDefault(t => (string)t.Attribute("face") == face.ToString());
            if (fileType == null)
            {
                return null;
            }
            var actName = (string)fileType.Attribute("act");
            if (actName != null)
            {
                // Enum.Parse is case-sensitive and throws on a name that is not a DragAct member.
                act = (DragAct)Enum.Parse(typeof(DragAct), actName);
            }
            return (string)fileType.Attribute("name");
        }
    }
}
