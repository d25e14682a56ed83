/*
 * xUnit tests for the generated TDR records. The guild record must round-trip through pack and
 * unpack, with nested log entries, counted arrays and byte strings. Resource records must load
 * from bytes written by BinaryWriter. Short buffers, oversized strings, counts above their bound
 * and too-small cut versions must each return their own error code. Guild() builds the shared
 * guild record and Pack wraps the pack call, so several tests start from the same packed bytes.
 */
using System;
using System.IO;
using System.Text;
using protocol;
using tdrStruct;
using tsf4g_tdr_csharp;
using Xunit;

namespace LanleNix.Tests.Protocol
{
	public class TdrTests
	{
		/// <summary>
		/// String fields are byte arrays, so text is stored as its UTF-8 bytes with no terminator
		/// added here.
		/// </summary>
		static byte[] Str(string s)
		{
			return Encoding.UTF8.GetBytes(s);
		}

		/// <summary>
		/// Decodes only the first cstrlen bytes, so padding after the string never reaches the
		/// compared text.
		/// </summary>
		static string Text(byte[] b)
		{
			return Encoding.UTF8.GetString(b, 0, TdrTypeUtil.cstrlen(b));
		}

		/// <summary>
		/// The counts are set to match the filled entries (two members, one log). The round-trip
		/// test checks that unpack returns exactly that many entries.
		/// </summary>
		static GuildDetail Guild()
		{
			GuildDetail g = new GuildDetail();
			g.ullID = 0x0102030405060708UL;
			g.szName = Str("Wolves");
			g.wLevel = 7;
			g.szSlogon = Str("hold the line");
			g.wMemberCount = 2;
			g.MemberList[0] = 1001;
			g.MemberList[1] = 1002;
			g.wGuildLogCount = 1;
			g.astGuildLogList[0].ullTime = 1700000000;
			g.astGuildLogList[0].chType = -3;
			g.astGuildLogList[0].szName = Str("Ann");
			g.dwVersion = 9;
			g.iResetLivenessTime = -42;
			return g;
		}

		/// <summary>
		/// Packs with cut version 0 and returns how many bytes pack reports as used, for unpack to
		/// read back.
		/// </summary>
		static int Pack(protocol.tsf4g_csharp_interface msg, byte[] buffer, out TdrError.ErrorType ret)
		{
			int used = 0;
			ret = msg.pack(ref buffer, buffer.Length, ref used, 0);
			return used;
		}

		[Fact]
		public void GuildDetailRoundTripsNestedRecordsArraysAndStrings()
		{
			byte[] buffer = new byte[4096];
			TdrError.ErrorType ret;
			int used = Pack(Guild(), buffer, out ret);
			Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, ret);
			// Network byte order: the 64-bit id goes first, most significant byte first.
			Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new ArraySegment<byte>(buffer, 0, 8).ToArray());

			GuildDetail back = new GuildDetail();
			int read = 0;
			// Unpack is given exactly the packed length, and it must consume all of it.
			Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, back.unpack(ref buffer, used, ref read, 0));
			Assert.Equal(used, read);
			Assert.Equal(0x0102030405060708UL, back.ullID);
			Assert.Equal("Wolves", Text(back.szName));
			Assert.Equal(7, back.wLevel);
			Assert.Equal("hold the line", Text(back.szSlogon));
			Assert.Equal(new ulong[] { 1001, 1002 }, back.MemberList);
			Assert.Single(back.astGuildLogList);
			Assert.Equal(1700000000UL, back.astGuildLogList[0].ullTime);
			Assert.Equal(-3, back.astGuildLogList[0].chType);
			Assert.Equal("Ann", Text(back.astGuildLogList[0].szName));
			Assert.Equal(9u, back.dwVersion);
			Assert.Equal(-42, back.iResetLivenessTime);
		}

		[Fact]
		public void DataRecordLoadsFieldsInStoredByteOrder()
		{
			// BinaryWriter always writes little-endian, unlike pack's most-significant-first
			// order, so this checks that load reads the stored order.
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			w.Write(12);
			byte[] path = new byte[ResPartnerBase.LENGTH_szPrefabPath];
			// The non-ASCII character takes several UTF-8 bytes. The rest of the fixed-length path
			// stays zero-filled.
			Encoding.UTF8.GetBytes("Partner/狼").CopyTo(path, 0);
			w.Write(path);
			w.Write(350);
			// Writes eight floats, 0.5 through 7.5. The first lands in fAttackRate and the last (i
			// = 7, giving 7.5) in fSkillPowerGrow.
			for (int i = 0; i < 8; i++)
			{
				w.Write(0.5f + i);
			}
			byte[] data = ms.ToArray();

			ResPartnerBase rec = new ResPartnerBase();
			int used = 0;
			Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, rec.load(ref data, data.Length, ref used, 0));
			Assert.Equal(data.Length, used);
			Assert.Equal(12, rec.iID);
			Assert.Equal("Partner/狼", rec.szPrefabPath);
			Assert.Equal(350, rec.iMoveSpeed);
			Assert.Equal(0.5f, rec.fAttackRate);
			Assert.Equal(7.5f, rec.fSkillPowerGrow);
		}

		[Fact]
		public void CrusadeMapPoolLoadsItsTenEntriesOfMapBotAndProbability()
		{
			MemoryStream ms = new MemoryStream();
			BinaryWriter w = new BinaryWriter(ms);
			// Two leading ints come before the ten fixed entries of map, bot and probability. All
			// ten entries are written even though only two are non-zero.
			w.Write(3);
			w.Write(2);
			for (int i = 0; i < 10; i++)
			{
				w.Write(i < 2 ? 501 + i : 0);
				w.Write(i < 2 ? 71 + i : 0);
				w.Write(i < 2 ? 50 : 0);
			}
			byte[] data = ms.ToArray();

			ResCrusadeMapPoolCfg rec = new ResCrusadeMapPoolCfg();
			int used = 0;
			Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, rec.load(ref data, data.Length, ref used, 0));
			Assert.Equal(data.Length, used);
			// Entry 1 holds 501 + 1 and 71 + 1.
			Assert.Equal(502, rec.astLevelMapInfo[1].iMapID);
			Assert.Equal(72, rec.astLevelMapInfo[1].iBotBaseID);
			Assert.Equal(50, rec.astLevelMapInfo[1].iProbability);
		}

		[Fact]
		public void ShortBuffersReportTheirErrorAndMoveNothing()
		{
			byte[] buffer = new byte[4096];
			TdrError.ErrorType ret;
			int used = Pack(Guild(), buffer, out ret);

			GuildDetail back = new GuildDetail();
			int read = 0;
			// One byte short of the packed length must fail.
			Assert.Equal(TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ, back.unpack(ref buffer, used - 1, ref read, 0));

			CSPvpDataReq req = new CSPvpDataReq();
			req.iReserve = 77;
			byte[] three = new byte[3];
			// Starting at -1 shows that a failed unpack sets the count to 0 and leaves the
			// record's fields untouched.
			read = -1;
			Assert.Equal(TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ, req.unpack(ref three, 3, ref read, 0));
			Assert.Equal(0, read);
			Assert.Equal(77, req.iReserve);

			// A failed pack instead leaves the count at -1 and writes nothing into the three-byte
			// buffer.
			int written = -1;
			Assert.NotEqual(TdrError.ErrorType.TDR_NO_ERROR, req.pack(ref three, 3, ref written, 0));
			Assert.Equal(-1, written);
			Assert.Equal(new byte[3], three);
		}

		[Fact]
		public void StringLongerThanItsFieldIsRefused()
		{
			GuildDetail g = Guild();
			// A name as long as the whole field length is already rejected.
			g.szName = Str(new string('x', (int)GuildDetail.LENGTH_szName));
			TdrError.ErrorType ret;
			Pack(g, new byte[4096], out ret);
			Assert.Equal(TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG, ret);
		}

		[Fact]
		public void CountAboveItsBoundIsRefused()
		{
			GuildDetail g = Guild();
			g.wMemberCount = 201;
			TdrError.ErrorType ret;
			Pack(g, new byte[4096], out ret);
			Assert.Equal(TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT, ret);
		}

		[Fact]
		public void CutVersionBelowBaseVersionIsRefused()
		{
			CSPvpDataReq req = new CSPvpDataReq();
			byte[] buffer = new byte[16];
			int used = 0;
			Assert.Equal(TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL, req.pack(ref buffer, buffer.Length, ref used, CSPvpDataReq.BASEVERSION - 1));
			Assert.Equal(TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL, req.unpack(ref buffer, buffer.Length, ref used, CSPvpDataReq.BASEVERSION - 1));
			// At BASEVERSION the record packs to 4 bytes.
			Assert.Equal(TdrError.ErrorType.TDR_NO_ERROR, req.pack(ref buffer, buffer.Length, ref used, CSPvpDataReq.BASEVERSION));
			Assert.Equal(4, used);
		}
	}
}
