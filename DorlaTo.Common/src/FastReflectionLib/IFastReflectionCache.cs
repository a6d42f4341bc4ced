/*
 * Returns the value held for a key; each implementation decides how values are stored.
 */
namespace DorlaTo.Common.FastReflectionLib
{
    public interface IFastReflectionCache<TKey, TValue>
    {
        TValue Get(TKey key);
    }

}
