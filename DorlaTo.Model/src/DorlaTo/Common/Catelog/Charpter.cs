using System;
using DorlaTo.Model.Catelog;

namespace DorlaTo.Common.Catelog
{
    /// <summary>
    /// Catalogue node; NodeId and NodeName are other names for name and label.
    /// </summary>
    public class Charpter : IChapterNode, System.ICloneable
    {
        /// <summary>
        /// 章节id
        /// </summary>
        public string NodeId
        {
            get
            {
                // pid is filled from the same attribute, and children link by that value.
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// 章节名
        /// </summary>
        public string NodeName
        {
            get
            {
                return label;
            }
            set
            {
                label = value;
            }
        }

        /// <summary>
        /// 章节名
        /// </summary>
        public string label { get; set; }
        /// <summary>
        /// 章节id
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 级别
        /// </summary>
        public int level { get; set; }
        /// <summary>
        /// 页码数
        /// </summary>
        public int pageNumber { get; set; }
        /// <summary>
        /// 开始页码
        /// </summary>
        public int startIndex { get; set; }
        /// <summary>
        /// 结束页码
        /// </summary>
        public int endIndex { get; set; }
        /// <summary>
        /// 当前章节id
        /// </summary>
        public string pid { get; set; }
        /// <summary>
        /// 章节序号
        /// </summary>
        public int ordernum { get; set; }

        /// <summary>
        /// 父章节id
        /// </summary>
        public string parentid { get; set; }
        /// <summary>
        /// 缩略图片属性
        /// </summary>
        public string thumb { get; set; }
        /// <summary>
        /// 播放时间属性
        /// </summary>
        public int time { get; set; }

        /// <summary>
        /// 视频唯一extend_id
        /// </summary>
        public string UID { get; set; }

        /// <summary>
        /// 电子书（视频名称）
        /// </summary>
        public string CID { get; set; }

        /// <summary>
        /// 绑定的BOOKID
        /// </summary>
        public string BookId { get; set; }
        /// <summary>
        /// 绑定的BOOKURL
        /// </summary>
        public string BookUrl { get; set; }

        /// <summary>
        /// Read from the Video attribute; type goes into VideoType.
        /// </summary>
        public string Video { get; set; }
        public string VideoType { get; set; }

        public object Clone()
        {
            // A shallow copy is enough here because every field is a string or an int.
            return this.MemberwiseClone();
        }

    }
}
