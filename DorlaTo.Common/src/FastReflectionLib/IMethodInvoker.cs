namespace DorlaTo.Common.FastReflectionLib
{
    /// <summary>
    /// A dynamic method invoker.
    /// </summary>
    public interface IMethodInvoker
    {
        /// <summary>
        /// Invokes this method against an instance with the given parameters.
        /// </summary>
        /// <param name="instance"> The instance being invoked. </param>
        /// <param name="parameters"> The method parameters being used in the invocation. </param>
        /// <returns> an object containing the return value of the method, null when void. </returns>
        object Invoke(object instance, params object[] parameters);
    }

}
