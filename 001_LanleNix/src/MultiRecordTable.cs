/*
 * Groups the records of a binary table by their 64-bit key, so each key maps to a list of records.
 * LoadTable fetches the resource bytes and hands them to LoadTdrBin. LoadTdrBin fills a Hashtable
 * for key lookup and a list that keeps the keys in first-seen order, and both hold the same List
 * instances. Lookups go by position through GetRecord or by key through FindRecord and
 * ContainsKey.
 */
using tdrStruct;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class MultiRecordTable<T> where T : tsf4g_csharp_interface, new()
{
    private const int _headsize = 140;

    public string Name { get { return name; } }
    private string name;
    private Hashtable mItemMap = new Hashtable();

    public MultiRecordTable(string name)
    {
        this.name = name;
    }

    /// <summary>
    /// Logs an error and returns null when the resource cannot be loaded; otherwise the table is
    /// named after the resource file.
    /// </summary>
    public static MultiRecordTable<K> LoadTable<K>(string resourceFileName, int keySize) where K : tsf4g_csharp_interface, new()
    {
        TextAsset bin = FResourceMgr.Instance.LoadXmlBin(resourceFileName);
        if (bin != null)
        {
            byte[] bytes = bin.bytes;
            MultiRecordTable<K> table = new MultiRecordTable<K>(resourceFileName);
            table.LoadTdrBin(ref bytes, keySize);
            return table;
        }
        FDebug.LogError("TableData.LoadTable: load table error. table name=" + resourceFileName);
        return null;
    }

    /// <summary>
    /// Holds the same lists as the values in mItemMap, in the order their keys first appeared;
    /// GetRecord indexes into it.
    /// </summary>
    private List<List<T>> lstItems = new List<List<T>>();

    /// <summary>
    /// Reads a table file as RecordTable does; the records of one key make one entry, in the
    /// order the keys first appear.
    /// </summary>
    public bool LoadTdrBin(ref byte[] bytes, int keySize)
    {
        // Both collections are cleared so a reload does not mix in records from an earlier load.
        lstItems.Clear();
        mItemMap.Clear();
        return TdrBin.Read<T>(bytes, keySize, name, delegate(ulong key, T record)
        {
            // The Hashtable indexer yields null for an unseen key, so that key's first record
            // creates its list; keys 5, 3, 5 give lstItems [[r1, r3], [r2]].
            List<T> items = (List<T>)mItemMap[key];
            if (items == null)
            {
                items = new List<T>();
                mItemMap.Add(key, items);
                lstItems.Add(items);
            }
            items.Add(record);
        });
    }
    public int Count{ get { return lstItems.Count; } }

    public List<T> GetRecord(int idx)
    {
        return lstItems[idx];
    }

    public List<T> FindRecord(int id)
    {
        // The cast is needed because the map's keys are boxed ulong values, and a boxed int would
        // never equal them.
        return FindRecord((ulong)id);
    }

	public bool ContainsKey(int id)
	{
		return ContainsKey((ulong)id);
	}


	public bool ContainsKey( ulong id )
	{
		return mItemMap.ContainsKey(id);
	}

    public List<T> FindRecord(ulong id)
    {
        // Returns null, not an empty list, for an absent key.
        if (mItemMap.ContainsKey(id))
            return (List<T>)mItemMap[id];
        return null;
    }
}
