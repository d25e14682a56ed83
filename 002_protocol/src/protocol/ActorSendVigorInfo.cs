/*
 * Converts two daily counters, a counted list of SendVigorRecord entries and a total count to and
 * from TDR buffers, with some fields gated by version. The byte-array pack and unpack overloads
 * check the buffer and delegate to the buffer overloads. Those overloads handle iSendDailyNum,
 * iReceiveDailyNum, iNum, the records and iTotalCount in that order. The effective cutVer decides
 * which optional fields are present, so both sides must use the same cutVer or the field
 * boundaries in the stream will not line up.
 */
using System;

namespace protocol
{
public class ActorSendVigorInfo : tsf4g_csharp_interface,tsf4g_tdr_csharp.IPackable,tsf4g_tdr_csharp.IUnpackable
{

	public int iSendDailyNum;

	public int iReceiveDailyNum;

	public int iNum;

	public SendVigorRecord[]astSendVigorRecordList;

	public int iTotalCount;

	public ActorSendVigorInfo()
	{
		// Pre-creates 200 records so pack can index any slot below iNum; unpack swaps this array
		// for one of length iNum.
		astSendVigorRecordList=new SendVigorRecord[200];
		for( int i=0; i<200; ++i ) {
			astSendVigorRecordList[i]=new SendVigorRecord();
		}
	}

	public static readonly   UInt32 BASEVERSION = 1;
	/// <summary>
	/// Each VERSION_ constant is the first version that carries its field: version 31 adds both
	/// daily counters, and version 153 adds iTotalCount.
	/// </summary>
	public static readonly   UInt32 CURRVERSION = 153;
	public static readonly   UInt32 VERSION_iSendDailyNum = 31;
	public static readonly   UInt32 VERSION_iReceiveDailyNum = 31;
	public static readonly   UInt32 VERSION_iTotalCount = 153;
	public tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer = 0 )
	{
		if( buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0) ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrWriteBuf hostWriteBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref hostWriteBuf, cutVer);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet ) {
			buffer = hostWriteBuf.getBeginPtr();
			usedSize = hostWriteBuf.getUsedSize();
		}

		return iRet;
	}

	public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, UInt32 cutVer = 0 )
	{
		tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		// Example: cutVer 0 or 200 becomes 153 and every field is written; cutVer 100 writes the
		// daily counters but not iTotalCount; cutVer 20 writes only iNum and the records.
		if( 0 == cutVer || CURRVERSION < cutVer ) {
			cutVer = CURRVERSION;
		}

		if( cutVer < BASEVERSION ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		if( cutVer >= VERSION_iSendDailyNum ) {
			iRet = destBuf.writeInt32(iSendDailyNum);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
				return iRet;
			}
		}

		if( cutVer >= VERSION_iReceiveDailyNum ) {
			iRet = destBuf.writeInt32(iReceiveDailyNum);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
				return iRet;
			}
		}

		iRet = destBuf.writeInt32(iNum);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
			return iRet;
		}

		// The count is already in the writer when these range checks run, so an out-of-range iNum
		// fails partway through.
		if( 0 > iNum ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 200 < iNum ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// After an unpack the array length equals the unpacked count, so raising iNum above that
		// length without reallocating fails here instead of indexing past the end.
		if( astSendVigorRecordList.Length < iNum ) {
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for (int i=0;i<iNum;++i ) {
			// Each record receives the already-normalized cutVer, so list members are packed at
			// the same version as this container.
			iRet = astSendVigorRecordList[i].pack(ref destBuf,cutVer);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
				return iRet;
			}
		}

		// iTotalCount comes after the record list, so where it sits in the stream depends on iNum
		// and on how each record is encoded.
		if( cutVer >= VERSION_iTotalCount ) {
			iRet = destBuf.writeInt32(iTotalCount);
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
		// usedSize is set whether or not unpack succeeded.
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

		if( cutVer >= VERSION_iSendDailyNum ) {
			iRet = srcBuf.readInt32(ref iSendDailyNum);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
				return iRet;
			}
		} else {
			// A field absent at the older version is reset to 0 rather than left as it was, so a
			// reused instance does not carry stale counters.
			iSendDailyNum=0;
		}

		if( cutVer >= VERSION_iReceiveDailyNum ) {
			iRet = srcBuf.readInt32(ref iReceiveDailyNum);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
				return iRet;
			}
		} else {
			iReceiveDailyNum=0;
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
		// The array is rebuilt to exactly iNum new records before reading, so iNum 0 yields an
		// empty list.
		astSendVigorRecordList = new SendVigorRecord[iNum];
		for( int _idx=0; _idx<iNum;++_idx) {
			astSendVigorRecordList[_idx]=new SendVigorRecord();
		}
		for (int i=0;i<iNum;++i ) {
			iRet = astSendVigorRecordList[i].unpack(ref srcBuf,cutVer);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
				return iRet;
			}
		}

		if( cutVer >= VERSION_iTotalCount ) {
			iRet = srcBuf.readInt32(ref iTotalCount);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet ) {
				return iRet;
			}
		} else {
			// As with the daily counters, streams older than version 153 leave iTotalCount at 0.
			iTotalCount=0;
		}

		return iRet;
	}

}
}
