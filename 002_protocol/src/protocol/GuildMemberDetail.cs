/*
 * Converts a guild member record to and from a binary stream whose layout depends on a version
 * number, cutVer. Role ID, guild ID, name, level and position come first and are written
 * unconditionally. Each later field has a VERSION_ constant and is written or read only when that
 * constant is at most cutVer, in declaration order. The stream carries no version marker, so the
 * reader must pass the writer's cutVer, or the fields after the first difference are misaligned.
 * Strings are length-prefixed and zero-terminated. The byte-array overloads wrap the caller's
 * array and hand off to the buffer overloads, which stop at the first error.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class GuildMemberDetail : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// Each string array starts at its LENGTH_ capacity, which includes room for the terminating
	/// zero.
	/// </summary>
	public GuildMemberDetail ()
	{
		szName = new byte[32];
		szHeadImgUrl = new byte[256];
		szOpenID = new byte[64];
	}
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// This is the newest layout. A cutVer of 0, or one above 618, is treated as 618, which
	/// includes every field.
	/// </summary>
	public static readonly uint CURRVERSION = 618;
	/// <summary>
	/// Each constant is the smallest cutVer at which its field appears on the wire, and fields
	/// sharing a value enter together. For cutVer 300, everything up to VERSION_szOpenID (299) is
	/// included, and the clean dates (305) onward are left out.
	/// </summary>
	public static readonly uint VERSION_dwLiveness = 260;
	public static readonly uint VERSION_dwSignTimes = 260;
	public static readonly uint VERSION_dwSignDate = 260;
	public static readonly uint VERSION_dwUpdateLivenessDate = 260;
	public static readonly uint VERSION_dwWeeklyLiveness = 260;
	public static readonly uint VERSION_dwDailyLiveness = 260;
	public static readonly uint VERSION_dwWeeklyClearDate = 260;
	public static readonly uint VERSION_iWeaponResId = 267;
	public static readonly uint VERSION_bWeaponQuality = 267;
	public static readonly uint VERSION_szHeadImgUrl = 267;
	public static readonly uint VERSION_ullJoinTime = 268;
	public static readonly uint VERSION_iVipLevel = 287;
	public static readonly uint VERSION_iCombatPower = 287;
	public static readonly uint VERSION_iFirePower = 287;
	public static readonly uint VERSION_ullZoneID = 299;
	public static readonly uint VERSION_szOpenID = 299;
	public static readonly uint VERSION_dwDailyLivenessCleanDate = 305;
	public static readonly uint VERSION_dwWeeklyLivenessCleanDate = 305;
	public static readonly uint VERSION_iDailyInsuranceLiveness = 432;
	public static readonly uint VERSION_chPlatVip = 450;
	public static readonly uint VERSION_iDailyGuildMoney = 476;
	public static readonly uint VERSION_iPvpLadderExp = 513;
	public static readonly uint VERSION_iFreeMovePvpLadderExp = 513;
	public static readonly uint VERSION_dwPvpLadderExpRankTime = 518;
	public static readonly uint VERSION_dwFreeMovePvpExpRankTime = 518;
	public static readonly uint VERSION_iTitleId = 618;
	/// <summary>
	/// These are byte capacities including the terminator. pack accepts at most 31, 255 and 63
	/// characters respectively, and unpack refuses any prefix above these.
	/// </summary>
	public static readonly uint LENGTH_szName = 32;
	public static readonly uint LENGTH_szHeadImgUrl = 256;
	public static readonly uint LENGTH_szOpenID = 64;
	public ulong ullRoleID;
	public ulong ullGuildID;
	public byte[] szName;
	public ushort wLevel;
	public sbyte chPosition;
	public uint dwLiveness;
	public uint dwSignTimes;
	public uint dwSignDate;
	public uint dwUpdateLivenessDate;
	public uint dwWeeklyLiveness;
	public uint dwDailyLiveness;
	public uint dwWeeklyClearDate;
	public Int32 iWeaponResId;
	public byte bWeaponQuality;
	public byte[] szHeadImgUrl;
	public ulong ullJoinTime;
	public Int32 iVipLevel;
	public Int32 iCombatPower;
	public Int32 iFirePower;
	public ulong ullZoneID;
	public byte[] szOpenID;
	public uint dwDailyLivenessCleanDate;
	public uint dwWeeklyLivenessCleanDate;
	public Int32 iDailyInsuranceLiveness;
	public sbyte chPlatVip;
	public Int32 iDailyGuildMoney;
	public Int32 iPvpLadderExp;
	public Int32 iFreeMovePvpLadderExp;
	public uint dwPvpLadderExpRankTime;
	public uint dwFreeMovePvpExpRankTime;
	public Int32 iTitleId;
	/// <summary>
	/// Does no setup and reports success; the constructor has already allocated the string arrays.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}
	/// <summary>
	/// Rejects a null or empty array, or a size beyond its length, before any writing. On success,
	/// buffer is taken from the write buffer's start and usedSize from the bytes written; on
	/// failure, usedSize is not touched.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrWriteBuf hostBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType terr = pack(ref hostBuf, cutVer);

		if (terr == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = hostBuf.getBeginPtr();
			usedSize = hostBuf.getUsedSize();
		}
		return terr;
	}
	/// <summary>
	/// Writes fields in declaration order and skips each versioned field whose VERSION_ constant
	/// exceeds the normalized cutVer. A failure part-way returns at once, and the bytes already
	/// written stay in destBuf.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;


		// 0 and out-of-range values both mean the newest layout, so passing 0 packs every field.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// This is the unversioned head: two 8-byte IDs, the name, a 2-byte level and a 1-byte
		// position. With cutVer 1 and name "Ann" it is 8 + 8 + 4 + 4 + 2 + 1 = 27 bytes, and
		// nothing follows.
		terr = destBuf.writeUInt64( ullRoleID);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		terr = destBuf.writeUInt64( ullGuildID);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		// The 4-byte length slot is reserved and its offset kept, so the real length can be
		// written back once the string bytes are in place.
		int szNameOldPos = destBuf.getUsedSize();
		terr = destBuf.reserve( 4);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		int szNameUsedSize = destBuf.getUsedSize();
		{
			int szNameLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName);
			// A name of 32 or more characters is refused, not truncated.
			if (szNameLen >= 32)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			terr = destBuf.writeCString(szName, szNameLen);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = destBuf.writeUInt8(( byte)(0));
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		int szNameLenNow = destBuf.getUsedSize();
		// The prefix counts the terminator, e.g. 3 for "Ab".
		int szNameLen2 = szNameLenNow - szNameUsedSize;
		terr = destBuf.writeUInt32( (uint)szNameLen2, szNameOldPos);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		terr = destBuf.writeUInt16( wLevel);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		terr = destBuf.writeInt8( chPosition);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		// From here on each field depends on cutVer; the seven fields at 260 enter together.
		if (VERSION_dwLiveness <= cutVer)
		{
			terr = destBuf.writeUInt32( dwLiveness);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		if (VERSION_dwSignTimes <= cutVer)
		{
			terr = destBuf.writeUInt32( dwSignTimes);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		if (VERSION_dwSignDate <= cutVer)
		{
			terr = destBuf.writeUInt32( dwSignDate);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		if (VERSION_dwUpdateLivenessDate <= cutVer)
		{
			terr = destBuf.writeUInt32( dwUpdateLivenessDate);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		if (VERSION_dwWeeklyLiveness <= cutVer)
		{
			terr = destBuf.writeUInt32( dwWeeklyLiveness);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		if (VERSION_dwDailyLiveness <= cutVer)
		{
			terr = destBuf.writeUInt32( dwDailyLiveness);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		if (VERSION_dwWeeklyClearDate <= cutVer)
		{
			terr = destBuf.writeUInt32( dwWeeklyClearDate);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		// The weapon pair and the URL all enter at 267.
		if (VERSION_iWeaponResId <= cutVer)
		{
			terr = destBuf.writeInt32( iWeaponResId);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		if (VERSION_bWeaponQuality <= cutVer)
		{
			terr = destBuf.writeUInt8( bWeaponQuality);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		// The URL uses the same prefix-then-backpatch scheme as the name, with a 256-byte limit.
		// An empty URL still costs 4 + 1 = 5 bytes.
		if (VERSION_szHeadImgUrl <= cutVer)
		{
			int szHeadImgUrlOldPos = destBuf.getUsedSize();
			terr = destBuf.reserve( 4);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			int szHeadImgUrlUsedSize = destBuf.getUsedSize();
			{
				int szHeadImgUrlLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szHeadImgUrl);
				if (szHeadImgUrlLen >= 256)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
				terr = destBuf.writeCString(szHeadImgUrl, szHeadImgUrlLen);
				if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return terr;
				}
				terr = destBuf.writeUInt8(( byte)(0));
				if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return terr;
				}
			}
			int szHeadImgUrlLenNow = destBuf.getUsedSize();
			int szHeadImgUrlLen2 = szHeadImgUrlLenNow - szHeadImgUrlUsedSize;
			terr = destBuf.writeUInt32( (uint)szHeadImgUrlLen2, szHeadImgUrlOldPos);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		// ullJoinTime alone enters at 268, so cutVer 267 writes the URL but not the join time.
		if (VERSION_ullJoinTime <= cutVer)
		{
			terr = destBuf.writeUInt64( ullJoinTime);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		// The three int32 fields at 287 add 12 bytes together.
		if (VERSION_iVipLevel <= cutVer)
		{
			terr = destBuf.writeInt32( iVipLevel);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		if (VERSION_iCombatPower <= cutVer)
		{
			terr = destBuf.writeInt32( iCombatPower);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		if (VERSION_iFirePower <= cutVer)
		{
			terr = destBuf.writeInt32( iFirePower);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		if (VERSION_ullZoneID <= cutVer)
		{
			terr = destBuf.writeUInt64( ullZoneID);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		// The OpenID uses the same scheme with a 64-byte limit, so 63 characters is the longest
		// accepted.
		if (VERSION_szOpenID <= cutVer)
		{
			int szOpenIDOldPos = destBuf.getUsedSize();
			terr = destBuf.reserve( 4);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			int szOpenIDUsedSize = destBuf.getUsedSize();
			{
				int szOpenIDLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szOpenID);
				if (szOpenIDLen >= 64)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
				terr = destBuf.writeCString(szOpenID, szOpenIDLen);
				if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return terr;
				}
				terr = destBuf.writeUInt8(( byte)(0));
				if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
				{
					return terr;
				}
			}
			int szOpenIDLenNow = destBuf.getUsedSize();
			int szOpenIDLen2 = szOpenIDLenNow - szOpenIDUsedSize;
			terr = destBuf.writeUInt32( (uint)szOpenIDLen2, szOpenIDOldPos);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		// The clean dates come after all three strings, so their byte offset depends on the
		// lengths of the name, URL and OpenID.
		if (VERSION_dwDailyLivenessCleanDate <= cutVer)
		{
			terr = destBuf.writeUInt32( dwDailyLivenessCleanDate);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		if (VERSION_dwWeeklyLivenessCleanDate <= cutVer)
		{
			terr = destBuf.writeUInt32( dwWeeklyLivenessCleanDate);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		if (VERSION_iDailyInsuranceLiveness <= cutVer)
		{
			terr = destBuf.writeInt32( iDailyInsuranceLiveness);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		// This is the only one-byte field in the versioned tail after bWeaponQuality, and it is
		// written as signed.
		if (VERSION_chPlatVip <= cutVer)
		{
			terr = destBuf.writeInt8( chPlatVip);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		if (VERSION_iDailyGuildMoney <= cutVer)
		{
			terr = destBuf.writeInt32( iDailyGuildMoney);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		// The ladder pair at 513 and the rank times at 518 follow in order. cutVer 515 writes the
		// first pair but not the second.
		if (VERSION_iPvpLadderExp <= cutVer)
		{
			terr = destBuf.writeInt32( iPvpLadderExp);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		if (VERSION_iFreeMovePvpLadderExp <= cutVer)
		{
			terr = destBuf.writeInt32( iFreeMovePvpLadderExp);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		if (VERSION_dwPvpLadderExpRankTime <= cutVer)
		{
			terr = destBuf.writeUInt32( dwPvpLadderExpRankTime);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		if (VERSION_dwFreeMovePvpExpRankTime <= cutVer)
		{
			terr = destBuf.writeUInt32( dwFreeMovePvpExpRankTime);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		// This is the only field at CURRVERSION, so it is written only for cutVer 618 or the
		// default of 0.
		if (VERSION_iTitleId <= cutVer)
		{
			terr = destBuf.writeInt32( iTitleId);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}

		return terr;
	}


	/// <summary>
	/// Uses the same array checks as pack. usedSize is assigned even when unpack fails, and the
	/// fields read before the failure keep their new values.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrReadBuf hostBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType terr = unpack(ref hostBuf, cutVer);

		usedSize = hostBuf.getUsedSize();
		return terr;
	}
	/// <summary>
	/// Mirrors pack field for field. The reads must follow the writes' order exactly, because each
	/// read starts where the previous one ended.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType terr = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = srcBuf.readUInt64( ref ullRoleID);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		terr = srcBuf.readUInt64( ref ullGuildID);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		// The name arrives as a 4-byte prefix followed by that many bytes, terminator included.
		uint szNameLen = 0;
		terr = srcBuf.readUInt32( ref szNameLen);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		// The prefix is checked against the unread input before any allocation or copying.
		if (szNameLen > srcBuf.getLeftSize())
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// An array shorter than the prefix is replaced by one of exactly the prefix length, up to
		// 32; a longer array is reused as is.
		if (szNameLen > szName.GetLength(0))
		{
			if (szNameLen <= LENGTH_szName)
			szName = new byte[szNameLen];
			else
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		// Zero is rejected, because even an empty name carries its terminator, so the smallest
		// valid prefix is 1.
		if ( 1 > szNameLen)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		terr = srcBuf.readCString(ref szName, (int)szNameLen);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		// The last byte must be zero and no earlier zero may occur. Prefix 4 with "Ab" followed by
		// two zero bytes gives cstrlen 2 + 1 = 3 and fails as a conflict.
		if (szName[szNameLen-1] != 0)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int szNameTempLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName) + 1;
		if (szNameLen != szNameTempLen)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// Level and position follow the name, so reading them depends on the name having consumed
		// exactly its prefix length.
		terr = srcBuf.readUInt16( ref wLevel);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		terr = srcBuf.readInt8( ref chPosition);
		if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		// A field newer than cutVer is not read and is set to 0, so a reused object does not keep
		// a value from an earlier message packed at a higher version.
		if (VERSION_dwLiveness <= cutVer)
		{
			terr = srcBuf.readUInt32( ref dwLiveness);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		dwLiveness = 0;
		}
		if (VERSION_dwSignTimes <= cutVer)
		{
			terr = srcBuf.readUInt32( ref dwSignTimes);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		dwSignTimes = 0;
		}
		if (VERSION_dwSignDate <= cutVer)
		{
			terr = srcBuf.readUInt32( ref dwSignDate);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		dwSignDate = 0;
		}
		if (VERSION_dwUpdateLivenessDate <= cutVer)
		{
			terr = srcBuf.readUInt32( ref dwUpdateLivenessDate);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		dwUpdateLivenessDate = 0;
		}
		if (VERSION_dwWeeklyLiveness <= cutVer)
		{
			terr = srcBuf.readUInt32( ref dwWeeklyLiveness);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		dwWeeklyLiveness = 0;
		}
		if (VERSION_dwDailyLiveness <= cutVer)
		{
			terr = srcBuf.readUInt32( ref dwDailyLiveness);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		dwDailyLiveness = 0;
		}
		if (VERSION_dwWeeklyClearDate <= cutVer)
		{
			terr = srcBuf.readUInt32( ref dwWeeklyClearDate);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		dwWeeklyClearDate = 0;
		}
		if (VERSION_iWeaponResId <= cutVer)
		{
			terr = srcBuf.readInt32( ref iWeaponResId);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		iWeaponResId = 0;
		}
		if (VERSION_bWeaponQuality <= cutVer)
		{
			terr = srcBuf.readUInt8( ref bWeaponQuality);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		bWeaponQuality = 0;
		}
		// Unlike the numeric fields, a skipped URL is not cleared: the empty else leaves
		// szHeadImgUrl with whatever bytes it already held.
		if (VERSION_szHeadImgUrl <= cutVer)
		{
			uint szHeadImgUrlLen = 0;
			terr = srcBuf.readUInt32( ref szHeadImgUrlLen);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			if (szHeadImgUrlLen > srcBuf.getLeftSize())
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// Same capacity rule as the name, with a 256-byte limit.
			if (szHeadImgUrlLen > szHeadImgUrl.GetLength(0))
			{
				if (szHeadImgUrlLen <= LENGTH_szHeadImgUrl)
				szHeadImgUrl = new byte[szHeadImgUrlLen];
				else
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			if ( 1 > szHeadImgUrlLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			terr = srcBuf.readCString(ref szHeadImgUrl, (int)szHeadImgUrlLen);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			if (szHeadImgUrl[szHeadImgUrlLen-1] != 0)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int szHeadImgUrlTempLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szHeadImgUrl) + 1;
			if (szHeadImgUrlLen != szHeadImgUrlTempLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
		else
		{
		}
		if (VERSION_ullJoinTime <= cutVer)
		{
			terr = srcBuf.readUInt64( ref ullJoinTime);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		ullJoinTime = 0;
		}
		if (VERSION_iVipLevel <= cutVer)
		{
			terr = srcBuf.readInt32( ref iVipLevel);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		iVipLevel = 0;
		}
		if (VERSION_iCombatPower <= cutVer)
		{
			terr = srcBuf.readInt32( ref iCombatPower);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		iCombatPower = 0;
		}
		if (VERSION_iFirePower <= cutVer)
		{
			terr = srcBuf.readInt32( ref iFirePower);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		iFirePower = 0;
		}
		if (VERSION_ullZoneID <= cutVer)
		{
			terr = srcBuf.readUInt64( ref ullZoneID);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		ullZoneID = 0;
		}
		// The OpenID follows the same prefix checks with a 64-byte limit. Like the URL, it keeps
		// its previous bytes when cutVer is below 299.
		if (VERSION_szOpenID <= cutVer)
		{
			uint szOpenIDLen = 0;
			terr = srcBuf.readUInt32( ref szOpenIDLen);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			if (szOpenIDLen > srcBuf.getLeftSize())
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (szOpenIDLen > szOpenID.GetLength(0))
			{
				if (szOpenIDLen <= LENGTH_szOpenID)
				szOpenID = new byte[szOpenIDLen];
				else
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			if ( 1 > szOpenIDLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			terr = srcBuf.readCString(ref szOpenID, (int)szOpenIDLen);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			if (szOpenID[szOpenIDLen-1] != 0)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int szOpenIDTempLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szOpenID) + 1;
			if (szOpenIDLen != szOpenIDTempLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
		else
		{
		}
		// A message packed at cutVer 300 ends just before this field, so unpacking it at 300
		// zeroes every field from here on and reads nothing further.
		if (VERSION_dwDailyLivenessCleanDate <= cutVer)
		{
			terr = srcBuf.readUInt32( ref dwDailyLivenessCleanDate);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		dwDailyLivenessCleanDate = 0;
		}
		if (VERSION_dwWeeklyLivenessCleanDate <= cutVer)
		{
			terr = srcBuf.readUInt32( ref dwWeeklyLivenessCleanDate);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		dwWeeklyLivenessCleanDate = 0;
		}
		if (VERSION_iDailyInsuranceLiveness <= cutVer)
		{
			terr = srcBuf.readInt32( ref iDailyInsuranceLiveness);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		iDailyInsuranceLiveness = 0;
		}
		if (VERSION_chPlatVip <= cutVer)
		{
			terr = srcBuf.readInt8( ref chPlatVip);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		chPlatVip = 0;
		}
		if (VERSION_iDailyGuildMoney <= cutVer)
		{
			terr = srcBuf.readInt32( ref iDailyGuildMoney);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		iDailyGuildMoney = 0;
		}
		if (VERSION_iPvpLadderExp <= cutVer)
		{
			terr = srcBuf.readInt32( ref iPvpLadderExp);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		iPvpLadderExp = 0;
		}
		if (VERSION_iFreeMovePvpLadderExp <= cutVer)
		{
			terr = srcBuf.readInt32( ref iFreeMovePvpLadderExp);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		iFreeMovePvpLadderExp = 0;
		}
		// A cutVer from 513 to 517 reads both ladder experience values but zeroes both rank times.
		if (VERSION_dwPvpLadderExpRankTime <= cutVer)
		{
			terr = srcBuf.readUInt32( ref dwPvpLadderExpRankTime);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		dwPvpLadderExpRankTime = 0;
		}
		if (VERSION_dwFreeMovePvpExpRankTime <= cutVer)
		{
			terr = srcBuf.readUInt32( ref dwFreeMovePvpExpRankTime);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		dwFreeMovePvpExpRankTime = 0;
		}
		// Read only at the newest layout; for any smaller cutVer, iTitleId ends as 0.
		if (VERSION_iTitleId <= cutVer)
		{
			terr = srcBuf.readInt32( ref iTitleId);
			if (terr != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		else
		{
		iTitleId = 0;
		}

		// terr is TDR_NO_ERROR here, because every failing read has already returned.
		return terr;
	}
}
}
