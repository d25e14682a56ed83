using System;
using System.IO;
using tdrStruct;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Core
{
    public class TableTests
    {
        private static RecordTable<ResPopMsgStrCfg> LoadPopMsg()
        {
            TextAsset bin = Resources.Load<TextAsset>("Bin/ResPopMsgStrCfg");
            Assert.NotNull(bin);
            byte[] bytes = bin.bytes;
            RecordTable<ResPopMsgStrCfg> table = new RecordTable<ResPopMsgStrCfg>("ResPopMsgStrCfg");
            Assert.True(table.LoadTdrBin(ref bytes, 4));
            return table;
        }

        [Fact]
        public void ShippedTableLoadsFromItsFileAndFindsRecordsById()
        {
            RecordTable<ResPopMsgStrCfg> table = LoadPopMsg();

            Assert.Equal(10, table.Count);
            Assert.Equal("秒", table.FindRecord(198).szContent);
            Assert.Equal("重要通知", table.FindRecord(781).szContent);
            Assert.True(table.ContainsKey(435));
            Assert.Null(table.FindRecord(1));
        }

        [Fact]
        public void EveryShippedTableFileHasAHeadAndItsRecords()
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "Bin");
            string[] files = Directory.GetFiles(dir, "*.bytes");
            Assert.True(files.Length >= 137);
            foreach (string file in files)
            {
                byte[] bytes = File.ReadAllBytes(file);
                Assert.True(bytes.Length >= TdrBin.HEAD_SIZE, file);
                int count = BitConverter.ToInt32(bytes, 0);
                int unit = BitConverter.ToInt32(bytes, 4);
                Assert.True(count == 0 || bytes.Length == TdrBin.HEAD_SIZE + count * unit, file);
            }
        }

        [Fact]
        public void ACutTableFailsAndKeepsTheRecordsBefore()
        {
            byte[] bytes = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "Resources", "Bin", "ResPopMsgStrCfg.bytes"));
            Array.Resize(ref bytes, TdrBin.HEAD_SIZE + 208 * 2 + 10);
            RecordTable<ResPopMsgStrCfg> table = new RecordTable<ResPopMsgStrCfg>("cut");

            Assert.False(table.LoadTdrBin(ref bytes, 4));
            Assert.Equal(2, table.Count);

            byte[] noHead = new byte[10];
            Assert.False(table.LoadTdrBin(ref noHead, 4));
            Assert.Equal(0, table.Count);
        }
    }
}
