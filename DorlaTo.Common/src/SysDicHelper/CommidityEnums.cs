/*
 * Holds long-based enums for stored codes; SysDicHelper casts commidityType.multimediaBook, 2, to
 * int to look up its sys_dic name.
 */
namespace DorlaTo.Common.SysDicHelper
{
    /// <summary>
    /// 商品类型（commidity.com_type，也是sys_dic的id）
    /// </summary>
    public enum commidityType : long
    {
        multimediaBook = 2
    }

    /// <summary>
    /// 上架类型（commidity.shelf_type；平台上架的为0）
    /// </summary>
    public enum commidityShelfType : long
    {
        personal = 1
    }

    /// <summary>
    /// 保存到书架的状态（commidity.SetDataSave2ShelfStatus；已保存为0）
    /// </summary>
    public enum dataSave2ShelfStatus : long
    {
        notSave = 1
    }
}
