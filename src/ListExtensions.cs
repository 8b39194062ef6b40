/*
 * Adds guarded access to the ends of a List, where Last, SetLast and RemoveLast count positions
 * from the end, plus emptiness and membership checks and a random pick. Many guards go through
 * IsEmpty, which counts null as empty, so null and empty lists throw the same
 * NullReferenceException.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public static class ListExtensions
{
    public static bool IsEmpty<T>(this List<T> list)
    {
        return list == null || list.Count == 0;
    }
    public static bool IsNotEmpty<T>(this List<T> list)
    {
        return list != null && list.Count > 0;
    }

    public static void AddToFront<T>(this List<T> list, T item)
    {
        if (list == null)
        {
            list = new List<T>();
        }

        // Insert at 0 shifts each existing item up one index, so [a, b] becomes [x, a, b]; the
        // cost grows with list length.
        list.Insert(0, item);
    }

    public static T Last<T>(this List<T> list)
    {
        if (list.IsEmpty())
        {
            throw new NullReferenceException("Cannot return an item from an empty list");
        }

        return list[list.Count - 1];
    }

    public static void SetLast<T>(this List<T> list, T val)
    {
        if (list.IsEmpty())
        {
            throw new NullReferenceException("Cannot return an item from an empty list");
        }

        list[list.Count - 1] = val;
    }

    public static void RemoveLast<T>(this List<T> list)
    {
        if (list.IsEmpty())
        {
            throw new NullReferenceException("Cannot remove an item in an already empty list");
        }

        list.RemoveAt(list.Count - 1);
    }

    public static void RemoveLast<T>(this List<T> list, int index)
    {
        if (list.IsEmpty())
        {
            throw new NullReferenceException("Cannot remove an item in an already empty list");
        }
        if (index < 0 || index >= list.Count)
        {
            throw new Exception("Cannot remove an item with an index or greather than list count");
        }

        // index counts back from the end: 0 removes the last item, and in a list of 5, index 1
        // removes position 3.
        list.RemoveAt(list.Count - (1 + index));
    }

    public static bool NotContains<T>(this List<T> list, T obj)
    {
        if (list.IsEmpty())
        {
            throw new NullReferenceException("An item Cannot be (not contain) in an empty list");
        }

        // Throws on an empty or null list instead of answering true; NotContainsOrIsEmpty below
        // returns true in that case.
        return !list.Contains(obj);
    }

    public static bool NotContainsOrIsEmpty<T>(this List<T> list, T obj)
    {
        if (list.IsEmpty())
        {
            return true;
        }

        return !list.Contains(obj);
    }



    public static T Last<T>(this List<T> list, int index)
    {
        if (list.IsEmpty())
        {
            throw new NullReferenceException("Cannot return an item from an empty list");
        }
        if (index < 0 || index >= list.Count)
        {
            throw new Exception("Cannot return an item with index or greather than list count");
        }

        return list[list.Count - (1 + index)];
    }

    public static void Last<T>(this List<T> list, int index, T val)
    {
        // Checks null directly rather than through IsEmpty, so an empty list instead fails the
        // range check and throws a plain Exception.
        if (list == null)
        {
            throw new NullReferenceException("Cannot add an item in a null list");
        }
        if (index < 0 || index >= list.Count)
        {
            throw new Exception("Cannot insert an item with an index equal or greather than list count");
        }

        list[list.Count - (1 + index)] = val;
    }



    public static T First<T>(this List<T> list)
    {
        if (list.IsEmpty())
        {
            throw new NullReferenceException("Cannot return an item from an empty list");
        }

        return list[0];
    }

    public static T RandomItem<T>(this IList<T> list)
    {
        if (list.Count == 0)
        {
            throw new IndexOutOfRangeException("Cannot select a random item from an empty list");
        }

        // The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
        // Count - 1. Taking IList lets arrays use it too.
        return list[UnityEngine.Random.Range(0, list.Count)];
    }


}
