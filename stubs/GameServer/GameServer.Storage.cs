// Stands in for the game's server: the weapon, item and mercenary tables its storage answers read, the ones the game ships (Resources/Bin).
using System;
using System.Collections.Generic;
using System.IO;
using tsf4g_tdr_csharp;

public partial class GameServer
{
    private static readonly Dictionary<string, object> storageTables = new Dictionary<string, object>();

    /// <summary>
    /// The first record of a shipped table that matches, or null. A table is read once: a 140-byte
    /// head (the record count at 0, the size of one record at 4, 0 when each takes what its load
    /// reads, and the record version at 8), then the records; a missing table has none.
    /// </summary>
    internal static T StorageRecord<T>(string name, Predicate<T> match) where T : class, tdrStruct.tsf4g_csharp_interface, new()
    {
        List<T> records;
        lock (storageTables)
        {
            object table;
            if (storageTables.TryGetValue(name, out table))
            {
                records = (List<T>)table;
            }
            else
            {
                records = new List<T>();
                string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Bin", name + ".bytes");
                byte[] bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
                int count = (bytes.Length >= 140) ? BitConverter.ToInt32(bytes, 0) : 0;
                int unitSize = (count > 0) ? BitConverter.ToInt32(bytes, 4) : 0;
                TdrReadBuf buf = new TdrReadBuf(ref bytes, bytes.Length);
                int offset = 140;
                for (int i = 0; i < count && buf.setposition(offset) == TdrError.ErrorType.TDR_NO_ERROR; i++)
                {
                    T record = new T();
                    if (record.load(ref buf, BitConverter.ToUInt32(bytes, 8)) != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        break;
                    }
                    records.Add(record);
                    offset = (unitSize > 0) ? offset + unitSize : buf.getUsedSize();
                }
                storageTables.Add(name, records);
            }
        }
        return records.Find(match);
    }
}
