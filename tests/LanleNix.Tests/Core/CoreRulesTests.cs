using System;
using System.IO;
using System.IO.Compression;
using protocol;
using tdir_cs;
using tsf4g_tdr_csharp;
using UnityEngine;
using Xunit;

namespace LanleNix.Tests.Core
{
    public class CoreRulesTests
    {
        [Fact]
        public void PlayerPrefsEXKeepsIntArraysAndBools()
        {
            Assert.Empty(PlayerPrefsEX.GetIntArray("core.test.none"));
            PlayerPrefsEX.SetIntArray("core.test.ids", new int[] { 3, -1, 70 });
            Assert.Equal(new int[] { 3, -1, 70 }, PlayerPrefsEX.GetIntArray("core.test.ids"));
            Assert.False(PlayerPrefsEX.GetBool("core.test.flag"));
            PlayerPrefsEX.SetBool("core.test.flag", true);
            Assert.True(PlayerPrefsEX.GetBool("core.test.flag"));
        }

        [Fact]
        public void GpuNumbersAreReadAfterTheSeriesName()
        {
            string renderer = "mali-t760 mp8";
            int index = renderer.IndexOf("mali") + "mali".Length;
            Assert.Equal(760, Util.transferString2IntFrom(renderer, ref index));
            index += 2;
            Assert.Equal(8, Util.transferString2IntFrom(renderer, ref index));
            Assert.Equal(0, Util.transferString2IntFrom(renderer, ref index));
        }

        [Fact]
        public void GifFramesDecodeToTexturesOfTheScreenSize()
        {
            byte[] gif = {
                0x47, 0x49, 0x46, 0x38, 0x39, 0x61, 0x01, 0x00, 0x01, 0x00, 0x80, 0x00, 0x00,
                0xFF, 0x00, 0x00, 0x00, 0xFF, 0x00,
                0x2C, 0x00, 0x00, 0x00, 0x00, 0x01, 0x00, 0x01, 0x00, 0x00,
                0x02, 0x02, 0x44, 0x01, 0x00, 0x3B };
            Texture2D tex = GifHelper.GifToTexture(new MemoryStream(gif));
            Assert.NotNull(tex);
            Assert.Equal(1, tex.width);
            Assert.Equal(1, tex.height);
            Assert.Null(GifHelper.GifToTexture(new MemoryStream(gif), 1));
            Assert.Null(GifHelper.GifToTexture(new MemoryStream(new byte[] { 1, 2, 3 })));
        }

        [Fact]
        public void UnzipWritesEntriesAndReportsOnceFromUpdate()
        {
            string root = Path.Combine(Path.GetTempPath(), "core_unzip_" + Guid.NewGuid().ToString("N"));
            string zip = root + ".zip";
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                using (StreamWriter w = new StreamWriter(archive.CreateEntry("a/b.txt").Open()))
                {
                    w.Write("hello");
                }
            }
            int finishes = 0;
            bool ok = false;
            FUnzipUtil unzip = new FUnzipUtil(zip, root, null, delegate(uint id, bool success, string error) { finishes++; ok = success; });
            unzip.mark = 7;
            unzip.Start();
            for (int i = 0; i < 500 && finishes == 0; i++)
            {
                System.Threading.Thread.Sleep(10);
                unzip.Update();
            }
            unzip.Update();

            Assert.Equal(1, finishes);
            Assert.True(ok);
            Assert.Equal("hello", File.ReadAllText(Path.Combine(root, "a", "b.txt")));
            Directory.Delete(root, true);
            File.Delete(zip);
        }

        [Fact]
        public void DirectoryMessageBodyFollowsItsMessageId()
        {
            CldMsg msg = new CldMsg();
            msg.stHead.stBase.bCmd = 100;
            msg.stHead.stBase.iServiceId = 5;
            msg.stHead.stBase.bVersion = 5;
            msg.stHead.stExt.stDirHead = new DirMsgHead();
            msg.stHead.stExt.stDirHead.dwMsgID = 6002;
            msg.stBody.stGetDirTreeRsp = new GetDirTreeRsp();
            msg.stBody.stGetDirTreeRsp.wNodeCount = 3;

            byte[] buffer = new byte[4096];
            TdrWriteBuf write = new TdrWriteBuf(ref buffer, buffer.Length);
            Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, msg.pack(ref write, 0));

            CldMsg back = new CldMsg();
            TdrReadBuf read = new TdrReadBuf(ref buffer, write.getUsedSize());
            Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, back.unpack(ref read, 0));
            Assert.Equal(6002u, back.stHead.stExt.stDirHead.dwMsgID);
            Assert.Equal((ushort)3, back.stBody.stGetDirTreeRsp.wNodeCount);
            Assert.Equal(write.getUsedSize(), read.getUsedSize());
        }

        [Fact]
        public void MercenaryHpListKeepsItsUsedEntries()
        {
            LansquenetHpList list = new LansquenetHpList();
            list.astList[0].iId = 11;
            list.astList[0].iHp = 250;
            list.iNum = 1;
            byte[] buffer = new byte[1024];
            int used = 0;
            Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, list.pack(ref buffer, buffer.Length, ref used, 0));

            LansquenetHpList back = new LansquenetHpList();
            int read = 0;
            Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, back.unpack(ref buffer, used, ref read, 0));
            Assert.Equal(1, back.iNum);
            Assert.Equal(250, back.astList[0].iHp);
            Assert.NotNull(back.astList[31]);
        }
    }
}
