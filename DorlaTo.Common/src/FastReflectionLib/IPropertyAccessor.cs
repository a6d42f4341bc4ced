/*
 * Reads and writes one property on a given instance, passing values as object.
 */
namespace DorlaTo.Common.FastReflectionLib
{
    public interface IPropertyAccessor
    {
        object GetValue(object instance);

        void SetValue(object instance, object value);
    }

}
