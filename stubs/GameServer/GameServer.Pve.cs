// Stands in for the game's server: the data records its PVE level, challenge, crusade, alarm and bounty answers read, from the tables the game ships (Resources/Bin beside the program).
using System;
using System.Collections.Generic;
using System.IO;
using tsf4g_tdr_csharp;

public partial class GameServer
{
    private static readonly Dictionary<string, object> tables = new Dictionary<string, object>();

    /// <summary>
    /// The records of a table file, in file order: a 140-byte head (record count at 0, record size
    /// at 4, 0 for what each load reads, record version at 8), then each record as its load reads
    /// it. A missing file has no records.
    /// </summary>
    internal static List<T> Table<T>(string name) where T : tdrStruct.tsf4g_csharp_interface, new()
    {
        lock (tables)
        {
            object found;
            if (tables.TryGetValue(name, out found))
            {
                return (List<T>)found;
            }
            List<T> records = new List<T>();
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Bin", name + ".bytes");
            if (File.Exists(path))
            {
                byte[] bytes = File.ReadAllBytes(path);
                int count = BitConverter.ToInt32(bytes, 0);
                int size = BitConverter.ToInt32(bytes, 4);
                uint version = BitConverter.ToUInt32(bytes, 8);
                TdrReadBuf buf = new TdrReadBuf(ref bytes, bytes.Length);
                int offset = 140;
                for (int i = 0; i < count && buf.setposition(offset) == TdrError.ErrorType.TDR_NO_ERROR; i++)
                {
                    T record = new T();
                    if (record.load(ref buf, version) != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        break;
                    }
                    records.Add(record);
                    offset = size > 0 ? offset + size : buf.getUsedSize();
                }
            }
            tables.Add(name, records);
            return records;
        }
    }
}
