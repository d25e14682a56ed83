using System;
using System.Text;
using protocol;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests
{
    // The game as the start joins it: the root booted as the first scene boots it, server messages
    // handed to the client's own dispatch as the connection hands them on, and data tables laid out
    // as the table files are.
    static class Game
    {
        // FGameRoot.Instance builds every manager; a frame runs their Start, where the managers
        // register their message handlers.
        public static FGameRoot Boot()
        {
            FGameRoot root = FGameRoot.Instance;
            PlayerLoop.RunFrame();
            return root;
        }

        public static void Receive(tag_sc_Code msgId, CSMsgBody body)
        {
            FNetMsgManager.Instance.HandleRawMsg((ushort)msgId, body);
        }

        // A table file (TdrBin's layout) of these records, each the size its load reads and zero but
        // for the values given as pairs of byte offset and value (int, float or string).
        public static RecordTable<T> Table<T>(params object[][] records) where T : tdrStruct.tsf4g_csharp_interface, new()
        {
            byte[] zero = new byte[1 << 16];
            int size = 0;
            new T().load(ref zero, zero.Length, ref size, 0);
            byte[] bytes = new byte[TdrBin.HEAD_SIZE + size * records.Length];
            BitConverter.GetBytes(records.Length).CopyTo(bytes, 0);
            BitConverter.GetBytes(size).CopyTo(bytes, 4);
            for (int r = 0; r < records.Length; r++)
            {
                for (int i = 0; i + 1 < records[r].Length; i += 2)
                {
                    object value = records[r][i + 1];
                    byte[] field = value is string ? Encoding.UTF8.GetBytes((string)value)
                        : value is float ? BitConverter.GetBytes((float)value) : BitConverter.GetBytes((int)value);
                    field.CopyTo(bytes, TdrBin.HEAD_SIZE + r * size + (int)records[r][i]);
                }
            }
            RecordTable<T> table = new RecordTable<T>(typeof(T).Name);
            Assert.True(table.LoadTdrBin(ref bytes, 4));
            return table;
        }
    }
}
