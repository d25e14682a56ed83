/*
 * Serializes and deserializes several message records to and from byte buffers through TdrWriteBuf
 * and TdrReadBuf. The records are a friend or member entry with a 64-bit id and a one-byte status,
 * two online-list responses and a rank list that each carry a count followed by that many entries,
 * and three rank entry records. In every class the byte-array pack or unpack wraps the array in a
 * buffer object and calls the buffer overload. That overload normalizes the version, then writes
 * or reads the fields in declaration order and stops at the first code other than TDR_NO_ERROR.
 * List classes hand the same buffer and version to each element's overload, so entries follow the
 * count back to back and a reader must use the writer's field order and types.
 */
using tsf4g_tdr_csharp;
namespace protocol
{
/// <summary>
/// One entry in the online friend and guild member lists, written as ullFriendId through the
/// unsigned 64-bit writer and then bStatus through the unsigned 8-bit writer.
/// </summary>
public class CSInviteFriendData : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public ulong ullFriendId;
	public byte bStatus;
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// Does no initialization and always returns TDR_NO_ERROR; the fields keep their C# default of
	/// zero.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	/// <summary>
	/// Rejects a null or empty array, and a size larger than the array, before anything is written;
	/// a size of zero with a non-empty array passes this check. On success, buffer is reassigned
	/// from the write buffer's start and usedSize receives the bytes written; on failure, both keep
	/// the values the caller passed in.
	/// </summary>
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size );
		TdrError.ErrorType iRet = pack( ref destBuf, cutVer );
		if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// Version normalization: 0, or anything above CURRVERSION, becomes CURRVERSION. With both
		// constants at 1, inputs of 0, 1 and 7 all reach the BASEVERSION comparison as 1.
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// The id is written before the status, and unpack reads in that same order; changing one
		// side alone would shift every later field.
		iRet = destBuf.writeUInt64( ullFriendId );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8( bStatus );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		return iRet;
	}
	/// <summary>
	/// usedSize is assigned even when unpack fails, so after an error it shows how far the read
	/// buffer got rather than a full record size.
	/// </summary>
	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
		TdrError.ErrorType iRet = unpack( ref srcBuf, cutVer );
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// Each read fills its field directly through ref, so a failure on the status read leaves
		// ullFriendId already overwritten with the new value.
		iRet = srcBuf.readUInt64( ref ullFriendId );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8( ref bStatus );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		return iRet;
	}
}
/// <summary>
/// Response with an error code, a count and up to 200 friend entries, written as iEno, iRoleNum,
/// then exactly iRoleNum packed CSInviteFriendData records.
/// </summary>
public class CSGetFriendOnlineListRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iEno;
	public int iRoleNum;
	/// <summary>
	/// Only the first iRoleNum elements are serialized; slots past the count are ignored by pack.
	/// </summary>
	public CSInviteFriendData[] astFriendList;
	/// <summary>
	/// Preallocates all 200 entries so a caller can fill astFriendList[i] and set iRoleNum without
	/// allocating; unpack later replaces this array.
	/// </summary>
	public CSGetFriendOnlineListRsp()
	{
		astFriendList = new CSInviteFriendData[200];
		for (int i = 0; i < 200; i++)
		{
			astFriendList[i] = new CSInviteFriendData();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size );
		TdrError.ErrorType iRet = pack( ref destBuf, cutVer );
		if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		iRet = destBuf.writeInt32( iEno );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = destBuf.writeInt32( iRoleNum );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		// The count is checked only after it has been written, so a rejected count is already in
		// destBuf when pack fails, and the byte-array wrapper then leaves usedSize unchanged. The
		// valid range is 0 to 200 inclusive: -1 gives TDR_ERR_MINUS_REFER_VALUE and 201 gives
		// TDR_ERR_REFER_SURPASS_COUNT.
		if( 0 > iRoleNum )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 200 < iRoleNum )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Catches an array shorter than the count. This happens when unpack has shrunk the array
		// to an earlier count and the caller then raises iRoleNum: unpacking 3 entries and setting
		// iRoleNum to 5 yields TDR_ERR_VAR_ARRAY_CONFLICT.
		if( astFriendList.Length < iRoleNum )
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		// Elements are packed in index order with the same normalized cutVer, each one appending
		// to destBuf. With iRoleNum 0 the loop is skipped and only the two integers are written.
		for (int i = 0; i < iRoleNum; i++)
		{
			iRet = astFriendList[i].pack(ref destBuf, cutVer);
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}
		}
	
		return iRet;
	}
	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
		TdrError.ErrorType iRet = unpack( ref srcBuf, cutVer );
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		iRet = srcBuf.readInt32( ref iEno );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iRoleNum );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		// Same 0 to 200 bounds as pack, checked before the allocation below, so a count read from
		// the stream never sizes the array above 200 entries.
		if( 0 > iRoleNum )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 200 < iRoleNum )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// The array is replaced by one exactly iRoleNum long, so after unpack its Length equals
		// the count rather than 200. If an element read fails, this new array stays in place.
		astFriendList = new CSInviteFriendData[iRoleNum];
		for (int i = 0; i < iRoleNum; i++)
		{
			astFriendList[i] = new CSInviteFriendData();
		}
		// Every entry is allocated before any is read, so a failure partway through never leaves a
		// null slot; entries after the failing one keep zero fields.
		for (int i = 0; i < iRoleNum; i++)
		{
			iRet = astFriendList[i].unpack(ref srcBuf, cutVer);
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}
		}
	
		return iRet;
	}
}
/// <summary>
/// Same layout and rules as the friend list response, reusing CSInviteFriendData for each guild
/// member entry.
/// </summary>
public class CSGetGuildMemberOnlineListRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iEno;
	public int iRoleNum;
	public CSInviteFriendData[] astMemberList;
	public CSGetGuildMemberOnlineListRsp()
	{
		// Same 200-entry preallocation; unpack swaps in an array sized to the received count.
		astMemberList = new CSInviteFriendData[200];
		for (int i = 0; i < 200; i++)
		{
			astMemberList[i] = new CSInviteFriendData();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size );
		TdrError.ErrorType iRet = pack( ref destBuf, cutVer );
		if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		iRet = destBuf.writeInt32( iEno );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = destBuf.writeInt32( iRoleNum );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		// Range checks follow the write of the count. Length is compared last because
		// astMemberList may be shorter than 200 after an unpack.
		if( 0 > iRoleNum )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 200 < iRoleNum )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if( astMemberList.Length < iRoleNum )
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i = 0; i < iRoleNum; i++)
		{
			iRet = astMemberList[i].pack(ref destBuf, cutVer);
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}
		}
	
		return iRet;
	}
	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
		TdrError.ErrorType iRet = unpack( ref srcBuf, cutVer );
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	/// <summary>
	/// iEno and iRoleNum are read into the fields before validation. A rejected count such as 250
	/// therefore stays in iRoleNum when TDR_ERR_REFER_SURPASS_COUNT is returned, while
	/// astMemberList keeps its previous array.
	/// </summary>
	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		iRet = srcBuf.readInt32( ref iEno );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iRoleNum );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		if( 0 > iRoleNum )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 200 < iRoleNum )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		astMemberList = new CSInviteFriendData[iRoleNum];
		for (int i = 0; i < iRoleNum; i++)
		{
			astMemberList[i] = new CSInviteFriendData();
		}
		// Each member read advances the shared srcBuf, so member i starts where member i-1 ended.
		for (int i = 0; i < iRoleNum; i++)
		{
			iRet = astMemberList[i].unpack(ref srcBuf, cutVer);
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}
		}
	
		return iRet;
	}
}
/// <summary>
/// Rank entry of a 64-bit unsigned id followed by a signed 32-bit value; its layout matches
/// NormalRankExt field for field, though the two are separate types.
/// </summary>
public class EndlessRankExt : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public ulong ullGID;
	public int iValue;
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size );
		TdrError.ErrorType iRet = pack( ref destBuf, cutVer );
		if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// Id first, value second; if the value write fails, the id is already in destBuf.
		iRet = destBuf.writeUInt64( ullGID );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = destBuf.writeInt32( iValue );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		return iRet;
	}
	/// <summary>
	/// Same buffer checks as pack; unlike pack, usedSize is assigned whatever the outcome.
	/// </summary>
	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
		TdrError.ErrorType iRet = unpack( ref srcBuf, cutVer );
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// Read order mirrors pack: the unsigned 64-bit id, then the signed 32-bit value.
		iRet = srcBuf.readUInt64( ref ullGID );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iValue );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		return iRet;
	}
}
/// <summary>
/// Same wire form as EndlessRankExt: an unsigned 64-bit id, then a signed 32-bit value.
/// </summary>
public class NormalRankExt : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public ulong ullGID;
	public int iValue;
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size );
		TdrError.ErrorType iRet = pack( ref destBuf, cutVer );
		if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	/// <summary>
	/// Normalizes cutVer the same way as every other record here, then writes the two fields in
	/// declaration order.
	/// </summary>
	public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		iRet = destBuf.writeUInt64( ullGID );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = destBuf.writeInt32( iValue );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		return iRet;
	}
	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
		TdrError.ErrorType iRet = unpack( ref srcBuf, cutVer );
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	/// <summary>
	/// A failed value read returns with ullGID already holding the newly read id.
	/// </summary>
	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		iRet = srcBuf.readUInt64( ref ullGID );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iValue );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		return iRet;
	}
}
/// <summary>
/// Rank entry of four fields, written and read in this order: ullGID as unsigned 64-bit, iPrice as
/// signed 32-bit, dwUpTime as unsigned 32-bit and iCD as signed 32-bit.
/// </summary>
public class PowerRankExt : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public ulong ullGID;
	public int iPrice;
	public uint dwUpTime;
	public int iCD;
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size );
		TdrError.ErrorType iRet = pack( ref destBuf, cutVer );
		if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	/// <summary>
	/// Stops at the first failed write; any fields before it are already in destBuf.
	/// </summary>
	public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		iRet = destBuf.writeUInt64( ullGID );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = destBuf.writeInt32( iPrice );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32( dwUpTime );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = destBuf.writeInt32( iCD );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		return iRet;
	}
	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
		TdrError.ErrorType iRet = unpack( ref srcBuf, cutVer );
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		iRet = srcBuf.readUInt64( ref ullGID );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iPrice );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		// Each reader matches the writer pack uses for the same field: unsigned for dwUpTime,
		// signed for iPrice and iCD.
		iRet = srcBuf.readUInt32( ref dwUpTime );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		iRet = srcBuf.readInt32( ref iCD );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}
	
		return iRet;
	}
}
/// <summary>
/// List of up to 200 EndlessRankExt entries preceded only by iRoleNum, with no error code field;
/// the count and array follow the same rules as the online-list responses.
/// </summary>
public class EndlessRankList : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iRoleNum;
	public EndlessRankExt[] astEndlessRankExt;
	public EndlessRankList()
	{
		// Preallocates the full 200 entries so pack can run for any count up to the limit before
		// the first unpack.
		astEndlessRankExt = new EndlessRankExt[200];
		for (int i = 0; i < 200; i++)
		{
			astEndlessRankExt[i] = new EndlessRankExt();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf( ref buffer, size );
		TdrError.ErrorType iRet = pack( ref destBuf, cutVer );
		if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		// The count leads the record; with iRoleNum 2 the stream holds the count and then two
		// id-value pairs.
		iRet = destBuf.writeInt32( iRoleNum );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		if( 0 > iRoleNum )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 200 < iRoleNum )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// After an unpack, the array is exactly as long as the count read, so raising iRoleNum
		// without resizing the array makes this check return TDR_ERR_VAR_ARRAY_CONFLICT.
		if( astEndlessRankExt.Length < iRoleNum )
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i = 0; i < iRoleNum; i++)
		{
			iRet = astEndlessRankExt[i].pack(ref destBuf, cutVer);
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}
		}
	
		return iRet;
	}
	public TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
		TdrError.ErrorType iRet = unpack( ref srcBuf, cutVer );
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf, uint cutVer )
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if( 0 == cutVer || CURRVERSION < cutVer )
		{
			cutVer = CURRVERSION;
		}
		
		if( BASEVERSION > cutVer )
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
		iRet = srcBuf.readInt32( ref iRoleNum );
		if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
		{
			return iRet;
		}

		if( 0 > iRoleNum )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 200 < iRoleNum )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Replaces the array with one sized to the count. Reading a count of 0 leaves an empty
		// array, and a later pack with iRoleNum 0 still succeeds against it.
		astEndlessRankExt = new EndlessRankExt[iRoleNum];
		for (int i = 0; i < iRoleNum; i++)
		{
			astEndlessRankExt[i] = new EndlessRankExt();
		}
		for (int i = 0; i < iRoleNum; i++)
		{
			// Returns the code of the first failing entry; entries already read keep their values
			// and the rest stay zero.
			iRet = astEndlessRankExt[i].unpack(ref srcBuf, cutVer);
			if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
			{
				return iRet;
			}
		}
	
		return iRet;
	}
}
}
