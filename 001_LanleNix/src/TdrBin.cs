/*
 * Loads a binary table: the 140-byte head supplies the record count, the record size and a
 * version, then for each record the first keySize bytes give its key and a new record loads itself
 * from the same buffer at that version before onRecord gets both. The first short or failing
 * record logs, stops the loop and returns false, after the earlier records have already gone to
 * onRecord.
 */
using tdrStruct;
using tsf4g_tdr_csharp;
using System;
using UnityEngine;

/// <summary>
/// Reads the records of a table file (the layout RecordTable describes) through each record's
/// own load.
/// </summary>
public static class TdrBin
{
    public const int HEAD_SIZE = 140;

    public static bool Read<K>(byte[] bytes, int keySize, string tableName, Action<ulong, K> onRecord) where K : tsf4g_csharp_interface, new()
    {
        if (bytes == null || bytes.Length < HEAD_SIZE || keySize < 1 || keySize > 8)
        {
            Debug.LogError("TableData.LoadTdrBin: bad table. table name=" + tableName);
            return false;
        }

        int count = BitConverter.ToInt32(bytes, 0);
        int unitSize = BitConverter.ToInt32(bytes, 4);
        uint cutVer = BitConverter.ToUInt32(bytes, 8);

        TdrReadBuf buf = new TdrReadBuf(ref bytes, bytes.Length);
        int offset = HEAD_SIZE;
        for (int i = 0; i < count; i++)
        {
            if (offset + keySize > bytes.Length || buf.setposition(offset) != TdrError.ErrorType.TDR_NO_ERROR)
            {
                Debug.LogError("TableData.LoadTdrBin: table is short. table name=" + tableName + " record=" + i);
                return false;
            }

            // The key is sign-extended so an int id widened to ulong finds its record.
            long key = 0;
            for (int b = keySize - 1; b >= 0; b--)
            {
                key = (key << 8) | bytes[offset + b];
            }
            int shift = 64 - keySize * 8;
            // With keySize 2 and bytes 01 FF, the loop gives 0xFF01, and shifting left and right
            // by 48 turns it into -255.
            key = (key << shift) >> shift;

            K record = new K();
            TdrError.ErrorType ret = record.load(ref buf, cutVer);
            if (ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                Debug.LogError("TableData.LoadTdrBin: load record error " + ret + ". table name=" + tableName + " record=" + i);
                return false;
            }
            onRecord((ulong)key, record);
            // A unitSize of zero or less means records vary in length, so the next one starts at
            // the buffer's used size after this load.
            offset = (unitSize > 0) ? offset + unitSize : buf.getUsedSize();
        }
        return true;
    }
}
