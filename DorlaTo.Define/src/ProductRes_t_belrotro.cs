namespace DorlaTo.Define
{
    /// <summary>
    /// Identical to teacher common. It exists so the belrotro key resolves to its own type.
    /// </summary>
    public class ProductRes_t_belrotro : ProductRes_t_common
    {}
}
