/*
 * Serializes a fixed record of numeric delay and address fields for a PVP connection to and from
 * TDR buffers, with the layout controlled by a cut version. The byte[] overloads of pack and
 * unpack check the array, wrap it in a TdrWriteBuf or TdrReadBuf, and hand off to the buffer
 * overloads. Those write or read the fields in declaration order and stop at the first error code.
 * The two VERSION_ constants decide whether the last two fields are present, so both sides must
 * pass the same cutVer for their byte layouts to line up.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSPVPNetConditionReport : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly UInt32 BASEVERSION = 1;
	/// <summary>
	/// CURRVERSION is the newest layout; both pack and unpack treat a cutVer of 0, or any value
	/// above this, as this value.
	/// </summary>
	public static readonly UInt32 CURRVERSION = 488;
	/// <summary>
	/// Each VERSION_ value is the lowest cutVer at which that field is on the wire; below it the
	/// field is neither written nor read.
	/// </summary>
	public static readonly UInt32 VERSION_ulClientIp = 166;
	public static readonly UInt32 VERSION_chFreeMoveOpType = 488;
	public UInt32 ulPvpSvrIp;
	public Int32 iNetType;
	public Int32 iHeartBeatDelaySum;
	public Int32 iHeartBeartCount;
	public Int32 iBadNetDelaySum;
	public Int32 iBadNetDelayCount;
	public Int32 iMaxDelay;
	public Int32 iMinDelay;
	public UInt32 ulClientIp;
	public SByte chFreeMoveOpType;

	public TdrError.ErrorType construct ()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	/// <summary>
	/// On success the caller's buffer and usedSize are replaced from the write buffer; on any error
	/// both are left as they were, so usedSize means something only after TDR_NO_ERROR.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret) 
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return ret;
	}


	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// Example: cutVer 200 writes the eight leading fields and ulClientIp (166 <= 200) but not
		// chFreeMoveOpType (488 > 200); cutVer 0 or 500 becomes 488 and all ten fields are
		// written.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The order of these writes is the wire format and must match the read order in unpack
		// exactly.
		iRet = destBuf.writeUInt32(ulPvpSvrIp);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iNetType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iHeartBeatDelaySum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iHeartBeartCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iBadNetDelaySum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iBadNetDelayCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iMaxDelay);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iMinDelay);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (VERSION_ulClientIp <= cutVer)
		{
			iRet = destBuf.writeUInt32(ulClientIp);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_chFreeMoveOpType <= cutVer)
		{
			// A single signed byte, so the full layout ends with one byte after nine 32-bit
			// values.
			iRet = destBuf.writeInt8(chFreeMoveOpType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}


		return iRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

		TdrReadBuf srcBuf= new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
		// Unlike pack, this sets usedSize even when unpack fails, reporting how far the read got.
		usedSize = srcBuf.getUsedSize();
		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readUInt32(ref this.ulPvpSvrIp);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iNetType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iHeartBeatDelaySum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iHeartBeartCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iBadNetDelaySum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iBadNetDelayCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iMaxDelay);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iMinDelay);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Fields newer than cutVer are reset to 0 rather than left holding values from an earlier
		// unpack into the same object.
		if (VERSION_ulClientIp <= cutVer)
		{
			iRet = srcBuf.readUInt32(ref this.ulClientIp);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			this.ulClientIp = 0;
		}

		if (VERSION_chFreeMoveOpType <= cutVer)
		{
			iRet = srcBuf.readInt8(ref this.chFreeMoveOpType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			this.chFreeMoveOpType = 0;
		}


		return iRet;
	}

}
}
