using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
    /// A new collection of copies of the items, so changes to the copies leave the source as it
    /// was.
    /// </summary>
    public static ObservableCollection<T> Clone<T>(this ObservableCollection<T> source) where T : ICloneable
    {
        return new ObservableCollection<T>(source.Select(item => (T)item.Clone()));
    }

    /// <summary>
    /// Lets callers enumerate a null sequence as if it were empty.
    /// </summary>
    public static IEnumerable<T> OrEmptyIfNull<T>(this IEnumerable<T>? source)
    {
        return source ?? Enumerable.Empty<T>();
    }
}
