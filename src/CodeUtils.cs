/*
 * Offers a shared stopwatch, where BeginLogTime records a start that every later LogMethodTime
 * measures from, plus reflection lookups that clear the editor console and read the Mono runtime's
 * display name.
 */
using System;
using System.Reflection;
using UnityEngine;

public static class CodeUtils
{      
    private static float timeRecorded;
    static float startTime = 0;

    public static void BeginLogTime()
    {
        startTime = Time.realtimeSinceStartup;
    }

    public static void LogMethodTime(string txt)
    {
        float endTime = Time.realtimeSinceStartup;
        float difference = endTime - startTime;

        // startTime is not reset here, so with BeginLogTime at 2.0 s, logs at 2.5 s and 3.0 s
        // print 0.5 and 1.0.
        timeRecorded += difference;

        Debug.Log(string.Format("{0} in ({1})", txt, difference));

    }

    public static void ClearConsole()
    {
        // Resolves to null outside the editor, where that assembly isn't loaded, so the method
        // then does nothing.
        Type type = Type.GetType("UnityEditorInternal.LogEntries,UnityEditor.dll");
        if (type == null)
            return;
        MethodInfo info = type.GetMethod("Clear", BindingFlags.Static | BindingFlags.Public);
        if (info != null)
            info.Invoke(null, null);
    }

    public static string GetMonoVersion()
    {
        Type type = Type.GetType("Mono.Runtime");
        if (type != null)
        {
            MethodInfo monoDisplayName = type.GetMethod("GetDisplayName", BindingFlags.NonPublic | BindingFlags.Static);
            if (monoDisplayName != null)
                return (string)monoDisplayName.Invoke(null, null);
        }

        return "no mono version found";
    }
}
