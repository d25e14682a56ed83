/*
 * Packs and unpacks one record made of ullFriendGID as an unsigned 64-bit value followed by iCount
 * as a 32-bit integer. The byte-array overloads check the buffer and wrap it for the buffer
 * overloads, which do the actual reads and writes. ActorCanReceiveVigorInfo calls those buffer
 * overloads once per list entry, sharing its own reader or writer, so the record's position in the
 * stream is set by the container.
 */
using System;

namespace protocol
{
public class CanReceiveVigorRecord : tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
{

	public UInt64 ullFriendGID;

	public int iCount;

	public CanReceiveVigorRecord()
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
		// A null or empty array, or a size beyond the array's length, is refused before any writer
		// is created.
		if( buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref hostWriteBuf, cutVer);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet ) {
			// The buffer and usedSize are assigned only when packing succeeded.
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer = 0 )
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// Only version 1 exists, so any cutVer passed in, including a container's higher one,
		// collapses to 1; both fields are written unless the writer reports an error.
		if( 0 == cutVer || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}

		if( cutVer < BASEVERSION ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeUInt64(ullFriendGID);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		iRet = destBuf.writeInt32(iCount);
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
		// usedSize is assigned even on failure, so callers must check the returned error before
		// trusting it.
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

		// Read order must mirror pack: the 64-bit ID first, then the count; if the first read
		// fails, the method returns before iCount is touched.
		iRet = srcBuf.readUInt64(ref ullFriendGID);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		iRet = srcBuf.readInt32(ref iCount);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		return iRet;
	}

}
}
