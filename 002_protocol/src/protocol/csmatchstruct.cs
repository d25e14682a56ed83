/*
 * Message bodies that are turned into bytes and read back through the tsf4g_tdr_csharp write and
 * read buffers. Every class has two pack and two unpack overloads. The byte-array overload checks
 * the array, wraps it in a TdrWriteBuf or TdrReadBuf, and passes it to the stream overload. The
 * stream overload normalizes the cut version, then writes or reads each field in declared order,
 * stopping at the first error code. Nested values (ClientSecRoundEnd, CSMatchPlayerScore,
 * CSVector3s) are handled by calling their stream overloads with the same buffer and cut version,
 * so the bytes of one message are laid out one after another. Fields added after the base version
 * are guarded by VERSION_ constants, and read and write order must stay the same for the bytes to
 * line up.
 */
namespace protocol {

/// <summary>
/// Request whose whole body is the nested ClientSecRoundEnd. It has its own version window of 76 to
/// 681, and that window is checked before delegating, so a cut version of 50 fails here whatever
/// the nested type would accept.
/// </summary>
public class CSMatchClientSecRoundEndReq  : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
	/// <summary>
	/// Created in the constructor, so pack and unpack can call into it on a freshly built object
	/// without a null check.
	/// </summary>
	public ClientSecRoundEnd stClientSecRoundEnd;

	public CSMatchClientSecRoundEndReq ()
	{
		this.stClientSecRoundEnd = new ClientSecRoundEnd ();
	}
	/*BASEVERSION*/
	public static readonly uint BASEVERSION = 76;
	/*CURRVERSION*/
	public static readonly uint CURRVERSION = 681;

	/// <summary>
	/// Does no work and always reports TDR_NO_ERROR. Fields keep their C# defaults or the values
	/// set in the constructor.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	/// <summary>
	/// Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or when size exceeds the
	/// array length. Otherwise it encodes into at most size bytes of the array.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( (null == buffer) || (0 ==buffer.GetLength(0)) || (size > buffer.GetLength(0)) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		// The write buffer is bound to the caller's array with size as its limit, so an oversized
		// body comes back as an error code from the write calls rather than as a longer array.
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		
		if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			// Only on success are the caller's buffer reference and usedSize replaced with the
			// write buffer's start and byte count. On any error both ref arguments are left as
			// they were passed in.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return ret;
	}
	
	/// <summary>
	/// Stream overload used both by the byte-array wrapper and by enclosing messages. It writes at
	/// the current position of destBuf, after whatever an outer message has already written.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		// A cut version of 0 means the current version, and anything newer is clamped down. For
		// example, 0 or 900 become 681, while 100 stays 100.
		if( (cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		
		// Checked after clamping, so only an explicit value from 1 to 75 reaches this error, and
		// it returns before any byte is written.
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// The clamped cut version is passed down, so the nested struct leaves out any fields newer
		// than that version.
		ret = this.stClientSecRoundEnd.pack(ref destBuf, cutVer);
		
		// The same check-and-return follows every field. With only one field it ends in the same
		// return, but it keeps the pattern that later fields rely on.
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Same argument checks as the byte-array pack. It reads from the first size bytes of the
	/// array.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( (null == buffer) || (0 ==buffer.GetLength(0)) || (size > buffer.GetLength(0)) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		
		// Unlike pack, usedSize is set whether or not decoding succeeded, so after a failure it
		// shows how many bytes were consumed before the error.
		usedSize = srcBuf.getUsedSize();
		
		return ret;
	}
	
	/// <summary>
	/// Mirror of the stream pack. The cut version must match the one the sender used, or the nested
	/// struct reads a different set of fields.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if( (cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		ret = this.stClientSecRoundEnd.unpack(ref srcBuf, cutVer);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		return ret;
	}
	
}

/// <summary>
/// Request with a single one-byte field. Both its base and current versions are 1.
/// </summary>
public class CSMatchSyncServerTimeReq  : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
	/// <summary>
	/// The only field, written and read as one signed byte, so the body is exactly one byte long.
	/// </summary>
	public sbyte chReserve;

	/*BASEVERSION*/
	public static readonly uint BASEVERSION = 1;
	/*CURRVERSION*/
	public static readonly uint CURRVERSION = 1;

	/// <summary>
	/// Does nothing and reports success.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	/// <summary>
	/// Argument checks as in the other byte-array packs. The buffer and usedSize are only updated
	/// when encoding succeeds.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( (null == buffer) || (0 ==buffer.GetLength(0)) || (size > buffer.GetLength(0)) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		
		if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return ret;
	}
	
	/// <summary>
	/// Writes the single byte after the version check.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		// Because the current version is 1, this turns 0 and every value above 1 into 1, so after
		// this line cutVer is 1 for every input.
		if( (cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		
		// Unreachable for this class: the clamping above always leaves cutVer at 1, which equals
		// BASEVERSION.
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		ret = destBuf.writeInt8(this.chReserve);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Sets usedSize from the read buffer even when unpacking fails.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( (null == buffer) || (0 ==buffer.GetLength(0)) || (size > buffer.GetLength(0)) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		
		usedSize = srcBuf.getUsedSize();
		
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if( (cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// Consumes one byte into chReserve. If the source is exhausted, the read buffer's error
		// code is returned as is.
		ret = srcBuf.readInt8(ref this.chReserve);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		return ret;
	}
	
}

/// <summary>
/// Response carrying a single unsigned 32-bit value, with a fixed version of 1 like the request.
/// </summary>
public class CSMatchSyncServerTimeRsp  : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
	/// <summary>
	/// Written and read as an unsigned 32-bit integer; the body is exactly these four bytes.
	/// </summary>
	public uint dwServerTime;

	/*BASEVERSION*/
	public static readonly uint BASEVERSION = 1;
	/*CURRVERSION*/
	public static readonly uint CURRVERSION = 1;

	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	/// <summary>
	/// Fails with TDR_ERR_INVALID_BUFFER_PARAMETER before touching the array when the arguments are
	/// inconsistent.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( (null == buffer) || (0 ==buffer.GetLength(0)) || (size > buffer.GetLength(0)) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		
		if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		// With CURRVERSION at 1, every cut version ends up as 1, so the four-byte layout never
		// changes.
		if( (cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		ret = destBuf.writeUInt32(this.dwServerTime);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		return ret;
	}
	
	/// <summary>
	/// usedSize reflects the bytes consumed even when the read returns an error.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( (null == buffer) || (0 ==buffer.GetLength(0)) || (size > buffer.GetLength(0)) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		
		usedSize = srcBuf.getUsedSize();
		
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if( (cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// Reads four bytes into dwServerTime. Only the read buffer's result decides success.
		ret = srcBuf.readUInt32(ref this.dwServerTime);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		return ret;
	}
	
}

/// <summary>
/// Per-player record with five fields that are always present, followed by four fields that each
/// appear only from a given version. For example, at cut version 63 the body is 18 bytes (2 + 4×4),
/// at 96 it grows to 23 bytes, at 389 to 24, and from 469 it is 32 bytes.
/// </summary>
public class CSMatchPlayerScore  : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
	public ushort wCharacterId;
	public int iTeamId;
	public int iPlayerKillCount;
	public int iPlayerDeadCount;
	public int iPlayerHeadShotCount;
	public int iPlayerMutiKillCount;
	public sbyte chIsCheat;
	public sbyte chIsAIPlayer;
	public ulong ullRoleId;

	/*BASEVERSION*/
	public static readonly uint BASEVERSION = 1;
	/*CURRVERSION*/
	public static readonly uint CURRVERSION = 469;


	/// <summary>
	/// The minimum cut version at which each later field is on the wire. The values rise in field
	/// order (64, 96, 389, 469), so any cut version includes a leading run of the optional fields
	/// and never skips one in the middle.
	/// </summary>
	public static readonly uint VERSION_iPlayerMutiKillCount = 64;
	public static readonly uint VERSION_chIsCheat = 96;
	public static readonly uint VERSION_chIsAIPlayer = 389;
	public static readonly uint VERSION_ullRoleId = 469;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	/// <summary>
	/// Byte-array entry point for a standalone record. Inside CSMatchSyncScoreNotify only the
	/// stream overload is used.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( (null == buffer) || (0 ==buffer.GetLength(0)) || (size > buffer.GetLength(0)) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		
		if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return ret;
	}
	
	/// <summary>
	/// Normalizes the cut version against 469. An outer message passing 494 is clamped here to 469,
	/// so all four optional fields are written.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if( (cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// The fixed prefix is written unconditionally, in this order: unsigned 16-bit, then four
		// signed 32-bit values. The reader must follow the same order.
		ret = destBuf.writeUInt16(this.wCharacterId);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(this.iTeamId);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(this.iPlayerKillCount);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(this.iPlayerDeadCount);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(this.iPlayerHeadShotCount);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		// Each optional field is skipped entirely below its threshold, which shortens the body.
		// The reader has to use the same cut version so it does not take the next field's bytes
		// for this one.
		if (cutVer >= VERSION_iPlayerMutiKillCount)
		{
			ret = destBuf.writeInt32(this.iPlayerMutiKillCount);
		
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
		}
		
		if (cutVer >= VERSION_chIsCheat)
		{
			ret = destBuf.writeInt8(this.chIsCheat);
		
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
		}
		
		if (cutVer >= VERSION_chIsAIPlayer)
		{
			ret = destBuf.writeInt8(this.chIsAIPlayer);
		
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
		}
		
		// The last and widest field, eight bytes from version 469 on.
		if (cutVer >= VERSION_ullRoleId)
		{
			ret = destBuf.writeUInt64(this.ullRoleId);
		
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Argument checks and the usedSize report match the other byte-array unpacks.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( (null == buffer) || (0 ==buffer.GetLength(0)) || (size > buffer.GetLength(0)) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		
		usedSize = srcBuf.getUsedSize();
		
		return ret;
	}
	
	/// <summary>
	/// Reads the fixed prefix, then the optional fields under the same gates as pack.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if( (cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// Reads mirror the writes type for type; changing a width on one side only would shift
		// every later field.
		ret = srcBuf.readUInt16(ref this.wCharacterId);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref this.iTeamId);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref this.iPlayerKillCount);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref this.iPlayerDeadCount);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref this.iPlayerHeadShotCount);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		// When the cut version is below the threshold, no bytes are consumed for this field, which
		// keeps the stream aligned with what a writer at that version produced.
		if (cutVer >= VERSION_iPlayerMutiKillCount)
		{
			ret = srcBuf.readInt32(ref this.iPlayerMutiKillCount);
		
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
		}
		else
		{
			// Reset to 0 rather than left alone, so reusing an object for a second unpack at an
			// older version does not keep the value from the earlier message.
			iPlayerMutiKillCount = 0;
		}
		
		if (cutVer >= VERSION_chIsCheat)
		{
			ret = srcBuf.readInt8(ref this.chIsCheat);
		
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
		}
		else
		{
			// Absent before version 96; zeroed for the same reuse reason as the field above.
			chIsCheat = 0;
		}
		
		if (cutVer >= VERSION_chIsAIPlayer)
		{
			ret = srcBuf.readInt8(ref this.chIsAIPlayer);
		
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
		}
		else
		{
			// Absent before version 389; zeroed when not read.
			chIsAIPlayer = 0;
		}
		
		if (cutVer >= VERSION_ullRoleId)
		{
			ret = srcBuf.readUInt64(ref this.ullRoleId);
		
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
		}
		else
		{
			// Absent before version 469; zeroed when not read.
			ullRoleId = 0;
		}
		
		return ret;
	}
	
}

/// <summary>
/// Score update carrying two team totals, a player count, that many CSMatchPlayerScore entries, and
/// an iMatchSubType from version 494. The list has no fixed size on the wire: iPlayerCount alone
/// decides how many entries follow.
/// </summary>
public class CSMatchSyncScoreNotify  : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
	public int iRedTeamScore;
	public int iBlueTeamScore;
	/// <summary>
	/// Controls how many list entries are written and read. Pack and unpack only accept values from
	/// 0 to 10.
	/// </summary>
	public int iPlayerCount;
	/// <summary>
	/// Holds ten entries after construction. After an unpack it holds exactly iPlayerCount entries.
	/// </summary>
	public CSMatchPlayerScore[] astPlayerList;
	public int iMatchSubType;

	/*BASEVERSION*/
	public static readonly uint BASEVERSION = 1;
	/*CURRVERSION*/
	public static readonly uint CURRVERSION = 494;

	public CSMatchSyncScoreNotify ()
	{
		// Ten default entries are created so that pack works on a new object for any count up to
		// the limit of 10.
		this.astPlayerList = new CSMatchPlayerScore[10];
		for( int i=0; i<10; ++i)
		{
			this.astPlayerList[i] = new CSMatchPlayerScore();
		}
	}
	/// <summary>
	/// Threshold for the trailing field that follows the list.
	/// </summary>
	public static readonly uint VERSION_iMatchSubType = 494;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	/// <summary>
	/// Fails before encoding when the array arguments are inconsistent, and leaves usedSize
	/// unchanged on error.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( (null == buffer) || (0 ==buffer.GetLength(0)) || (size > buffer.GetLength(0)) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		
		if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return ret;
	}
	
	/// <summary>
	/// Writes the header, then the list, then the optional trailing field. For example, at cut
	/// version 494 with two players: 12 header bytes + 2 × 32 + 4 = 80 bytes.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if( (cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		ret = destBuf.writeInt32(this.iRedTeamScore);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(this.iBlueTeamScore);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		// The count is written to destBuf before it is range-checked, so a failure below returns
		// after these bytes have already been added.
		ret = destBuf.writeInt32(this.iPlayerCount);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
	
		// A negative count returns TDR_ERR_MINUS_REFER_VALUE, and a count above 10 (for example
		// 12) returns TDR_ERR_REFER_SURPASS_COUNT.
		if(this.iPlayerCount < 0)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		
		if(this.iPlayerCount > 10)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		
		// Covers an array that is shorter than the count. For example, after unpacking 3 entries
		// the array has length 3, and setting iPlayerCount to 5 then gives
		// TDR_ERR_VAR_ARRAY_CONFLICT instead of an index exception.
		if(this.astPlayerList.Length < this.iPlayerCount)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		/*array astPlayerList*/
		for(int i = 0; i <this.iPlayerCount; i++)
		{
			// Only the first iPlayerCount entries are written, each with the outer cut version;
			// any entries beyond the count are ignored.
			ret = this.astPlayerList[i].pack(ref destBuf, cutVer);

			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
		}
		
		// Written after the variable-length list, so a reader can only reach it after consuming
		// every entry.
		if (cutVer >= VERSION_iMatchSubType)
		{
			ret = destBuf.writeInt32(this.iMatchSubType);
		
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Byte-array unpack. usedSize is set from the read buffer whatever the result.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( (null == buffer) || (0 ==buffer.GetLength(0)) || (size > buffer.GetLength(0)) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		
		usedSize = srcBuf.getUsedSize();
		
		return ret;
	}
	
	/// <summary>
	/// Mirror of the stream pack. It replaces astPlayerList once the count has passed its range
	/// checks.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if( (cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		ret = srcBuf.readInt32(ref this.iRedTeamScore);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref this.iBlueTeamScore);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		// The count comes from the stream and is range-checked before it is used to size anything.
		ret = srcBuf.readInt32(ref this.iPlayerCount);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
	
		// The range checks run before allocation, so a negative or very large count read from the
		// wire never sizes the array.
		if(this.iPlayerCount < 0)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		
		if(this.iPlayerCount > 10)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// A fresh array sized exactly to the count replaces the ten preallocated entries. A count
		// of 0 leaves an empty array, and the next pack then needs iPlayerCount to stay at 0 or
		// fit the new length.
		this.astPlayerList = new CSMatchPlayerScore[this.iPlayerCount];
		for(int i = 0; i < this.iPlayerCount; ++i)
		{
			this.astPlayerList[i] = new CSMatchPlayerScore();
		}
		/*array astPlayerList refer to iPlayerCount */
		for(int i=0; i < this.iPlayerCount; i++)
		{
			// Each entry is read with the outer cut version, so the fields it contains match what
			// the sender wrote. If any entry fails, the method returns that error with the list
			// only partly filled.
			ret = this.astPlayerList[i].unpack(ref srcBuf, cutVer);

			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
		}

		// Read only after the whole list; below version 494 it is not on the wire.
		if (cutVer >= VERSION_iMatchSubType)
		{
			ret = srcBuf.readInt32(ref this.iMatchSubType);
		
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
			{
				return ret;
			}
		}
		else
		{
			// Zeroed when the cut version predates it, so a reused object does not keep the
			// previous message's value.
			iMatchSubType = 0;
		}
		
		return ret;
	}
	
}

/// <summary>
/// Notification made of three signed 32-bit values followed by a nested CSVector3s. It has a single
/// version, 1.
/// </summary>
public class CSMatchSpawnPickupNotify  : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
	public int iPickupId;
	public int iPickupResId;
	public int iCoverId;
	/// <summary>
	/// Created in the constructor, so pack and unpack can delegate to it directly.
	/// </summary>
	public CSVector3s stSpawnPosition;

	/*BASEVERSION*/
	public static readonly uint BASEVERSION = 1;
	/*CURRVERSION*/
	public static readonly uint CURRVERSION = 1;

	public CSMatchSpawnPickupNotify ()
	{
		this.stSpawnPosition = new CSVector3s ();
	}
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( (null == buffer) || (0 ==buffer.GetLength(0)) || (size > buffer.GetLength(0)) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		
		if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return ret;
	}
	
	/// <summary>
	/// After the version check, writes the three integers and then the nested position, stopping at
	/// the first error.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if( (cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		ret = destBuf.writeInt32(this.iPickupId);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(this.iPickupResId);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		ret = destBuf.writeInt32(this.iCoverId);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		// The position is written last with the same cut version, so its layout depends on its own
		// version rules.
		ret = this.stSpawnPosition.pack(ref destBuf, cutVer);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Checks the arguments, then reads through the stream overload, reporting usedSize even on
	/// failure.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( (null == buffer) || (0 ==buffer.GetLength(0)) || (size > buffer.GetLength(0)) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		
		usedSize = srcBuf.getUsedSize();
		
		return ret;
	}
	
	/// <summary>
	/// Reads the three integers and then the position, in the same order pack wrote them.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if( (cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		ret = srcBuf.readInt32(ref this.iPickupId);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref this.iPickupResId);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		ret = srcBuf.readInt32(ref this.iCoverId);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		// Fills the existing stSpawnPosition in place rather than allocating a new one.
		ret = this.stSpawnPosition.unpack(ref srcBuf, cutVer);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		return ret;
	}
	
}

/// <summary>
/// Request carrying a single signed 32-bit value, with both versions fixed at 1.
/// </summary>
public class CSMatchGainPickupReq  : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
	public int iPickupId;

	/*BASEVERSION*/
	public static readonly uint BASEVERSION = 1;
	/*CURRVERSION*/
	public static readonly uint CURRVERSION = 1;

	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	/// <summary>
	/// Returns an error without writing when the array is null or empty, or when size exceeds its
	/// length.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( (null == buffer) || (0 ==buffer.GetLength(0)) || (size > buffer.GetLength(0)) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer,size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		
		if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		
		return ret;
	}
	
	/// <summary>
	/// cutVer always ends up as 1 after clamping, so the body is always the same four bytes.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if( (cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		ret = destBuf.writeInt32(this.iPickupId);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		return ret;
	}
	
	/// <summary>
	/// Byte-array unpack following the same argument rules as pack, with usedSize set even on
	/// error.
	/// </summary>
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if( (null == buffer) || (0 ==buffer.GetLength(0)) || (size > buffer.GetLength(0)) )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer,size);
		
		tsf4g_tdr_csharp.TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		
		usedSize = srcBuf.getUsedSize();
		
		return ret;
	}
	
	public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		
		if( (cutVer == 0) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		
		if (cutVer < BASEVERSION)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// Reads four bytes into iPickupId. A short source is reported through the returned error
		// code.
		ret = srcBuf.readInt32(ref this.iPickupId);
		
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}
		
		return ret;
	}
	
}

}
