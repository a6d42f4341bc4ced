namespace Wintellect.PowerCollections
{
    /// <summary>
    /// Specifies whether to insert new items ahead of or after existing equal items,
    /// replace them, or do nothing.
    /// </summary>
    enum DuplicatePolicy
    {
        /// <summary>Insert the new items ahead of existing equal items.</summary>
        InsertFirst,
        /// <summary>Insert the new items after existing equal items.</summary>
        InsertLast,
        /// <summary>Replace the first existing equal item with the new item.</summary>
        ReplaceFirst,
        /// <summary>Replace the last existing equal item with the new item.</summary>
        ReplaceLast,
        /// <summary>Do nothing if an equal item is already there.</summary>
        DoNothing
    }
}
