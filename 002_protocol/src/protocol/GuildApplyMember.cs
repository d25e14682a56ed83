/*
 * Converts two guild-application records to and from a binary buffer using the tsf4g TDR buffer
 * classes. Each class has a byte-array pack/unpack that wraps the array in a TdrWriteBuf or
 * TdrReadBuf and passes it to the buffer overload. That overload clamps the requested version and
 * then writes or reads the fields in a fixed order. Each string goes out as a 4-byte length slot,
 * reserved first and filled in afterwards, followed by its null-terminated bytes.
 * GuildApplyMemberDetail also carries a counted list of GuildApplyInfo entries, packed with the
 * same version, and two trailing fields that exist only from version 299.
 */
namespace protocol
{
/// <summary>
/// Wire order is role ID, name, level, then time; unpack must read in exactly this order.
/// </summary>
public class ApplyForJoinGuildPlayer : tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
{
	public ulong ullRoleID;	/*角色ID*/
	public byte[] szName;	/*角色名*/
	public ushort wLevel;	/*级别*/
	public ulong ullTime;	/*申请工会时间*/

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// Capacity of the name in bytes, including the terminator, so at most 31 visible bytes fit.
	/// </summary>
	public static readonly uint LENGTH_szName = 32;

	public ApplyForJoinGuildPlayer ()
	{
		szName = new byte[32];
	}

	/// <summary>
	/// Performs no initialisation and always reports success.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Rejects a null or empty array, or a size larger than the array, before any writing. buffer
	/// and usedSize are assigned only when packing succeeds, so on failure the caller's usedSize is
	/// left untouched.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int  usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

		tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf,cutVer);

		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret )
		{
			// buffer is replaced by whatever array the write buffer reports as its start.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return ret;

	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		// A cutVer of 0, or one above CURRVERSION, means "current"; for example, 5 becomes 1 here.
		// Any surviving value is then checked against BASEVERSION.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeUInt64(ullRoleID);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		
		{
		// The length slot is reserved before the string is written because its value is known only
		// afterwards; its position is kept so it can be filled in later.
		int usedSize_szName_pos = destBuf.getUsedSize();
		iRet = destBuf.reserve(4);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		int usedSize_szName_begin = destBuf.getUsedSize();

		// cstrlen counts the bytes before the first zero. A count of 32 or more would leave no
		// room for the terminator, so it fails before anything is written. Example: "abc" writes 3
		// bytes plus a 0, and 4 goes into the slot.
		int size_szName = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName);
		if (size_szName >= 32)
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		iRet = destBuf.writeCString(szName, size_szName);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		iRet = destBuf.writeUInt8((byte)0);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;

		// The stored length covers the string and its terminator but not the 4-byte slot itself.
		uint usedSize_szName = ((uint)(destBuf.getUsedSize() - usedSize_szName_begin));
		iRet = destBuf.writeUInt32(usedSize_szName, usedSize_szName_pos);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		}
		
		iRet = destBuf.writeUInt16(wLevel);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		
		iRet = destBuf.writeUInt64(ullTime);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;

		return iRet;
	}

	/// <summary>
	/// usedSize is set even when unpacking fails, reflecting the bytes consumed up to the failing
	/// field.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int  usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = srcBuf.readUInt64(ref ullRoleID);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;

		{
		uint size_szName = 0;
		iRet = srcBuf.readUInt32(ref size_szName);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		// A declared length longer than the remaining input is refused before any string bytes are
		// read.
		if (((int)size_szName) > srcBuf.getLeftSize())
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// An existing array that is large enough is reused as is. A smaller one is reallocated to
		// exactly the declared length, but only if that length is within the 32-byte capacity.
		if (((int)size_szName) > szName.GetLength(0))
		{
			// 说明传入下来的szName数组没有初始化
			if (((int)size_szName) <= LENGTH_szName)
			{
				szName = new byte[size_szName];
			}
			else
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		// A length of 0 is refused because even an empty string carries its terminator.
		if (((int)1) > size_szName)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		iRet = srcBuf.readCString(ref szName, (int)size_szName);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		// The last declared byte must be zero, and the first zero must sit there. Example: a
		// length of 5 holding "ab\0\0\0" gives cstrlen 2, and 2+1=3≠5, so it is a conflict.
		if (szName[(int)(size_szName - 1)] != 0)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int iStrLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName) + 1;
		if ( size_szName != iStrLen)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		}
		
		// Level and time follow the name, matching the pack order.
		iRet = srcBuf.readUInt16(ref wLevel);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		
		iRet = srcBuf.readUInt64(ref ullTime);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;

		return iRet;
	}
}

/// <summary>
/// Wire order is name, role ID, level, list count, the counted entries, then the zone ID and the
/// second string when the version allows.
/// </summary>
public class GuildApplyMemberDetail : tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
{
	public byte[] szName;	/*角色名*/
	public ulong ullRoleID;	/*申请人角色ID*/
	public ushort wLevel;	/*申请人级别*/
	public ushort wGuildNum;	/*已经申请了的工会总数*/
	public GuildApplyInfo[] astApplyList;	/*已经申请了的工会的ID*/
	public ulong ullZoneID;	/*区ID，游戏服务器使用，后台无视该字段*/
	public byte[] szOpenID;	/*帐号，游戏服务器使用，后台无视该字段*/

	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Both trailing fields appear from version 299, which is also the current version, so a
	/// default cutVer of 0 includes them.
	/// </summary>
	public static readonly uint CURRVERSION = 299;
	public static readonly uint VERSION_ullZoneID = 299;
	public static readonly uint VERSION_szOpenID = 299;
	public static readonly uint LENGTH_szName = 32;
	/// <summary>
	/// Capacity of szOpenID in bytes, including its terminator (63 visible bytes).
	/// </summary>
	public static readonly uint LENGTH_szOpenID = 64;

	public GuildApplyMemberDetail ()
	{
		szName = new byte[32];
		// Ten entries are preallocated so that any count up to 10 can be packed from a fresh
		// object.
		astApplyList = new GuildApplyInfo[10];
		for (int i_astApplyList=0; i_astApplyList < 10; i_astApplyList++)
		{
			astApplyList[i_astApplyList] = new GuildApplyInfo();
		}
		szOpenID = new byte[64];
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int  usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);

		tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf,cutVer);

		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return ret;

	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		{
		// Name encoding here is the same length-slot scheme as in ApplyForJoinGuildPlayer, but the
		// name comes first in this record.
		int usedSize_szName_pos = destBuf.getUsedSize();
		iRet = destBuf.reserve(4);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		int usedSize_szName_begin = destBuf.getUsedSize();

		int size_szName = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName);
		if (size_szName >= 32)
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		iRet = destBuf.writeCString(szName, size_szName);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		iRet = destBuf.writeUInt8((byte)0);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;

		uint usedSize_szName = ((uint)(destBuf.getUsedSize() - usedSize_szName_begin));
		iRet = destBuf.writeUInt32(usedSize_szName, usedSize_szName_pos);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		}
		
		iRet = destBuf.writeUInt64(ullRoleID);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		
		iRet = destBuf.writeUInt16(wLevel);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		
		iRet = destBuf.writeUInt16(wGuildNum);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		
		// The count is capped at 10 entries. It must also fit the current array, which unpack may
		// have replaced with a shorter one sized to the count it read.
		if (10 < wGuildNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		if (astApplyList.Length < wGuildNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i_astApplyList=0; i_astApplyList < wGuildNum; i_astApplyList++)
		{
			// Each entry is packed into the same buffer with the already-clamped cutVer, so nested
			// records use the same version.
			iRet = astApplyList[i_astApplyList].pack(ref destBuf,cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
		}
		// Example: a cutVer of 100 stays 100 after clamping, so both the zone ID and the second
		// string are left out of the output.
		if (VERSION_ullZoneID <= cutVer)
		{
			iRet = destBuf.writeUInt64(ullZoneID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
		}
		if (VERSION_szOpenID <= cutVer)
		{
			// Same reserve, write and fill-in pattern as for the name, using the 64-byte limit.
			int usedSize_szOpenID_pos = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
			int usedSize_szOpenID_begin = destBuf.getUsedSize();

			int size_szOpenID = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szOpenID);
			// 64 or more bytes before the first zero would leave no room for the terminator.
			if (size_szOpenID >= 64)
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			iRet = destBuf.writeCString(szOpenID, size_szOpenID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
			iRet = destBuf.writeUInt8((byte)0);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;

			uint usedSize_szOpenID = ((uint)(destBuf.getUsedSize() - usedSize_szOpenID_begin));
			iRet = destBuf.writeUInt32(usedSize_szOpenID, usedSize_szOpenID_pos);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
		}

		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int  usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	/// <summary>
	/// Reads fields in the same order and under the same version rule as the pack overload above.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		{
		uint size_szName = 0;
		iRet = srcBuf.readUInt32(ref size_szName);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		// Name checks follow the same rules as in ApplyForJoinGuildPlayer: the length must fit the
		// remaining input and the 32-byte capacity, be at least 1, and end exactly at the first
		// zero.
		if (((int)size_szName) > srcBuf.getLeftSize())
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if (((int)size_szName) > szName.GetLength(0))
		{
			// 说明传入下来的szName数组没有初始化
			if (((int)size_szName) <= LENGTH_szName)
			{
				szName = new byte[size_szName];
			}
			else
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		if (((int)1) > size_szName)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		iRet = srcBuf.readCString(ref szName, (int)size_szName);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		if (szName[(int)(size_szName - 1)] != 0)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int iStrLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName) + 1;
		if ( size_szName != iStrLen)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		}
		
		iRet = srcBuf.readUInt64(ref ullRoleID);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		
		iRet = srcBuf.readUInt16(ref wLevel);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		
		iRet = srcBuf.readUInt16(ref wGuildNum);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		
		// A count above 10 fails. Otherwise the list is replaced by exactly wGuildNum fresh
		// entries, so after reading a count of 3 the array has length 3.
		if (10 < wGuildNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		else
		{
			astApplyList = new GuildApplyInfo[wGuildNum];
			for (int i_astApplyList=0; i_astApplyList < wGuildNum; i_astApplyList++)
			{
				astApplyList[i_astApplyList] = new GuildApplyInfo();
			}
		}
		for (int i_astApplyList=0; i_astApplyList < wGuildNum; i_astApplyList++)
		{
			// Entries are read with the same clamped cutVer that was used to decide the trailing
			// fields.
			iRet = astApplyList[i_astApplyList].unpack(ref srcBuf,cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
		}
		if (VERSION_ullZoneID <= cutVer)
		{
			iRet = srcBuf.readUInt64(ref ullZoneID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
		}
		else
		{
			// With a version below 299 the zone ID is absent from the input, so it is reset to 0
			// rather than keeping an earlier value.
			ullZoneID = 0;
		}
		if (VERSION_szOpenID <= cutVer)
		{
			uint size_szOpenID = 0;
			iRet = srcBuf.readUInt32(ref size_szOpenID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
			if (((int)size_szOpenID) > srcBuf.getLeftSize())
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// szOpenID uses the same checks as the name: fit the remaining input, reuse or
			// reallocate within 64 bytes, at least 1 byte, and exactly one terminator at the end.
			if (((int)size_szOpenID) > szOpenID.GetLength(0))
			{
				// 说明传入下来的szOpenID数组没有初始化
				if (((int)size_szOpenID) <= LENGTH_szOpenID)
				{
					szOpenID = new byte[size_szOpenID];
				}
				else
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			if (((int)1) > size_szOpenID)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString(ref szOpenID, (int)size_szOpenID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
			if (szOpenID[(int)(size_szOpenID - 1)] != 0)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int iStrLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szOpenID) + 1;
			if ( size_szOpenID != iStrLen)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}

		return iRet;
	}
}
}
