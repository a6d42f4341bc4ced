/*
 * Produces a TValue for a key; what gets built is up to each implementer.
 */
namespace DorlaTo.Common.FastReflectionLib
{
    public interface IFastReflectionFactory<TKey, TValue>
    {
        TValue Create(TKey key);
    }

}
