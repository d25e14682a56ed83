/*
 * Serializes a fixed-size record of five 32-bit integers and one 64-bit opponent id, 28 bytes in
 * total, through the TDR read and write buffers. The byte[] overloads wrap the caller's array in a
 * buffer and hand off to the buffer overloads, which handle the fields in the same fixed order on
 * both sides.
 */
using System;using System.Collections.Generic;
using tsf4g_tdr_csharp;
namespace protocol{
public class PayBetSolo : tsf4g_csharp_interface , IPackable , IUnpackable 
{
	public int iBetId;
	public int iResult;
	public int iBattleId;
	/// <summary>
	/// This is the only 8-byte field; the wire layout has 12 bytes before it and 8 bytes after it.
	/// </summary>
	public ulong ullOppId;
	public int iIsCheat;
	public int iOppElo;
	/// <summary>
	/// Because CURRVERSION is 1, any cutVer passed in is clamped to 1.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// Has no defaults to set and returns no error; unset fields stay 0.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	/// <summary>
	/// Fails on a null or empty buffer or on a size past its end. On success usedSize becomes the
	/// packed length, 28 bytes.
	/// </summary>
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (( buffer == null ) || (buffer.GetLength(0) == 0) ||  (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	/// <summary>
	/// Write order is iBetId, iResult, iBattleId, ullOppId, iIsCheat, iOppElo. On the first failed
	/// write the method returns at once, so the fields before it have already been written.
	/// </summary>
	public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
give_cutVer_default_value:
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
check_version_cut:
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iBetId);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iResult);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iBattleId);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeUInt64((System.UInt64)this.ullOppId);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iIsCheat);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iOppElo);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		return iRet;
	}
	/// <summary>
	/// usedSize is set even when the read fails, so it shows how many bytes were consumed before
	/// the error.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (( buffer == null ) || (buffer.GetLength(0) == 0) ||  (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref  buffer, size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf,  cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	/// <summary>
	/// Reads the fields in the same order pack writes them. A short buffer stops at the first field
	/// that cannot be read, and the earlier fields keep their new values.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
give_cutVer_default_value:
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
check_version_cut:
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = srcBuf.readInt32(ref this.iBetId);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iResult);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iBattleId);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readUInt64(ref this.ullOppId);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iIsCheat);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iOppElo);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		return iRet;
	}
}
}
