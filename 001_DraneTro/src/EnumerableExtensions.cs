/*
 * ExceptAll lazily drops every element equal to the given value using static object.Equals, so
 * null elements and a null value compare without throwing.
 */
using System.Collections.Generic;
using System.Linq;

namespace DraneTro
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<T> ExceptAll<T>(this IEnumerable<T> enumerable, T value)
        {
            return enumerable.Where(v => !Equals(v, value));
        }
    }
}
