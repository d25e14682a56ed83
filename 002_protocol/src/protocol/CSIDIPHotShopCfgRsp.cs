/*
 * Carries a response made of iEno, a count iNum and up to 128 HotShopCfg entries, and converts it
 * to and from TDR buffers. The byte-array overloads validate the buffer and delegate to the buffer
 * overloads. Packing writes iEno, then iNum, then the first iNum entries in order. Unpacking reads
 * in the same order, checks that the count is in 0..128, and rebuilds the list to exactly iNum
 * entries before each entry unpacks itself. The settled cutVer is passed on to every entry.
 */
using tsf4g_tdr_csharp;

///
///@file network/tsf4g-csharp-interface/CSIDIPHotShopCfgRsp.cs
///@brief 服务端返回热卖商城信息
/// 

namespace protocol
{
public class CSIDIPHotShopCfgRsp : tsf4g_csharp_interface,IPackable,IUnpackable
{
	
	public CSIDIPHotShopCfgRsp()
	{
		iEno = 0;
		iNum = 0;
		// All 128 slots are filled so that any iNum up to 128 can be packed straight after
		// construction.
		astHotShopCfgList = new HotShopCfg[128];
		for (int i = 0; i < 128; ++i)
		{
		this.astHotShopCfgList[i] = new HotShopCfg();
		}
	}
	public static readonly uint BASEVERSION = (uint)(1);
	public static readonly uint CURRVERSION = (uint)(1);


	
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

		// Both versions are 1, so any cutVer settles to 1, and that value is what the entries
		// receive.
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
		// A negative count or one above 128 ends packing with its own error code before any entry
		// is written.
		if (0 > this.iNum)
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		if (128 < this.iNum)
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

		// An array shorter than iNum occurs after unpack has shrunk the list. For example,
		// unpacking iNum = 3 leaves a 3-slot array, so raising iNum to 5 and packing returns
		// TDR_ERR_VAR_ARRAY_CONFLICT.
		if (this.astHotShopCfgList.Length < this.iNum)
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		for (int i = 0; i < this.iNum; ++i)
		{
				iRet = this.astHotShopCfgList[i].pack(ref destBuf,cutVer);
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

		if (128 < this.iNum)
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

		// The list is replaced by exactly iNum fresh entries, which drops the 128 preallocated
		// slots; iNum = 0 gives an empty array.
		astHotShopCfgList = new HotShopCfg[this.iNum];
		for (int j = 0; j < this.iNum; ++j)
		{
		this.astHotShopCfgList[j] = new HotShopCfg();
		}
		for (int i = 0; i < this.iNum; ++i)
		{
				// Unpacking stops at the first failing entry; iEno, iNum and the new array keep
				// whatever was read up to then.
				iRet = this.astHotShopCfgList[i].unpack(ref srcBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				return iRet;
		}	
		return iRet;
	}
	
	
	public int iEno;
	
	public int iNum;

	
	/// <summary>
	/// Only the first iNum elements are packed. The array is longer than iNum after construction
	/// and exactly iNum long after unpack.
	/// </summary>
	public HotShopCfg[] astHotShopCfgList;	
}
}
