/*
 * Holds four integer score and time fields, a map count, up to ten pass-data entries and one
 * drop-info record, and moves them to and from a versioned binary stream through the TDR buffers.
 * The byte-array pack and unpack wrap the caller's array in a TdrWriteBuf or TdrReadBuf and
 * delegate to the buffer overloads. Those overloads clamp cutVer and then visit fields in a fixed
 * order: the four ints, iMapCount from version 196, iMapCount pass entries from 196, and drop info
 * from 203. Nested records get the same clamped cutVer, and the first error code stops the walk.
 */
using System;
using System.Runtime.CompilerServices;
using tsf4g_tdr_csharp;

namespace protocol
{
public class MultiPveBaseData : tsf4g_csharp_interface, IPackable, IUnpackable {
	public int iFarWeekMaxScore;
	public int iLastWeekMaxScore;
	public int iCurrWeekMaxScore;
	public int iLastUpdateTime;
	public int iMapCount;
	public MultiPvePassData[] astPassData;
	public MultiPveDropInfo stPropDropInfo;
	public MultiPveBaseData() {
		// The constructor fills all ten slots, so pack can run on a fresh object with any
		// iMapCount up to ten; unpack later replaces this array with one of exactly iMapCount
		// elements.
		astPassData = new MultiPvePassData[10];
		for (int i=0; i<10; ++i) {
			astPassData[i] = new MultiPvePassData();
		}
		stPropDropInfo = new MultiPveDropInfo();
	}
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 203;
	/// <summary>
	/// A field is written or read only when the clamped cutVer is at least its VERSION_ value;
	/// cutVer 200, for example, includes iMapCount and the pass entries but skips stPropDropInfo.
	/// </summary>
	public static readonly UInt32 VERSION_iMapCount = 196;
	public static readonly UInt32 VERSION_astPassData = 196;
	public static readonly UInt32 VERSION_stPropDropInfo = 203;
	public TdrError.ErrorType construct() {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) {
		if (null==buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf srcBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet  = this.pack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet) {
			// buffer and usedSize change only on success; on an error the caller's values are left
			// as they were, even though earlier fields may already have gone through the write
			// buffer.
			buffer = srcBuf.getBeginPtr();
			usedSize = srcBuf.getUsedSize();
		}

		return iRet;
	}
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer) {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0 or above 203 means the current layout, so 0 and 500 both become 203.
		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet  = destBuf.writeInt32(this.iFarWeekMaxScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = destBuf.writeInt32(this.iLastWeekMaxScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = destBuf.writeInt32(this.iCurrWeekMaxScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = destBuf.writeInt32(this.iLastUpdateTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		if (VERSION_iMapCount <= cutVer)  {
			iRet  = destBuf.writeInt32(this.iMapCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}
		}

		if (VERSION_astPassData <= cutVer) {
			// The count was written above, before these checks, so a count outside 0 to 10 fails
			// after part of the record has already gone into the buffer.
			if ( 0 > this.iMapCount ) {
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if ( 10 < this.iMapCount ) {
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Stops the loop from running past a shorter array. For example, unpacking three
			// entries and then setting iMapCount to 5 returns TDR_ERR_VAR_ARRAY_CONFLICT.
			if (this.astPassData.Length < this.iMapCount) {
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			for (int i1=0; i1<this.iMapCount; ++i1) {
				iRet  = this.astPassData[i1].pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
					return iRet;
				}
			}
		}

		if (VERSION_stPropDropInfo <= cutVer) {
			iRet  = this.stPropDropInfo.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}
		}

		return iRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer) {
		if (null==buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet  = this.unpack(ref srcBuf, cutVer);
		// usedSize is set from the read buffer whether or not unpack succeeded.
		usedSize = srcBuf.getUsedSize();

		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer) {
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet  = srcBuf.readInt32(ref this.iFarWeekMaxScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = srcBuf.readInt32(ref this.iLastWeekMaxScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = srcBuf.readInt32(ref this.iCurrWeekMaxScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		iRet  = srcBuf.readInt32(ref this.iLastUpdateTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
			return iRet;
		}

		if (VERSION_iMapCount <= cutVer) {
			iRet  = srcBuf.readInt32(ref this.iMapCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}
		} else {
			// Older layouts carry no count, so it is zeroed rather than left at a stale value.
			this.iMapCount = 0;
		}

		if (VERSION_astPassData <= cutVer) {
			// The range is checked before the array is allocated, because a negative length would
			// make the allocation throw instead of returning an error code.
			if ( 0 > this.iMapCount) {
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if ( 10 < this.iMapCount ) {
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			this.astPassData = new MultiPvePassData[this.iMapCount];
			for (int i1=0; i1 < this.iMapCount; ++i1) {
				this.astPassData[i1] = new MultiPvePassData();
			}

			for (int i1=0; i1<this.iMapCount; ++i1) {
				iRet  = this.astPassData[i1].unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
					return iRet;
				}
			}
		} else {
			// On this path iMapCount was zeroed above, so these checks pass and construct is
			// called on no entry.
			if ( 0 > this.iMapCount ) {
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if ( 10 < this.iMapCount ) {
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			for (int i1=0; i1<this.iMapCount; ++i1) {
				iRet  = this.astPassData[i1].construct();
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
					return iRet;
				}
			}
		}

		if (VERSION_stPropDropInfo <= cutVer) {
			iRet  = this.stPropDropInfo.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}
		} else {
			// Layouts before 203 have no drop info in the stream, so the record gets construct
			// instead of a read.
			iRet  = this.stPropDropInfo.construct();
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}
		}

		return iRet;
	}

}
}
