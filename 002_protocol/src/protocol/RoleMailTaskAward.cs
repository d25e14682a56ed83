/*
 * Holds two independent TDR-serializable types. RoleMailExtInfo has three int32 fields, and the
 * last of them is gated by version 503. TaskAwardDesc has three int32 fields that appear at every
 * version. Both follow the same pattern: the byte-array overloads check the buffer, wrap it and
 * delegate to the buffer overloads, which normalize cutVer and then handle the fields in
 * declaration order. The two types share no state and neither refers to the other.
 */
using System;

namespace protocol
{
/// <summary>
/// Packs iSysMailMaxReadCreateTime and iUsrMailMaxReadCreateTime at every version, and
/// iMustReadMailMaxReadCreateTime only from version 503 on.
/// </summary>
public class RoleMailExtInfo : tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
{

	public int iSysMailMaxReadCreateTime;

	public int iUsrMailMaxReadCreateTime;

	public int iMustReadMailMaxReadCreateTime;

	public RoleMailExtInfo()
	{
	}

	public static readonly   UInt32 BASEVERSION = 1;
	public static readonly   UInt32 CURRVERSION = 503;
	/// <summary>
	/// Version 503 is also CURRVERSION, so the default cutVer of 0 includes the third field, while
	/// any cutVer from 1 to 502 drops it.
	/// </summary>
	public static readonly   UInt32 VERSION_iMustReadMailMaxReadCreateTime = 503;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0 )
	{
		// A null or empty array, or a size larger than the array, returns
		// TDR_ERR_INVALID_BUFFER_PARAMETER before any writer exists.
		if( buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref hostWriteBuf, cutVer);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet ) {
			// The buffer and usedSize are assigned only on success, so after an error usedSize
			// keeps the caller's value.
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer = 0 )
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// Example: cutVer 600 is clamped to 503 and three values are written; cutVer 502 is kept
		// as given and only two are written.
		if( 0 == cutVer || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}

		if( cutVer < BASEVERSION ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32(iSysMailMaxReadCreateTime);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		iRet = destBuf.writeInt32(iUsrMailMaxReadCreateTime);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		// Pack and unpack must share this gate, or a reader would take the next bytes of the
		// stream as the third field.
		if( cutVer >= VERSION_iMustReadMailMaxReadCreateTime ) {
			iRet = destBuf.writeInt32(iMustReadMailMaxReadCreateTime);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
				return iRet;
			}
		}

		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer=0 )
	{
		if( buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrReadBuf hostReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack( ref hostReadBuf, cutVer);
		// usedSize is assigned even when unpack returns an error.
		usedSize = hostReadBuf.getUsedSize();
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if( 0 == cutVer || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}

		if( cutVer < BASEVERSION ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32(ref iSysMailMaxReadCreateTime);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iUsrMailMaxReadCreateTime);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		// The gate mirrors pack at the same cutVer, so the stream from a 502-level pack ends after
		// the second value.
		if( cutVer >= VERSION_iMustReadMailMaxReadCreateTime ) {
			iRet = srcBuf.readInt32(ref iMustReadMailMaxReadCreateTime);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
				return iRet;
			}
		} else {
			// An older stream holds no value for the third field, so it is set to 0 rather than
			// keeping whatever an earlier unpack stored.
			iMustReadMailMaxReadCreateTime=0;
		}

		return iRet;
	}

}
/// <summary>
/// Carries three int32 values and has only version 1, so its layout never varies: iAwardItemID,
/// iAwardRevID, iAwardNum.
/// </summary>
public class TaskAwardDesc : tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
{

	public int iAwardItemID;

	public int iAwardRevID;

	public int iAwardNum;

	public TaskAwardDesc()
	{
	}

	public static readonly   UInt32 BASEVERSION = 1;
	public static readonly   UInt32 CURRVERSION = 1;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0 )
	{
		// A null or empty array, or a size beyond its length, is rejected before anything is
		// packed.
		if( buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref hostWriteBuf, cutVer);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet ) {
			// Outputs are assigned only on success; on error the caller's usedSize is left as it
			// was.
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer = 0 )
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// Any cutVer collapses to 1 here, so a caller passing a higher container version still
		// gets the same three-field layout.
		if( 0 == cutVer || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}

		if( cutVer < BASEVERSION ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32(iAwardItemID);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		iRet = destBuf.writeInt32(iAwardRevID);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		iRet = destBuf.writeInt32(iAwardNum);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer=0 )
	{
		if( buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrReadBuf hostReadBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack( ref hostReadBuf, cutVer);
		// usedSize reflects the bytes the reader consumed even if a read failed.
		usedSize = hostReadBuf.getUsedSize();
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, UInt32 cutVer = 0)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if( 0 == cutVer || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}

		if( cutVer < BASEVERSION ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32(ref iAwardItemID);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iAwardRevID);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		// A short buffer stops at the first failing read; fields read before it keep their new
		// values and later ones keep their old values.
		iRet = srcBuf.readInt32(ref iAwardNum);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		return iRet;
	}

}
}
