/*
 * Serializes a payment request as six 32-bit integers followed by a PayTransExtraParam union. The
 * union's member is chosen by iType, the last of those integers. On unpack, iType is read before
 * the union, so its value decides how the remaining bytes are parsed. stExtraParam is created in
 * the constructor and reused for every pack and unpack.
 */
using System;using System.Collections.Generic;
using tsf4g_tdr_csharp;
namespace protocol{
public class PayTransParam : tsf4g_csharp_interface , IPackable , IUnpackable 
{
	/// <summary>
	/// pack and unpack call stExtraParam without a null check, so it has to exist.
	/// </summary>
	public PayTransParam()
	{
		stExtraParam = new PayTransExtraParam();
	}
///消费的资源类型， 参考GameRes.h中ResId定义
	public int iNeedResType;
///资源需要的消耗量， iNeedResType为金币时为兵营币数量，为兵贝时为需要消耗的兵贝数量(mall_special_grid为组合表照实消耗， GEM_PERSIST和GEM_GIFT优先消费GEM_PERSIST
	public int iNeedResAmount;
///实际需要消耗的兵营币数量
	public int iRealNeedDecResAmount;
///实际需要消耗的永久兵贝数量
	public int iRealNeedDecPersistGemAmount;
///实际需要消耗的赠与兵贝数量
	public int iRealNeedDecGiftGemAmount;
///消费类型 参考PayType定义
	public int iType;
///额外数据
	public PayTransExtraParam stExtraParam;
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// The clamped cutVer is passed on to stExtraParam, which clamps it again against its own
	/// versions.
	/// </summary>
	public static readonly uint CURRVERSION = 508;
	/// <summary>
	/// Does nothing and returns no error. The extra parameter's construct is not called from here.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	/// <summary>
	/// usedSize is updated only when the whole record, union included, packed without error.
	/// </summary>
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (( buffer == null ) || (buffer.GetLength(0) == 0) ||  (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
		if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}
	/// <summary>
	/// The header takes 24 bytes, and the size of the union part depends on iType.
	/// </summary>
	public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
give_cutVer_default_value:
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
check_version_cut:
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iNeedResType);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iNeedResAmount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iRealNeedDecResAmount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iRealNeedDecPersistGemAmount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iRealNeedDecGiftGemAmount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = destBuf.writeInt32((System.Int32)this.iType);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// With iType 27 the union writes stPayBetSolo's 28 bytes, for 52 in total. With iType 6 it
		// writes the 4-byte iLottery, for 28. With iType 7 it writes nothing, for 24.
		long lType = (long) iType;
		iRet = this.stExtraParam.pack(lType, ref destBuf, cutVer);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		return iRet;
	}
	/// <summary>
	/// usedSize is set even when the read fails partway.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (( buffer == null ) || (buffer.GetLength(0) == 0) ||  (size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref  buffer, size);
		TdrError.ErrorType iRet = this.unpack(ref srcBuf,  cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
give_cutVer_default_value:
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
check_version_cut:
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		iRet = srcBuf.readInt32(ref this.iNeedResType);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iNeedResAmount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iRealNeedDecResAmount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iRealNeedDecPersistGemAmount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iRealNeedDecGiftGemAmount);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		iRet = srcBuf.readInt32(ref this.iType);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// iType has just been read from the stream, so the union is parsed according to the
		// sender's type. A selector with no arm reads nothing more.
		long lType = (long) iType;
		iRet = this.stExtraParam.unpack(lType, ref srcBuf, cutVer);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		return iRet;
	}
}
}
