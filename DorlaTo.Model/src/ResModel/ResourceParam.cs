/*
 * Plain settable properties with no logic. They carry paging and chapter values, four doubles X,
 * Y, Width and Height, media type fields, a default extension name and a BookModel reference;
 * IsHotzone is an int here, not a bool.
 */
using DorlaTo.Model.CommidityModel;

namespace DorlaTo.Model.ResModel
{
    public class ResourceParam
    {
        #region 段来自ResourceVo
        public int IsHotzone { get; set; }
        public int PageIndex { get; set; }
        public string ChapterId { get; set; }
        public string ChapterName { get; set; }
        #endregion 段来自ResourceVo

        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        /// <summary>
        /// 资源所属内容形态的编号标识
        /// </summary>
        public string MediaTypeId { get; set; }

        /// <summary>
        /// 资源所属内容形态的名称
        /// </summary>
        public string MediaTypeName { get; set; }

        public string DefExtName { get; set; }

        public BookModel BookModel { get; set; }

    }
}
