using tdrStruct;
using UnityEngine;

/// <summary>
/// Loading a table by name, through FResourceMgr.LoadXmlBin: from the xmlbin asset bundles in
/// bundle mode, else from Resources "Bin/&lt;name&gt;". Kept apart from the table itself, which
/// reads bytes from anywhere.
/// </summary>
public partial class RecordTable<T> where T : tsf4g_csharp_interface, new()
{
    /// <summary>
    /// Logs and returns null when the resource is missing; a loaded table is named after its
    /// resource file.
    /// </summary>
    public static RecordTable<K> LoadTable<K>(string resourceFileName, int keySize) where K : tsf4g_csharp_interface, new()
    {
        TextAsset bin = FResourceMgr.Instance.LoadXmlBin(resourceFileName);
        if (bin != null)
        {
            byte[] bytes = bin.bytes;
            RecordTable<K> table = new RecordTable<K>(resourceFileName);
            table.LoadTdrBin(ref bytes, keySize);
            return table;
        }
        FDebug.LogError("TableData.LoadTable: load table error. table name=" + resourceFileName);
        return null;
    }
}
