/*
 * Tabs of the resource center, also used as search scopes.
 */
namespace DorlaTo.Read.ResourceManager
{
    /// <summary>
    /// 资源中心的页签：我的资源、公共资源、第三方资源、共建共享资源
    /// </summary>
    public enum ResourceViewType
    {
        LOCAL,
        PUBLIC,
        OTHER,
        SHARE
    }
}
