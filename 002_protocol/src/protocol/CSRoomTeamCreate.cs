/*
 * Converts room and team-creation messages to and from the TDR binary format: each class writes
 * its fields in declaration order through TdrWriteBuf and reads them back in the same order
 * through TdrReadBuf. The byte[] overloads of pack and unpack check the buffer, wrap it and hand
 * off to the buffer overloads. Those clamp the requested cut version and stop at the first status
 * that is not TDR_NO_ERROR. CSRoomRsp and CSRoomNotify write a one-byte operation code and then
 * reuse it as the union selector, so on both sides that byte must come before the union.
 */
using System;
using tsf4g_tdr_csharp;

//版本定义
namespace protocol 
{
/// <summary>
/// Response message laid out as a 32-bit iEno, an 8-bit operation code, then the union member that
/// the operation code selects.
/// </summary>
public class CSRoomRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iEno ;
	public sbyte chOperation ;
	/// <summary>
	/// Allocated in the constructor so pack and unpack can call into it without a null check; which
	/// union branch is used depends on chOperation at that moment.
	/// </summary>
	public CSRoomDataRsp stRoomDataRes ;
	public CSRoomRsp() 
	{
		stRoomDataRes = new CSRoomDataRsp() ;
	}

	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Upper bound for cutVer: a cut version of 0 or anything above 659 is treated as 659.
	/// </summary>
	public static readonly uint CURRVERSION = 659;
	public TdrError.ErrorType construct() 
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	/// <summary>
	/// Convenience overload over a raw array. On success, buffer is replaced by the array the write
	/// buffer reports and usedSize receives the bytes written. On failure, both are left untouched.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		// Rejects a null or empty array, or a size larger than the array, before any write is
		// attempted.
		if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
		    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
		TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) 
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// Normalizes the cut version. For example, cutVer 0 or 700 becomes 659, while 300 stays
		// 300 and is passed on unchanged to the union.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = destBuf.writeInt32(this.iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		ret = destBuf.writeInt8(this.chOperation);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		// The operation code just written is widened to Int64 and passed as the union selector, so
		// the branch packed here matches what a reader selects after reading that same byte.
		Int64 unionSel = this.chOperation;
		ret = this.stRoomDataRes.pack(unionSel, ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}

	/// <summary>
	/// Unlike pack, usedSize is set even when unpacking fails, giving the number of bytes consumed
	/// before the error.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
		    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) 
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = srcBuf.readInt32(ref this.iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		ret = srcBuf.readInt8(ref this.chOperation);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		// chOperation has already been overwritten by the byte read above, so the union is decoded
		// with the sender's selector, not with any earlier local value.
		Int64 unionSel = this.chOperation;
		ret = this.stRoomDataRes.unpack(unionSel, ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}
}


}

//版本定义
namespace protocol 
{

/// <summary>
/// Notification message laid out as an 8-bit operation code, a common room block, then the union
/// member that the operation code selects.
/// </summary>
public class CSRoomNotify : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public sbyte chOperation ;
	public CSRoomCommon stRoomCommon ;
	public CSRoomDataNotify stRoomDataNotify ;
	/// <summary>
	/// Both nested members are allocated up front so the pack and unpack paths can use them
	/// directly.
	/// </summary>
	public CSRoomNotify() 
	{
		stRoomCommon = new CSRoomCommon() ;
		stRoomDataNotify = new CSRoomDataNotify() ;
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 659;
	public TdrError.ErrorType construct() 
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
		    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
		TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) 
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = destBuf.writeInt8(this.chOperation);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		// The common block sits between the operation code and the union, so the selector byte is
		// not directly next to the union data on the wire.
		ret = this.stRoomCommon.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		// The selector comes from the operation code written first, so reader and writer choose
		// the same union branch.
		Int64 unionSel = this.chOperation;
		ret = this.stRoomDataNotify.pack(unionSel, ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
		    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) 
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = srcBuf.readInt8(ref this.chOperation);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		// Must be read before the union, matching the write order, or the union would be decoded
		// from the wrong offset.
		ret = this.stRoomCommon.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		// Uses the operation code read at the start of this method as the union selector.
		Int64 unionSel = this.chOperation;
		ret = this.stRoomDataNotify.unpack(unionSel, ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}
}


}

//版本定义
namespace protocol 
{

/// <summary>
/// Team-creation request. The first three ints are always present. Later fields are present only
/// when cutVer reaches their VERSION_ constant. Model, career and look ids are appended last
/// whatever the cut version.
/// </summary>
public class CSTeamCreateReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iRoomType ;
	public int iMapID ;
	public int iHardLevel ;
	public sbyte chNetworkType ;
	public int iNetworkDelay ;
	public int iPlayListCount ;
	/// <summary>
	/// Fixed storage of 10 entries; only the first iPlayListCount of them are serialized.
	/// </summary>
	public PlayListDetail[] astPlayList ;
	public byte bReconfirm ;
	public int iArmerSchemeID ;
	public ArmerEquipScheme stArmerEquipScheme ;
	public int iMatchSubType ;
	public uint iModelID;
	public uint iCarrerID;
	public uint iLookID;
	public CSTeamCreateReq() 
	{
		// Ten entries match the cap of 10 that pack and unpack enforce on iPlayListCount.
		astPlayList = new PlayListDetail[10];
		for (int i=0;i<10;++i)
		{
			astPlayList[i] = new PlayListDetail();
		}
		stArmerEquipScheme = new ArmerEquipScheme() ;
	}

	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Caps cutVer at 606, so a request clamped here always includes iMatchSubType.
	/// </summary>
	public static readonly uint CURRVERSION = 606;
	//chNetworkType
	public static readonly uint VERSION_chNetworkType = 182;
	//iNetworkDelay
	public static readonly uint VERSION_iNetworkDelay = 182;
	//iPlayListCount
	public static readonly uint VERSION_iPlayListCount = 216;
	//astPlayList
	public static readonly uint VERSION_astPlayList = 216;
	//bReconfirm
	public static readonly uint VERSION_bReconfirm = 454;
	//iArmerSchemeID
	public static readonly uint VERSION_iArmerSchemeID = 464;
	//stArmerEquipScheme
	public static readonly uint VERSION_stArmerEquipScheme = 464;
	//iMatchSubType
	public static readonly uint VERSION_iMatchSubType = 606;
	public TdrError.ErrorType construct() 
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
		    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
		TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) 
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// Example: with cutVer 300, the network type, network delay, play-list count and play-list
		// entries are written (thresholds 182 and 216). The reconfirm byte, armer scheme fields
		// and match subtype are skipped (454, 464, 606). The three trailing uint32 ids still
		// follow.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = destBuf.writeInt32(this.iRoomType);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		ret = destBuf.writeInt32(this.iMapID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		ret = destBuf.writeInt32(this.iHardLevel);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		// Each version check compares the field's introduction version with the clamped cutVer; a
		// field is included when cutVer is at least that version.
		if (VERSION_chNetworkType <= cutVer)
		{
			ret = destBuf.writeInt8(this.chNetworkType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_iNetworkDelay <= cutVer)
		{
			ret = destBuf.writeInt32(this.iNetworkDelay);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_iPlayListCount <= cutVer)
		{
			ret = destBuf.writeInt32(this.iPlayListCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_astPlayList <= cutVer)
		{
			// The count is checked for being negative, for exceeding 10, and against the array
			// length, before any entry is packed. A failing check returns an error, leaving the
			// bytes already written in the buffer.
			if (0 > (int)(this.iPlayListCount))
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (10 < (int)(this.iPlayListCount))
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Matters after unpack, which shrinks the array to the received count. Raising
			// iPlayListCount afterwards without resizing astPlayList makes pack fail here.
			if (this.astPlayList.Length < (int)(this.iPlayListCount))
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			// Entries are packed back to back with no per-entry length, so the reader relies on
			// the count written just before.
			for (int i=0; i<(int)(this.iPlayListCount); ++i)
			{
				ret = this.astPlayList[i].pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
		}
		if (VERSION_bReconfirm <= cutVer)
		{
			ret = destBuf.writeUInt8(this.bReconfirm);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_iArmerSchemeID <= cutVer)
		{
			ret = destBuf.writeInt32(this.iArmerSchemeID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_stArmerEquipScheme <= cutVer)
		{
			ret = this.stArmerEquipScheme.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_iMatchSubType <= cutVer)
		{
			ret = destBuf.writeInt32(this.iMatchSubType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}

		// These three ids have no version gate, so they are written after the last gated field on
		// every cut version.
		ret = destBuf.writeUInt32(iModelID);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeUInt32(iCarrerID);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = destBuf.writeUInt32(iLookID);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
		    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	/// <summary>
	/// Reads fields in the same order as pack, using the same thresholds. Gated fields absent at
	/// this cut version are set to zero or reconstructed instead of being read.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) 
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = srcBuf.readInt32(ref this.iRoomType);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		ret = srcBuf.readInt32(ref this.iMapID);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		ret = srcBuf.readInt32(ref this.iHardLevel);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		if (VERSION_chNetworkType <= cutVer)
		{
			ret = srcBuf.readInt8(ref this.chNetworkType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			// Below version 182 the field is absent from the stream, so it is reset rather than
			// keeping a stale value from a previous unpack.
			this.chNetworkType = 0;
		}
		if (VERSION_iNetworkDelay <= cutVer)
		{
			ret = srcBuf.readInt32(ref this.iNetworkDelay);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			this.iNetworkDelay = 0;
		}
		if (VERSION_iPlayListCount <= cutVer)
		{
			ret = srcBuf.readInt32(ref this.iPlayListCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			this.iPlayListCount = 0;
		}
		// The count read earlier is validated against the same limits pack uses before it is
		// trusted to size the array.
		if (VERSION_astPlayList <= cutVer)
		{
			if (0 > (int)(this.iPlayListCount))
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (10 < (int)(this.iPlayListCount))
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Replaces the array with one sized exactly to the received count. A count of 0 yields
			// an empty array.
			this.astPlayList = new PlayListDetail[(int)this.iPlayListCount];
			for (int i=0;i<(int)this.iPlayListCount ;++i)
			{
				this.astPlayList[i] = new PlayListDetail();
			}
			for (int i=0; i<(int)(this.iPlayListCount); ++i)
			{
				ret = this.astPlayList[i].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
		}
		else
		{
			// When play lists are absent from the stream, iPlayListCount was just set to 0, so
			// these checks pass and the loop below constructs no entries.
			if (0 > (int)(this.iPlayListCount))
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (10 < (int)(this.iPlayListCount))
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			for (int i=0; i<(int)(this.iPlayListCount); ++i)
			{
				ret = this.astPlayList[i].construct();
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
		}
		if (VERSION_bReconfirm <= cutVer)
		{
			ret = srcBuf.readUInt8(ref this.bReconfirm);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			this.bReconfirm = 0;
		}
		if (VERSION_iArmerSchemeID <= cutVer)
		{
			ret = srcBuf.readInt32(ref this.iArmerSchemeID);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			this.iArmerSchemeID = 0;
		}
		if (VERSION_stArmerEquipScheme <= cutVer)
		{
			ret = this.stArmerEquipScheme.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			// An absent armer scheme is reset through its construct method rather than being read.
			ret = this.stArmerEquipScheme.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		if (VERSION_iMatchSubType <= cutVer)
		{
			ret = srcBuf.readInt32(ref this.iMatchSubType);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
			this.iMatchSubType = 0;
		}

		// Read unconditionally, mirroring pack, after all version-gated fields.
		ret = srcBuf.readUInt32(ref iModelID);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readUInt32(ref iCarrerID);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		ret = srcBuf.readUInt32(ref iLookID);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return ret;
		}

		return ret;
	}
}


}

//版本定义
namespace protocol 
{

/// <summary>
/// Team-creation response carrying one 32-bit reserved int. With both versions at 1, every cut
/// version normalizes to 1.
/// </summary>
public class CSTeamCreateRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iReserve ;
	public CSTeamCreateRsp() 
	{
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct() 
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
		    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
		TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) 
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// The whole body is this one int, so a successful pack uses four bytes.
		ret = destBuf.writeInt32(this.iReserve);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
		{
		    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) 
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// Reading fails if fewer than four bytes remain, and usedSize then reports what was
		// consumed.
		ret = srcBuf.readInt32(ref this.iReserve);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		return ret;
	}
}


}
