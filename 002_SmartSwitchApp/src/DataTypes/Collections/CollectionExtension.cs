using System;
using System.Collections.Generic;
using System.Linq;

namespace SmartSwitchApp.DataTypes.Collections;
public static class CollectionExtension
{
    /// <summary>
    /// Unsigned sum; an empty source gives 0, and overflow wraps silently because the arithmetic is
    /// unchecked by default.
    /// </summary>
    public static ulong Sum<TSource>(this IEnumerable<TSource> source, Func<TSource, ulong> summer)
    {
        ulong sum = 0L;
        foreach (TSource item in source)
        {
            sum += summer(item);
        }
        return sum;
    }
    /// <summary>
    /// Lets callers enumerate a null sequence as if it were empty.
    /// </summary>
    public static IEnumerable<T> OrEmptyIfNull<T>(this IEnumerable<T>? source)
    {
        return source ?? Enumerable.Empty<T>();
    }
}
