/*
 * Source of a found resource. Members have no explicit values, so they number 0 to 6 in order, and
 * reordering changes those numbers.
 */
namespace DorlaTo.Model.ResModel
{
    /// <summary>
    /// 资源的来源：本组（班级空间）、公共、其他厂商，以及资源中心的公共、私有、其他、跨区资源
    /// </summary>
    public enum ResourceSearchType
    {
        GROUP,
        PUBLIC,
        OTHER,
        PublicRes,
        PrivateRes,
        OtherRes,
        overZone
    }
}
