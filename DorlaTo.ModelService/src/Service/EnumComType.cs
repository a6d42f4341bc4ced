/*
 * Commodity type codes; the enum is long-based, so values compare directly with a long com_type.
 */
namespace DorlaTo.ModelService.Service
{
    /// <summary>
    /// 商品类型（commidity.com_type），与ActionFactory的类型号相同
    /// </summary>
    public enum EnumComType : long
    {
        返回多媒体教材列表 = 1,
        返回多媒体书模型列表 = 2,
        返回扩展资源列表 = 3,
        返回教学评价列表 = 24,
        教学平台项目 = 1000
    }
}
