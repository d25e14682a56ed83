/*
 * Carries a response of iEno, a count iNum and up to 1024 ShopCfg entries, and converts it to and
 * from TDR buffers. The byte-array overloads check the buffer and call the buffer overloads. Those
 * settle cutVer into the range 1..609, write or read iEno and iNum, check the count, and then pack
 * or unpack each entry with the same cutVer. Unpack resizes the list to exactly the count read, so
 * the array length and iNum must be kept consistent before packing again.
 */
using tsf4g_tdr_csharp;

///
///@file network/tsf4g-csharp-interface/CSIDIPShopCfgRsp.cs
///@brief 服务端返回商城列表
/// 

namespace protocol
{
public class CSIDIPShopCfgRsp : tsf4g_csharp_interface,IPackable,IUnpackable
{
	
	public CSIDIPShopCfgRsp()
	{
		iEno = 0;
		iNum = 0;
		// All 1024 slots are created up front, so any valid iNum can be packed right after
		// construction.
		astShopCfgList = new ShopCfg[1024];
		for (int i = 0; i < 1024; ++i)
		{
		this.astShopCfgList[i] = new ShopCfg();
		}
	}
	public static readonly uint BASEVERSION = (uint)(1);
	public static readonly uint CURRVERSION = (uint)(609);


	
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType byRet = TdrError.ErrorType.TDR_NO_ERROR;
		return byRet;
	}


	
	public TdrError.ErrorType pack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
	{
		if (null == buffer ||
		    0 == buffer.GetLength(0) ||
		    size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = this.pack(
			ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;

		buffer = destBuf.getBeginPtr();
		usedSize = destBuf.getUsedSize();

		return iRet;
	}


	
	public TdrError.ErrorType pack(
			ref TdrWriteBuf destBuf,
			uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// For example, 0 or 700 becomes 609, while 300 stays 300. The settled value is handed to
		// each ShopCfg, which may lay out its own fields by it.
		if (0 == cutVer || CURRVERSION < cutVer)
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		iRet = destBuf.writeInt32(this.iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		return iRet;
		iRet = destBuf.writeInt32(this.iNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		return iRet;
		// A count below 0 or above 1024 stops packing with a distinct error before any entry is
		// written.
		if (0 > this.iNum)
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		if (1024 < this.iNum)
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

		// This fires when iNum exceeds the current array length. For example, after unpacking 10
		// entries the array has 10 slots, so setting iNum to 12 and packing returns
		// TDR_ERR_VAR_ARRAY_CONFLICT.
		if (this.astShopCfgList.Length < this.iNum)
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		for (int i = 0; i < this.iNum; ++i)
		{
				iRet = this.astShopCfgList[i].pack(ref destBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
		}	
		return iRet;
	}


	
	public TdrError.ErrorType unpack(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer)
	{
		if (null == buffer ||
		    0 == buffer.GetLength(0) ||
		    size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = this.unpack(
				ref srcBuf, cutVer);

		usedSize = srcBuf.getUsedSize();

		return iRet;
	}


	
	public TdrError.ErrorType unpack(
			ref TdrReadBuf srcBuf,
			uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
			cutVer = CURRVERSION;

		if (BASEVERSION > cutVer)
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

		iRet = srcBuf.readInt32(ref this.iEno);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		iRet = srcBuf.readInt32(ref this.iNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			return iRet;
		if (0 > this.iNum)
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;

		if (1024 < this.iNum)
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

		// A new array sized to iNum replaces the 1024-slot one; a count of 0 yields an empty list.
		astShopCfgList = new ShopCfg[this.iNum];
		for (int j = 0; j < this.iNum; ++j)
		{
		this.astShopCfgList[j] = new ShopCfg();
		}
		for (int i = 0; i < this.iNum; ++i)
		{
				// The first entry error ends unpacking, leaving the partly filled list in place.
				iRet = this.astShopCfgList[i].unpack(ref srcBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
		}	
		return iRet;
	}
	
	
	public int iEno;
	
	public int iNum;

	
	/// <summary>
	/// Only the first iNum elements take part in packing.
	/// </summary>
	public ShopCfg[] astShopCfgList;	
}
}
