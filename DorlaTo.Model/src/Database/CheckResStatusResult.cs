/*
 * Reply of a resource purchase-status query; callers read the flag from the first element of
 * result.
 */
namespace DorlaTo.Model.Database
{
    /// <summary>
    /// 资源购买状态的查询结果：result[0].info为是否已购买该厂商的资源
    /// </summary>
    public class CheckResStatusResult
    {
        public ResStatusInfo[] result { get; set; }
    }

    public class ResStatusInfo
    {
        public bool info { get; set; }
    }
}
