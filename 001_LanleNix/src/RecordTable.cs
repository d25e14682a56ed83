using tdrStruct;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One data table: the records of a table file in file order, each found by its key.
/// A table file is a 140-byte head, then the records one after another as the record's own
/// load reads them. The head holds, as little-endian 32-bit integers, the record count at 0,
/// the size of one record at 4 (0: each record takes what its load reads) and the record
/// version at 8 (0: the record's current version). A record's key is the first keySize bytes
/// of the record, a little-endian signed integer.
/// </summary>
public partial class RecordTable<T> where T : tsf4g_csharp_interface, new()
{
    private string name;
    private Hashtable mItemMap = new Hashtable();
    private List<T> lstItems = new List<T>();

    public RecordTable(string name)
    {
        this.name = name;
    }

    /// <summary>
    /// Reads every record of a table file. A record that fails to load ends the table there;
    /// a key seen twice keeps its first record.
    /// </summary>
    public bool LoadTdrBin(ref byte[] bytes, int keySize)
    {
        lstItems.Clear();
        mItemMap.Clear();
        return TdrBin.Read<T>(bytes, keySize, name, delegate(ulong key, T record)
        {
            lstItems.Add(record);
            if (!mItemMap.ContainsKey(key))
            {
                mItemMap.Add(key, record);
            }
        });
    }

    public int Count { get { return lstItems.Count; } }

    public T GetRecord(int idx)
    {
        return lstItems[idx];
    }

    public T FindRecord(int id)
    {
        // Widened as in MultiRecordTable: the Hashtable holds ulong keys.
        return FindRecord((ulong)id);
    }

    public T FindRecord(long id)
    {
        return FindRecord((ulong)id);
    }

    public T FindRecord(ulong id)
    {
        object record = mItemMap[id];
        if (record == null)
        {
            return default(T);
        }
        return (T)record;
    }

    public bool ContainsKey(int id)
    {
        return ContainsKey((ulong)id);
    }

    public bool ContainsKey(ulong id)
    {
        return mItemMap.ContainsKey(id);
    }
}
