/*
 * Metadata view for control-type exports; the property name must match
 * ControlTypeExportAttribute's for MEF to fill it.
 */
namespace DorlaTo.ICore.ITeach
{
    /// <summary>
    /// 教学控件类型导出的元数据
    /// </summary>
    public interface IControlTypeID
    {
        string ControlTypeID { get; }
    }
}
