/*
 * LINQ helpers: Distinct overloads that take equality as delegates by wrapping them in
 * DelegateComparer, and Descendants, which flattens a tree.
 */
using System.Collections.Generic;
using System;
using System.Linq;

namespace Jalrono.Util
{
    public static class IEnumerableExtension
    {
        public static IEnumerable<T> Distinct<T>(this IEnumerable<T> source, Func<T, T, bool> comparer)
        {
            return source.Distinct(new DelegateComparer<T>(comparer));
        }

        public static IEnumerable<T> Distinct<T>(this IEnumerable<T> source, Func<T, T, bool> comparer, Func<T, int> hashMethod)
        {
            return source.Distinct(new DelegateComparer<T>(comparer, hashMethod));
        }

        /// <summary>
        /// Lazy depth-first pre-order walk: a parent A with children B (which has child D) and C
        /// yields A, B, D, C; descendBy must return a non-null sequence and the graph must not
        /// loop.
        /// </summary>
        public static IEnumerable<T> Descendants<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> descendBy)
        {
            foreach (T value in source)
            {
                yield return value;
                foreach (T child in descendBy(value).Descendants(descendBy))
                {
                    yield return child;
                }
            }
        }
    }

    public class DelegateComparer<T> :
 IEqualityComparer<T>
    {
        private readonly Func<T, T, bool> _equals;
        private readonly Func<T, int> _getHashCode;

        public DelegateComparer(Func<T, T, bool> equals)
        {
            _equals = equals;
        }

        public DelegateComparer(Func<T, T, bool> equals, Func<T, int> getHashCode)
        {
            _equals = equals;
            _getHashCode = getHashCode;
        }

        public bool Equals(T a, T b)
        {
            return _equals(a, b);
        }

        public int GetHashCode(T a)
        {
            // Without a hash delegate the object's own hash code is used, so Distinct only calls
            // the equality delegate for items whose hash codes match.
            return _getHashCode == null ? a.GetHashCode() : _getHashCode(a);
        }
    }
}
