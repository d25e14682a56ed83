// Stands in for the game's server: the shop, lottery and VIP tables it sells and draws from, the ones the game ships (Resources/Bin).
using System;
using System.Collections.Generic;
using System.IO;
using tdrStruct;
using tsf4g_tdr_csharp;

/// <summary>
/// Reads a shipped table once: a 140-byte head (the record count at 0, the size of one record at 4,
/// 0 when each takes what its load reads, and the record version at 8, little-endian), then the
/// records as each record's load reads them. A missing table has no records.
/// </summary>
public partial class GameServer
{
    private static readonly Dictionary<string, object> shopTables = new Dictionary<string, object>();

    internal static List<T> ShopTable<T>(string name) where T : tsf4g_csharp_interface, new()
    {
        lock (shopTables)
        {
            object table;
            if (shopTables.TryGetValue(name, out table))
            {
                return (List<T>)table;
            }
            List<T> records = new List<T>();
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "Bin", name + ".bytes");
            if (File.Exists(path))
            {
                byte[] bytes = File.ReadAllBytes(path);
                int count = BitConverter.ToInt32(bytes, 0);
                int unitSize = BitConverter.ToInt32(bytes, 4);
                uint cutVer = BitConverter.ToUInt32(bytes, 8);
                TdrReadBuf buf = new TdrReadBuf(ref bytes, bytes.Length);
                int offset = 140;
                for (int i = 0; i < count && buf.setposition(offset) == TdrError.ErrorType.TDR_NO_ERROR; i++)
                {
                    T record = new T();
                    if (record.load(ref buf, cutVer) != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        break;
                    }
                    records.Add(record);
                    offset = (unitSize > 0) ? offset + unitSize : buf.getUsedSize();
                }
            }
            shopTables[name] = records;
            return records;
        }
    }
}
