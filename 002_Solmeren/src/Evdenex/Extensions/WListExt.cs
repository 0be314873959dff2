/*
 * List and int helpers: mapping, random picks and shuffling with UnityEngine.Random, counted loops
 * and iteration with index pairs.
 */
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

namespace Evdenex.ListExt
{
    public static class WListExt
    {
        public static List<TResult> Map<T, TResult>(this List<T> list, Func<T, TResult> map)
        {
            var res = new List<TResult>(list.Count);
            foreach (var item in list)
                res.Add(map(item));
            return res;
        }

        public static T GetRandomElement<T>(this List<T> list)
        {
            // The int overload of Random.Range excludes its max, so the index lies in 0..Count-1;
            // the OrDefault form covers lists that may be empty.
            return list[Random.Range(0, list.Count)];
        }

        public static T GetRandomElementOrDefault<T>(this List<T> list)
        {
            return list.Count == 0 ? default : list.GetRandomElement();
        }

        /// <summary>
        /// Calls act for every i from this up to, but not including, end.
        /// </summary>
        public static void Until(this int start, int end, Action<int> act)
        {
            for (var i = start; i < end; i++)
                act(i);
        }

        public static void Shuffle<T>(this List<T> list)
        {
            // Walks from the end, swapping each position i with a random j in 0..i; for three
            // items, i = 2 picks from 0..2, then i = 1 from 0..1.
            for (var i = list.Count - 1; i > 0; i--)
            {
                var j = Random.Range(0, i + 1);
                (list[i], list[j]) = (list[j], list[i]);
            }
        }

        /// <summary>
        /// A new list of the first count items.
        /// </summary>
        public static List<T> GetRange<T>(this List<T> list, int count)
        {
            // The count is capped at the list's length, so asking for 5 from 3 items gives all 3.
            return list.GetRange(0, Math.Min(count, list.Count));
        }

        public static void Do<T>(this List<T> list, Action<T, int> act)
        {
            for (var i = 0; i < list.Count; i++)
                act(list[i], i);
        }

        public static IEnumerable<(T, int)> Iter<T>(this List<T> list)
        {
            // Lazy: each step reads Count and the item again, so changes made to the list mid-loop
            // are seen.
            for (var i = 0; i < list.Count; i++)
                yield return (list[i], i);
        }
    }
}
