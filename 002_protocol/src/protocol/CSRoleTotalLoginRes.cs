/*
 * Serializes and deserializes a response made of a nested RoleTotalLoginRewardInfo followed by two
 * single-byte values, bIsPlatVip and bPlatVipAddition, which are on the wire only from version
 * 130. Pack and unpack clamp the cut version into 1 to 130 and pass it to the nested object. Each
 * byte is handled only when the cut version reaches its VERSION_ constant, and unpack zeroes a
 * byte it skips. The byte-array overloads validate and wrap the caller's array.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSRoleTotalLoginRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
{
	public CSRoleTotalLoginRes()
	{
		// Creates the nested object up front because pack and unpack call into it directly.
		stRoleTotalLoginRewardInfo = new RoleTotalLoginRewardInfo();
	}
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// CURRVERSION is 130 while BASEVERSION stays 1, so any cut version from 1 through 130 is
	/// accepted as given.
	/// </summary>
	public static readonly uint CURRVERSION = 130;
	public static readonly uint VERSION_bIsPlatVip = 130;
	public static readonly uint VERSION_bPlatVipAddition = 130;
	public RoleTotalLoginRewardInfo stRoleTotalLoginRewardInfo;
	public byte bIsPlatVip;
	public byte bPlatVipAddition;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// Example: a cutVer of 0 or 200 becomes 130, while a cutVer of 100 is kept.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The nested object receives the same clamped cutVer, so its layout follows the same
		// version as the bytes after it.
		iRet = this.stRoleTotalLoginRewardInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// With a cutVer of 100 this block and the next are skipped and the output ends after the
		// nested data; with 130 both bytes follow it.
		if (VERSION_bIsPlatVip <= cutVer)
		{
			iRet = destBuf.writeUInt8(this.bIsPlatVip);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_bPlatVipAddition <= cutVer)
		{
			iRet = destBuf.writeUInt8(this.bPlatVipAddition);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		return iRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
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

		// The nested data must be read first, because on the wire it comes before the two bytes.
		iRet = this.stRoleTotalLoginRewardInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (VERSION_bIsPlatVip <= cutVer)
		{
			iRet = srcBuf.readUInt8(ref this.bIsPlatVip);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			// Zeroed rather than left alone, so a lower-version message does not keep a value from
			// an earlier unpack into the same object.
			this.bIsPlatVip = 0;
		}

		if (VERSION_bPlatVipAddition <= cutVer)
		{
			iRet = srcBuf.readUInt8(ref this.bPlatVipAddition);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		else
		{
			// Same reset for the second byte; at a cutVer of 100 both fields read as 0 afterwards.
			this.bPlatVipAddition = 0;
		}

		return iRet;
	}
}
}
