/*
 * Reads a field's value from the given instance and returns it boxed as object.
 */
namespace DorlaTo.Common.FastReflectionLib
{
    public interface IFieldAccessor
    {
        object GetValue(object instance);
    }

}
