/*
 * Serializes a list of up to 10 ActivityArgInfo entries as a signed 32-bit count followed by each
 * entry's own encoding. The buffer overloads pass the normalized cutVer to every element's pack or
 * unpack, so the elements receive this class's version and not the caller's raw value. The array
 * overloads check and wrap the caller's buffer around them.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class RoleTotalLoginRewardInfo : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public RoleTotalLoginRewardInfo()
	{
		// Filled with non-null entries so pack can call into any index below 10 without a null
		// check.
		this.astArgList = new ActivityArgInfo[10];
		for (int a=0; a < 10; ++a)
		{
			this.astArgList[a] = new ActivityArgInfo();
		}
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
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

		// With CURRVERSION at 1, any cutVer other than 1 becomes 1: a caller's 68 reaches each
		// ActivityArgInfo as 1.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32(this.iArgListCount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		// The count is written first and then checked against 0..10, so a bad count fails after it
		// is already in destBuf.
		if (0 > this.iArgListCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (10 < (int)this.iArgListCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Entries past iArgListCount are ignored: with a count of 2, only astArgList[0] and
		// astArgList[1] are packed.
		if (this.astArgList.Length < (int)this.iArgListCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i0 = 0; i0 < (int)this.iArgListCount; ++i0)
		{
			iRet = this.astArgList[i0].pack(ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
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

		iRet = srcBuf.readInt32(ref this.iArgListCount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		if (0 > this.iArgListCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (10 < (int)this.iArgListCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// A new array and new objects of exactly the received count, so every element exists
		// before unpack is called on it.
		this.astArgList = new ActivityArgInfo[(int)this.iArgListCount];
		for (int a=0; a < (int)this.iArgListCount; ++a)
		{
			this.astArgList[a] = new ActivityArgInfo();
		}
		for (int i0 = 0; i0 < (int)this.iArgListCount; ++i0)
		{
			// If an element fails, the entries after it stay newly constructed and iArgListCount
			// still holds the received count.
			iRet = this.astArgList[i0].unpack(ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		return iRet;
	}


	public int	iArgListCount;
	public ActivityArgInfo[]	astArgList;
}
}
