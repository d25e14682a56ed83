using System;
using UnityEngine;

/// <summary>
/// PlayerPrefs for the kinds it lacks. A bool is kept as the int 1 or 0; an int array as one
/// comma-separated string. A key never set reads as false or as an empty array.
/// </summary>
public static class PlayerPrefsEX
{
    public static bool GetBool(string key)
    {
        return PlayerPrefs.GetInt(key, 0) != 0;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public static int[] GetIntArray(string key)
    {
        string text = PlayerPrefs.GetString(key, string.Empty);
        if (string.IsNullOrEmpty(text))
        {
            return new int[0];
        }
        string[] parts = text.Split(',');
        int[] values = new int[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            int.TryParse(parts[i], out values[i]);
        }
        return values;
    }

    public static void SetIntArray(string key, int[] values)
    {
        if (values == null)
        {
            return;
        }
        string[] parts = new string[values.Length];
        for (int i = 0; i < values.Length; i++)
        {
            parts[i] = values[i].ToString();
        }
        PlayerPrefs.SetString(key, string.Join(",", parts));
    }
}
