using System.Collections.Generic;

namespace DorlaTo.BlackBord
{
    /// <summary>
    /// 板书：名称、保存日期，以及各页的图形和缩略图（键为页码，从0开始）
    /// </summary>
    public class BlackBordModel
    {
        public BlackBordModel()
        {
            Dicpagelist = new Dictionary<int, List<Shape>>();
            DicpagelistOld = new Dictionary<int, List<Shape>>();
            DicthumImage = new Dictionary<int, byte[]>();
        }

        /// <summary>
        /// 板书ID
        /// </summary>
        public string ID { get; set; }

        /// <summary>
        /// 板书名称
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 保存日期（yyyy-MM-dd），也决定板书所在的文件
        /// </summary>
        public string _SaveDate { get; set; }

        /// <summary>
        /// 是否已保存过
        /// </summary>
        public bool IsSave { get; set; }

        /// <summary>
        /// 是否为黑板上打开的板书
        /// </summary>
        public bool IsSelect { get; set; }

        /// <summary>
        /// 各页的图形
        /// </summary>
        public Dictionary<int, List<Shape>> Dicpagelist { get; private set; }

        /// <summary>
        /// 读取时各页的图形
        /// </summary>
        public Dictionary<int, List<Shape>> DicpagelistOld { get; private set; }

        /// <summary>
        /// 各页的缩略图（图片文件的字节）
        /// </summary>
        public Dictionary<int, byte[]> DicthumImage { get; private set; }
    }
}
