/*
 * Converts a flag byte plus a counted list of CanReceiveVigorRecord entries to and from TDR
 * buffers. Each byte-array pack or unpack overload checks the buffer, wraps it in a TdrWriteBuf or
 * TdrReadBuf, and hands it to the buffer overload. That overload handles the fields in a fixed
 * order: chRefuseBoxFlag, then iNum, then iNum records. The iNum count ties both directions
 * together, so it must lie between 0 and 200 and must not exceed the array length.
 */
using System;

namespace protocol
{
public class ActorCanReceiveVigorInfo : tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
{

	public sbyte chRefuseBoxFlag;

	public int iNum;

	public CanReceiveVigorRecord[]astCanReceiveVigorRecord;

	public ActorCanReceiveVigorInfo()
	{
		// Fills all 200 slots with live records so pack can index any slot below iNum without
		// meeting a null; unpack later replaces this array with one sized exactly to iNum.
		astCanReceiveVigorRecord=new CanReceiveVigorRecord[200];
		for( int i=0; i<200; ++i ) {
			astCanReceiveVigorRecord[i]=new CanReceiveVigorRecord();
		}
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
		// Rejects a null or empty array and a size larger than the array; in that case nothing is
		// packed and usedSize is not assigned.
		if( buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref hostWriteBuf, cutVer);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet ) {
			// The buffer and usedSize are assigned only on success; after any error usedSize keeps
			// the caller's value.
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer = 0 )
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0 means the latest version, and anything above CURRVERSION is clamped down
		// to it, so cutVer 5 packs as version 1.
		if( 0 == cutVer || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}

		if( cutVer < BASEVERSION ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt8(chRefuseBoxFlag);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		iRet = destBuf.writeInt32(iNum);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		// The count is written before it is checked, so a negative or over-200 iNum fails only
		// after the flag and count are already in the writer.
		if( 0 > iNum ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 200 < iNum ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Catches an array shortened by an earlier unpack: after unpacking 3 records the array has
		// length 3, so setting iNum to 4 and packing returns TDR_ERR_VAR_ARRAY_CONFLICT.
		if( astCanReceiveVigorRecord.Length < iNum ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for (int i=0;i<iNum;++i ) {
			iRet = astCanReceiveVigorRecord[i].pack(ref destBuf,cutVer);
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
		// usedSize is assigned even when unpack fails, reporting how much the reader consumed up
		// to that point.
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

		iRet = srcBuf.readInt8(ref chRefuseBoxFlag);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iNum);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		if( 0 > iNum ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 200 < iNum ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Replaces the array with exactly iNum fresh records, so iNum 0 leaves an empty array and
		// the constructor's 200 slots are dropped.
		astCanReceiveVigorRecord = new CanReceiveVigorRecord[iNum];
		for( int _idx=0; _idx<iNum;++_idx) {
			astCanReceiveVigorRecord[_idx]=new CanReceiveVigorRecord();
		}
		for (int i=0;i<iNum;++i ) {
			// A failing record returns at once; values read before it are kept, and the later
			// slots stay default-constructed.
			iRet = astCanReceiveVigorRecord[i].unpack(ref srcBuf,cutVer);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
				return iRet;
			}
		}

		return iRet;
	}

}
}
