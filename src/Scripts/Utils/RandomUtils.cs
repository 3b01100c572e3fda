/*
 * Random picks using Unity's Random. GetRand returns one element, or the default value for a null
 * or empty list. RandomForeach visits each element once in random order and stops as soon as the
 * callback returns true.
 */
using System;
using System.Collections.Generic;

public static class RandomUtils
{
    public static T GetRand<T>(List<T> list)
    {
        if (list == null || list.Count == 0)
        {
            return default(T);
        }
        // The integer Range excludes its upper bound, so the index stays below Count.
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    public static void RandomForeach<T>(List<T> list, Func<T, bool> cb)
    {
        // Works on a copy, so the caller's list is left unchanged.
        var items = new List<T>(list);
        while (items.Count > 0)
        {
            int i = UnityEngine.Random.Range(0, items.Count);
            var item = items[i];
            items.RemoveAt(i);
            if (cb(item))
            {
                return;
            }
        }
    }
}
