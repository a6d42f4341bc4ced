/*
 * MEF export attribute for teaching control types. The base constructor fixes the contract to
 * ITeachControlType. MetadataAttribute publishes ControlTypeID as export metadata, which importers
 * can read through IControlTypeID. Inherited is false, so each control class must carry the
 * attribute itself.
 */
using System;
using System.ComponentModel.Composition;
using DorlaTo.ICore.ITeach;

namespace DorlaTo.ICore.Attribute
{
    /// <summary>
    /// 把教学控件类型按ITeachControlType导出到MEF目录，ControlTypeID作为元数据（IControlTypeID）
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class ControlTypeExportAttribute : ExportAttribute, IControlTypeID
    {
        public ControlTypeExportAttribute()
            : base(typeof(ITeachControlType))
        {
        }

        /// <summary>
        /// 控件类型ID
        /// </summary>
        public string ControlTypeID { get; set; }
    }
}
