// Stand-in for UniLinq (the LINQ-to-Objects clone for Unity AOT): the query methods the game calls, handed on to System.Linq.
using System;
using System.Collections.Generic;
using SysLinq = System.Linq;

namespace UniLinq
{
    /// <summary>
    /// Query methods under UniLinq's name. Each hands on to System.Linq.Enumerable, so the ordered and grouped
    /// results are System.Linq's own types and chain with ThenBy/ThenByDescending below.
    /// </summary>
    public static class Enumerable
    {
        /// <summary>
        /// Passes each query to System.Linq.Enumerable with the same arguments and adds no checks
        /// of its own, so nulls, empty sources and timing follow System.Linq. Where, Select, Take,
        /// Reverse, Concat and the orderings run only when enumerated, while the other methods run
        /// at once. First, Last and the value-type Max and Min throw InvalidOperationException on
        /// an empty source, and the OrDefault forms give default instead. The sorts return
        /// System.Linq.IOrderedEnumerable rather than UniLinq's own ordered type, so ThenBy here
        /// takes only System.Linq's ordered results.
        /// </summary>
        public static IEnumerable<TSource> Where<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            return SysLinq.Enumerable.Where(source, predicate);
        }

        public static IEnumerable<TSource> Where<TSource>(this IEnumerable<TSource> source, Func<TSource, int, bool> predicate)
        {
            return SysLinq.Enumerable.Where(source, predicate);
        }

        public static IEnumerable<TResult> Select<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector)
        {
            return SysLinq.Enumerable.Select(source, selector);
        }

        public static IEnumerable<TResult> Select<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, int, TResult> selector)
        {
            return SysLinq.Enumerable.Select(source, selector);
        }

        public static TSource First<TSource>(this IEnumerable<TSource> source)
        {
            return SysLinq.Enumerable.First(source);
        }

        public static TSource First<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            return SysLinq.Enumerable.First(source, predicate);
        }

        public static TSource FirstOrDefault<TSource>(this IEnumerable<TSource> source)
        {
            return SysLinq.Enumerable.FirstOrDefault(source);
        }

        public static TSource FirstOrDefault<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            return SysLinq.Enumerable.FirstOrDefault(source, predicate);
        }

        public static TSource Last<TSource>(this IEnumerable<TSource> source)
        {
            return SysLinq.Enumerable.Last(source);
        }

        public static TSource Last<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            return SysLinq.Enumerable.Last(source, predicate);
        }

        public static TSource LastOrDefault<TSource>(this IEnumerable<TSource> source)
        {
            return SysLinq.Enumerable.LastOrDefault(source);
        }

        public static TSource LastOrDefault<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            return SysLinq.Enumerable.LastOrDefault(source, predicate);
        }

        public static SysLinq.IOrderedEnumerable<TSource> OrderBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            return SysLinq.Enumerable.OrderBy(source, keySelector);
        }

        public static SysLinq.IOrderedEnumerable<TSource> OrderBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IComparer<TKey> comparer)
        {
            return SysLinq.Enumerable.OrderBy(source, keySelector, comparer);
        }

        public static SysLinq.IOrderedEnumerable<TSource> OrderByDescending<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            return SysLinq.Enumerable.OrderByDescending(source, keySelector);
        }

        public static SysLinq.IOrderedEnumerable<TSource> OrderByDescending<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IComparer<TKey> comparer)
        {
            return SysLinq.Enumerable.OrderByDescending(source, keySelector, comparer);
        }

        public static SysLinq.IOrderedEnumerable<TSource> ThenBy<TSource, TKey>(this SysLinq.IOrderedEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            return SysLinq.Enumerable.ThenBy(source, keySelector);
        }

        public static SysLinq.IOrderedEnumerable<TSource> ThenBy<TSource, TKey>(this SysLinq.IOrderedEnumerable<TSource> source, Func<TSource, TKey> keySelector, IComparer<TKey> comparer)
        {
            return SysLinq.Enumerable.ThenBy(source, keySelector, comparer);
        }

        public static SysLinq.IOrderedEnumerable<TSource> ThenByDescending<TSource, TKey>(this SysLinq.IOrderedEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            return SysLinq.Enumerable.ThenByDescending(source, keySelector);
        }

        public static SysLinq.IOrderedEnumerable<TSource> ThenByDescending<TSource, TKey>(this SysLinq.IOrderedEnumerable<TSource> source, Func<TSource, TKey> keySelector, IComparer<TKey> comparer)
        {
            return SysLinq.Enumerable.ThenByDescending(source, keySelector, comparer);
        }

        public static List<TSource> ToList<TSource>(this IEnumerable<TSource> source)
        {
            return SysLinq.Enumerable.ToList(source);
        }

        public static TSource[] ToArray<TSource>(this IEnumerable<TSource> source)
        {
            return SysLinq.Enumerable.ToArray(source);
        }

        public static bool Any<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            return SysLinq.Enumerable.Any(source, predicate);
        }

        public static bool All<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            return SysLinq.Enumerable.All(source, predicate);
        }

        public static int Count<TSource>(this IEnumerable<TSource> source)
        {
            return SysLinq.Enumerable.Count(source);
        }

        public static int Count<TSource>(this IEnumerable<TSource> source, Func<TSource, bool> predicate)
        {
            return SysLinq.Enumerable.Count(source, predicate);
        }

        public static bool Contains<TSource>(this IEnumerable<TSource> source, TSource value)
        {
            return SysLinq.Enumerable.Contains(source, value);
        }

        public static bool Contains<TSource>(this IEnumerable<TSource> source, TSource value, IEqualityComparer<TSource> comparer)
        {
            return SysLinq.Enumerable.Contains(source, value, comparer);
        }

        public static IEnumerable<TSource> Take<TSource>(this IEnumerable<TSource> source, int count)
        {
            return SysLinq.Enumerable.Take(source, count);
        }

        public static IEnumerable<TSource> Reverse<TSource>(this IEnumerable<TSource> source)
        {
            return SysLinq.Enumerable.Reverse(source);
        }

        public static IEnumerable<TSource> Concat<TSource>(this IEnumerable<TSource> first, IEnumerable<TSource> second)
        {
            return SysLinq.Enumerable.Concat(first, second);
        }

        public static int Sum(this IEnumerable<int> source)
        {
            return SysLinq.Enumerable.Sum(source);
        }

        public static long Sum(this IEnumerable<long> source)
        {
            return SysLinq.Enumerable.Sum(source);
        }

        public static float Sum(this IEnumerable<float> source)
        {
            return SysLinq.Enumerable.Sum(source);
        }

        public static double Sum(this IEnumerable<double> source)
        {
            return SysLinq.Enumerable.Sum(source);
        }

        public static int Sum<TSource>(this IEnumerable<TSource> source, Func<TSource, int> selector)
        {
            return SysLinq.Enumerable.Sum(source, selector);
        }

        public static long Sum<TSource>(this IEnumerable<TSource> source, Func<TSource, long> selector)
        {
            return SysLinq.Enumerable.Sum(source, selector);
        }

        public static float Sum<TSource>(this IEnumerable<TSource> source, Func<TSource, float> selector)
        {
            return SysLinq.Enumerable.Sum(source, selector);
        }

        public static double Sum<TSource>(this IEnumerable<TSource> source, Func<TSource, double> selector)
        {
            return SysLinq.Enumerable.Sum(source, selector);
        }

        public static int Max(this IEnumerable<int> source)
        {
            return SysLinq.Enumerable.Max(source);
        }

        public static long Max(this IEnumerable<long> source)
        {
            return SysLinq.Enumerable.Max(source);
        }

        public static float Max(this IEnumerable<float> source)
        {
            return SysLinq.Enumerable.Max(source);
        }

        public static double Max(this IEnumerable<double> source)
        {
            return SysLinq.Enumerable.Max(source);
        }

        public static int Max<TSource>(this IEnumerable<TSource> source, Func<TSource, int> selector)
        {
            return SysLinq.Enumerable.Max(source, selector);
        }

        public static long Max<TSource>(this IEnumerable<TSource> source, Func<TSource, long> selector)
        {
            return SysLinq.Enumerable.Max(source, selector);
        }

        public static float Max<TSource>(this IEnumerable<TSource> source, Func<TSource, float> selector)
        {
            return SysLinq.Enumerable.Max(source, selector);
        }

        public static double Max<TSource>(this IEnumerable<TSource> source, Func<TSource, double> selector)
        {
            return SysLinq.Enumerable.Max(source, selector);
        }

        public static TResult Max<TSource, TResult>(this IEnumerable<TSource> source, Func<TSource, TResult> selector)
        {
            return SysLinq.Enumerable.Max(source, selector);
        }

        public static int Min(this IEnumerable<int> source)
        {
            return SysLinq.Enumerable.Min(source);
        }

        public static long Min(this IEnumerable<long> source)
        {
            return SysLinq.Enumerable.Min(source);
        }

        public static float Min(this IEnumerable<float> source)
        {
            return SysLinq.Enumerable.Min(source);
        }

        public static double Min(this IEnumerable<double> source)
        {
            return SysLinq.Enumerable.Min(source);
        }

        public static int Min<TSource>(this IEnumerable<TSource> source, Func<TSource, int> selector)
        {
            return SysLinq.Enumerable.Min(source, selector);
        }

        public static long Min<TSource>(this IEnumerable<TSource> source, Func<TSource, long> selector)
        {
            return SysLinq.Enumerable.Min(source, selector);
        }

        public static float Min<TSource>(this IEnumerable<TSource> source, Func<TSource, float> selector)
        {
            return SysLinq.Enumerable.Min(source, selector);
        }

        public static double Min<TSource>(this IEnumerable<TSource> source, Func<TSource, double> selector)
        {
            return SysLinq.Enumerable.Min(source, selector);
        }
    }
}
