/*
 * Provides ToArray and a predicate FirstOrDefault. Both throw ArgumentNullException for a null
 * source.
 */
using System;
using System.Collections.Generic;

namespace VelmeTro.Framework.LinqEmulation
{
    /// <summary>
    /// The few sequence operations the framework uses, as extension methods on IEnumerable&lt;T&gt;.
    /// </summary>
    public static class IEnumerableOfTExtensionMethods
    {
        public static T[] ToArray<T>(this IEnumerable<T> source)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            // The sequence is enumerated once into a List, which then yields the array.
            return new List<T>(source).ToArray();
        }

        public static T FirstOrDefault<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            foreach (T item in source)
            {
                if (predicate(item))
                    return item;
            }
            // No match gives default(T): null for references, 0 for numbers, which cannot be told
            // apart from a matching default.
            return default(T);
        }
    }
}
