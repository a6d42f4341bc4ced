/*
 * Lists the product kinds; each member name is used exactly as spelled, as a method suffix.
 */
namespace DorlaTo.Define
{
    /// <summary>
    /// 应用产品类型。成员名即方法后缀（Init_teacher），拼写须一致
    /// </summary>
    public enum ProductType
    {
        student,
        sPad,
        teacher,
        localteachs,
        resPlatform,
        OrgManager,
        Reader,
        Ebag,
        Pad
    }
}
