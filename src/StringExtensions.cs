/*
 * Treats null and zero-length strings alike as empty; whitespace is not empty.
 */
using UnityEngine;

public static class StringExtensions
{
    public static bool IsEmpty(this string str)
    {
        return str == null || str.Length == 0;
    }
}
