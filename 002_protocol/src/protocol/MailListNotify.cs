/*
 * Packs and unpacks a mail list notice of a flag, two counts, up to 100 Mail records, and a
 * version-gated type byte. iTotalNum is written or read before the records and sets how many
 * follow, so it must stay between 0 and 100 and no larger than astMailList. Each Mail packs or
 * unpacks itself into the same buffer in array order. Unpack replaces astMailList with an array
 * sized exactly to the count it reads.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class MailListNotify : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public static readonly UInt32 BASEVERSION = 1;
	public static readonly UInt32 CURRVERSION = 682;
	public static readonly UInt32 VERSION_bMailCommType = 500;
	public byte bIsSysMail;
	public Int32 iNotReadNum;
	public Int32 iTotalNum;
	/// <summary>
	/// Holds 100 entries after construction, but after an unpack only iTotalNum entries, which
	/// limits later packs.
	/// </summary>
	public Mail[] astMailList;	//size = 100
	public byte bMailCommType;

	/// <summary>
	/// Every slot is filled so pack can call into any index below iTotalNum without a null check.
	/// </summary>
	public MailListNotify()
	{
		astMailList = new Mail[100];
		for (int _idx0 = 0; _idx0 < 100; ++_idx0)
		{
			astMailList[_idx0] = new Mail();
		}
	}

	public TdrError.ErrorType construct ()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		return iRet;
	}

	/// <summary>
	/// On error the caller's buffer and usedSize are not updated, even if some fields were already
	/// written.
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
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeUInt8(bIsSysMail);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iNotReadNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(iTotalNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The range checks run after the count has been written, so a failing pack has already
		// advanced the write buffer by those bytes.
		if (0 > iTotalNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (100 < iTotalNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Example: after unpacking a count of 3 the array has length 3; setting iTotalNum to 5 and
		// packing then fails here.
		if (astMailList.Length < iTotalNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		// Only the first iTotalNum records go on the wire; any entries past that are ignored.
		for (int _idx0 = 0; _idx0 < iTotalNum; ++_idx0)
		{
			iRet = astMailList[_idx0].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// bMailCommType is written only when cutVer is 500 or more; cutVer 0 becomes 682 and
		// includes it.
		if (VERSION_bMailCommType <= cutVer)
		{
			iRet = destBuf.writeUInt8(bMailCommType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}


		return iRet;
	}

	/// <summary>
	/// usedSize is set from the read buffer even when unpack fails partway.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

		TdrReadBuf srcBuf= new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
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

		iRet = srcBuf.readUInt8(ref this.bIsSysMail);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iNotReadNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iTotalNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if (0 > iTotalNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (100 < iTotalNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// A fresh array of exactly iTotalNum entries replaces the old one; a count of 0 leaves an
		// empty array.
		this.astMailList = new Mail[iTotalNum];
		for (int _idx0 = 0; _idx0 < iTotalNum; ++_idx0)
		{
			this.astMailList[_idx0] = new Mail();
		}
		for (int _idx0 = 0; _idx0 < iTotalNum; ++_idx0)
		{
			iRet = astMailList[_idx0].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_bMailCommType <= cutVer)
		{
			iRet = srcBuf.readUInt8(ref this.bMailCommType);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			// When cutVer is below 500 the field is not in the input, so it is cleared instead of
			// keeping an earlier value.
			this.bMailCommType = 0;
		}


		return iRet;
	}

}
}
