/*
 * Packs and unpacks two bounded integer lists, weapons first and then lansquenets. Each list goes
 * out as an unsigned 16-bit count followed by that many 32-bit ids. The array overloads check and
 * wrap the caller's buffer and pass it to the TDR buffer overloads, which return the first error
 * they meet. Only one layout version exists, so cutVer does nothing beyond being normalized.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class HandbookInfo : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public HandbookInfo()
	{
		// Capacity arrays sized to the maximum counts, 80 and 20, so a new object can be filled
		// and packed without resizing.
		this.WeaponId = new int[80];
		this.LansquenetId = new int[20];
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

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeUInt16(this.wWeaponCnt);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		// The count is already in destBuf when this check runs; if the check fails, the wrapper
		// leaves buffer and usedSize unchanged.
		if (80 < (int)this.wWeaponCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// The count may be less than the array length, and only the first wWeaponCnt entries are
		// sent: a count of 3 sends WeaponId[0] to WeaponId[2] and ignores the rest.
		if (this.WeaponId.Length < (int)this.wWeaponCnt)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i0 = 0; i0 < (int)this.wWeaponCnt; ++i0)
		{
			iRet = destBuf.writeInt32(this.WeaponId[i0]);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}


		iRet = destBuf.writeUInt16(this.wLansquenetCnt);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		// The counts are unsigned, so only the upper bound needs checking here.
		if (20 < (int)this.wLansquenetCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (this.LansquenetId.Length < (int)this.wLansquenetCnt)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i0 = 0; i0 < (int)this.wLansquenetCnt; ++i0)
		{
			iRet = destBuf.writeInt32(this.LansquenetId[i0]);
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

		iRet = srcBuf.readUInt16(ref this.wWeaponCnt);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		if (80 < (int)this.wWeaponCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Reallocated at exactly the received count, so after unpack WeaponId.Length equals
		// wWeaponCnt. Raising the count and packing again returns TDR_ERR_VAR_ARRAY_CONFLICT
		// unless the array is replaced first.
		this.WeaponId = new int[(int)this.wWeaponCnt];
		for (int i0 = 0; i0 < (int)this.wWeaponCnt; ++i0)
		{
			iRet = srcBuf.readInt32(ref this.WeaponId[i0]);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt16(ref this.wLansquenetCnt);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		if (20 < (int)this.wLansquenetCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// If a read fails partway, the array keeps its new length and the entries not yet read
		// stay zero.
		this.LansquenetId = new int[(int)this.wLansquenetCnt];
		for (int i0 = 0; i0 < (int)this.wLansquenetCnt; ++i0)
		{
			iRet = srcBuf.readInt32(ref this.LansquenetId[i0]);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		return iRet;
	}


	public ushort	wWeaponCnt;
	public int[]	WeaponId;
	public ushort	wLansquenetCnt;
	public int[]	LansquenetId;
}
}
