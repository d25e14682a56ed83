/*
 * Flattens a string dictionary into "key:value;" pairs in enumeration order, so {a:1, b:2} becomes
 * "a:1;b:2;" and an empty dictionary gives an empty string. No character inside keys or values is
 * escaped. BaseType holds one-character type codes as static fields.
 */
using System.Collections.Generic;

public class BaseType
{
    public static char _Bool = 'b';
    public static char _Char = 'c';
    public static char _UChar = 'C';
    public static char _Int = 'i';
    public static char _UInt = 'I';
    public static char _Long = 'l';
    public static char _ULong = 'L';
    public static char _Float = 'f';
    public static char _Double = 'd';
    public static char _String = 's';
}

public class MapSerializer
{
    public static string DictionaryToString(Dictionary<string, string> dic)
    {
        System.IO.MemoryStream stream = new System.IO.MemoryStream();
        System.IO.StreamWriter writer = new System.IO.StreamWriter(stream);

        foreach (KeyValuePair<string, string> pairs in dic)
        {
            writer.Write(pairs.Key);
            writer.Write(':');
            writer.Write(pairs.Value);
            writer.Write(';');
        }

        // Flushing before ToArray is needed; otherwise characters still buffered in the writer
        // would be missing from the result.
        writer.Flush();

        byte[] buf = stream.ToArray();

        string result = System.Text.Encoding.Default.GetString(buf);

        writer.Close();
        stream.Close();

        return result;
    }
}
