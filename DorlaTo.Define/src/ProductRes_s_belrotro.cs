namespace DorlaTo.Define
{
    /// <summary>
    /// Identical to student common. It exists so the belrotro key resolves to its own type.
    /// </summary>
    public class ProductRes_s_belrotro : ProductRes_s_common
    {}
}
