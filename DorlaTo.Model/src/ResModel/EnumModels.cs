/*
 * Small value types passed between resource-editing code: a copy kind, payloads for copying a
 * resource file or a hot zone, data for a finished hot-zone drawing, an icon group paired with a
 * resource, and a tagged context-menu item. They only hold data. Copying one of these structs
 * copies its fields, but reference fields such as ResourceVo and XElement still point at the same
 * objects.
 */
using System;
using System.Xml.Linq;
using DorlaTo.Common.Global;
using DorlaTo.Homework.NewHomeWork;
using DorlaTo.Model.Catelog;
using DorlaTo.Model.Database;
using DorlaTo.Model.Database.Extension;
using DorlaTo.Model.ResModel.Vo;


namespace DorlaTo.Model.ResModel
{
    public enum CopyType{
        RESOURCE,
        HOTZONE,
        /// <summary>
        /// 插入资源
        /// </summary>
        INSERT
    }
    public struct CopyResourceInfo
    {
        public string filename;
        public bool bStop;
    }

    public struct CopyHotZone {
        public string filename;
        public ResourceVo vo;
        public string type;
        public string guid;
    }

    /// <summary>
    /// shape holds the hot zone as an XElement, so every copy of this struct shares and edits the
    /// same XML.
    /// </summary>
    public struct DrawCompleteData
    {
        /// <summary>
        /// 热区ID
        /// </summary>
        public string guid;
        /// <summary>
        /// 热区list
        /// </summary>
        public XElement shape;
        /// <summary>
        /// 资源vo
        /// </summary>
        public ResourceVo vo;
        /// <summary>
        /// 热区类型
        /// </summary>
        public string type;
    }

    public struct IcongroupResourceData {
        public ResourceVo resource;
        public ResourceVo icongroup;
    }

    public struct ContentMenuData
    {
        public string tag;
        public Object data;
    }
}
