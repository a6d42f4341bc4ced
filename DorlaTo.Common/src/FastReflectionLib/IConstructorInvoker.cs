/*
 * Creates an object from an argument array, in the way a constructor call through reflection
 * would.
 */
namespace DorlaTo.Common.FastReflectionLib
{
    public interface IConstructorInvoker
    {
        object Invoke(params object[] parameters);
    }

}
