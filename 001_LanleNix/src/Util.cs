using UnityEngine;

/// <summary>
/// Small helpers for the Java bridges and for reading GPU names.
/// </summary>
public static class Util
{
    /// <summary>
    /// A java.lang.String handed back as a Java object, as a C# string; null stays null.
    /// </summary>
    public static string AStringToCString(AndroidJavaObject jstring)
    {
        if (jstring == null)
        {
            return null;
        }
        return jstring.Call<string>("toString");
    }

    /// <summary>
    /// Reads the first run of decimal digits at or after index and leaves index just past it.
    /// Returns 0 (index at the end) when no digit follows.
    /// Example: ("mali-t760 mp8", 4) gives 760, index 9.
    /// </summary>
    public static int transferString2IntFrom(string text, ref int index)
    {
        if (text == null)
        {
            return 0;
        }
        if (index < 0)
        {
            index = 0;
        }
        while (index < text.Length && !char.IsDigit(text[index]))
        {
            index++;
        }
        int value = 0;
        while (index < text.Length && char.IsDigit(text[index]))
        {
            value = value * 10 + (text[index] - '0');
            index++;
        }
        return value;
    }
}
