/*
 * Serializes a byte list with a signed count, a reset time, a remedy counter and a bounded list of
 * unsigned ids, in that fixed order for both pack and unpack. cutVer selects the layout:
 * dwResetEndTime is included from version 27 and the last three fields from 68, so a lower version
 * gives a shorter record. The array overloads check and wrap the caller's buffer and call the
 * buffer overloads, which stop at the first error. The signed counts chNum and iCount are kept to
 * 0..31 and 0..5.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class RoleSigingInfo : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public RoleSigingInfo()
	{
		// Capacity arrays that match the upper bounds checked in pack, 31 entries and 5 ids.
		this.szSigningList = new sbyte[31];
		this.IDList = new uint[5];
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 68;
	public static readonly uint VERSION_dwResetEndTime = 27;
	/// <summary>
	/// iCount and IDList share version 68, so the count and the list it governs are always both
	/// present or both absent.
	/// </summary>
	public static readonly uint VERSION_wRemedyTimes = 68;
	public static readonly uint VERSION_iCount = 68;
	public static readonly uint VERSION_IDList = 68;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack(ref Byte[] buffer, int size, 
		ref int		usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		ret = pack(ref destBuf, cutVer);
		if (ret == TdrError.ErrorType.TDR_NO_ERROR) 
		{
			buffer		= destBuf.getBeginPtr();
			usedSize	= destBuf.getUsedSize();
		}
	
		
		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt8(this.chNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		// chNum is already in destBuf when these checks run; on failure the wrapper does not
		// update buffer or usedSize.
		if (0 > this.chNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (31 < (int)this.chNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		if (this.szSigningList.Length < (int)this.chNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i0 = 0; i0 < (int)this.chNum; ++i0)
		{
			iRet = destBuf.writeInt8(this.szSigningList[i0]);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		// Trace for cutVer 27: chNum, the list and dwResetEndTime are written and every later
		// block is skipped. At cutVer 26 the record ends right after the list.
		if (cutVer >= VERSION_dwResetEndTime)
		{
			iRet = destBuf.writeUInt32(this.dwResetEndTime);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}


		if (cutVer >= VERSION_wRemedyTimes)
		{
			iRet = destBuf.writeUInt16(this.wRemedyTimes);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}


		if (cutVer >= VERSION_iCount)
		{
			iRet = destBuf.writeInt32(this.iCount);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}

		if (cutVer >= VERSION_IDList)
		{
			// Same 0..5 range that unpack enforces, so any record packed here passes unpack's
			// count checks.
			if (0 > this.iCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (5 < (int)this.iCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			if (this.IDList.Length < (int)this.iCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i0 = 0; i0 < (int)this.iCount; ++i0)
			{
				iRet = destBuf.writeUInt32(this.IDList[i0]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
		}
		return iRet;
	}

	public TdrError.ErrorType unpack(ref Byte[] buffer, int size, 
		ref int		usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		ret = unpack(ref srcBuf, cutVer);

		usedSize	= srcBuf.getUsedSize();
		
		return ret;
	}


	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt8(ref this.chNum);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		// A negative byte from the wire, such as 0xFF read as -1, is rejected before it is used as
		// an array size.
		if (0 > this.chNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (31 < (int)this.chNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Replaced at the received length, so after unpack szSigningList.Length equals chNum.
		this.szSigningList = new sbyte[(int)this.chNum];
		for (int i0 = 0; i0 < (int)this.chNum; ++i0)
		{
			iRet = srcBuf.readInt8(ref this.szSigningList[i0]);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		if (cutVer >= VERSION_dwResetEndTime)
		{
			iRet = srcBuf.readUInt32(ref this.dwResetEndTime);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else
		{
			// Older layouts lack this field; zeroing it stops a value from an earlier unpack on
			// the same object from surviving.
			this.dwResetEndTime = 0;
		}


		if (cutVer >= VERSION_wRemedyTimes)
		{
			iRet = srcBuf.readUInt16(ref this.wRemedyTimes);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else
		{
			this.wRemedyTimes = 0;
		}


		if (cutVer >= VERSION_iCount)
		{
			iRet = srcBuf.readInt32(ref this.iCount);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else
		{
			// Forced to 0 so the code below sees an empty list for layouts before 68.
			this.iCount = 0;
		}

		if (cutVer >= VERSION_IDList)
		{
			if (0 > this.iCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (5 < (int)this.iCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			// Exact-size reallocation, as for szSigningList, so a later pack with a larger iCount
			// needs a new array.
			this.IDList = new uint[(int)this.iCount];
			for (int i0 = 0; i0 < (int)this.iCount; ++i0)
			{
				iRet = srcBuf.readUInt32(ref this.IDList[i0]);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
		}
		else
		{
			// IDList is not touched on this path and keeps whatever array it held before; only
			// iCount marks the list as empty.
			if (0 > this.iCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			if (5 < (int)this.iCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

		}

		return iRet;
	}


	public sbyte	chNum;
	public sbyte[]	szSigningList;
	public uint	dwResetEndTime;
	public ushort	wRemedyTimes;
	public int	iCount;
	public uint[]	IDList;
}
}
