using System;

namespace Wintellect.PowerCollections
{
    /// <summary>
    /// Delegate type for a predicate that takes two objects of type T and
    /// returns a boolean
    /// </summary>
    /// <param name="item1">The first item passed</param>
    /// <param name="item2">The second item passed</param>
    /// <returns>true or false</returns>
    public delegate bool BinaryPredicate<T>(T item1, T item2);
}
