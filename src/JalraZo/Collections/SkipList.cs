using System;

namespace JalraZo.Collections
{
    #region delegates

    #region binary predicate
    /// <summary>
    /// C5.BinaryPredicate[T]
    /// </summary>
    /// <typeparam name="T">
    /// C5.Type of arguments
    /// </typeparam>
    /// <param name="item1">
    /// C5.First argument
    /// </param>
    /// <param name="item2">
    /// C5.Second argument
    /// </param>
    /// <returns>
    /// C5.True if the predicate is satisfied, false otherwise
    /// </returns>
    public delegate bool BinaryPredicate<T>(T item1, T item2);
    #endregion

    #endregion

    #region DuplicatePolicy
    internal enum DuplicatePolicy
    {
        InsertFirst,
        InsertLast,
        ReplaceFirst,
        ReplaceLast,
        DoNothing
    }
    #endregion
}
