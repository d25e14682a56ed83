/*
 * Carries the reply to the chest request: an error code, chest and key resource IDs with their
 * counts, and a nested drop list. The byte-array overloads check and wrap the buffer. The stream
 * overloads clamp cutVer to 1, then move five Int32 fields followed by the LotteryGoodsInfo,
 * handing it the same clamped cutVer. The field order differs from the request, with iErrNo first
 * and iChestCnt between the chest and key IDs, so the two types do not share a layout.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSFestivalChestOnRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public CSFestivalChestOnRsp()
    {
        // stDropList must exist before pack or unpack runs, because both call into it without a
        // null check; unpack fills this instance in place rather than replacing it.
        stDropList = new LotteryGoodsInfo();
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
    { 
        // Null, empty, or a size past the array end is rejected before anything is written.
        if ( buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0) ) 
        { 
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; 
        } 
        TdrWriteBuf destBufObj= new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType iRet =this.pack(ref destBufObj,cutVer); 
        // buffer and usedSize change only on success.
        if( iRet == TdrError.ErrorType.TDR_NO_ERROR )
        { 
            buffer = destBufObj.getBeginPtr(); 
            usedSize = destBufObj.getUsedSize(); 
        } 
        return iRet; 
    }
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        // A cutVer of 0 or above 1 becomes 1, so a caller passing 300 still packs this type, and
        // its drop list, at version 1.
        if( cutVer == 0 || CURRVERSION < cutVer ) 
        { 
            cutVer = CURRVERSION; 
        } 
        
        /* 检查依赖的cutver成员是否小于家族最小版本 */ 
        if( cutVer < BASEVERSION ) 
        { 
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 
        } 
        /* pack本类的元素iErrNo */ 
        ret = destBuf.writeInt32((int)iErrNo);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* pack本类的元素iChestResId */ 
        ret = destBuf.writeInt32((int)iChestResId);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* pack本类的元素iChestCnt */ 
        ret = destBuf.writeInt32((int)iChestCnt);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* pack本类的元素iKeyResId */ 
        ret = destBuf.writeInt32((int)iKeyResId);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* pack本类的元素iKeyResCnt */ 
        ret = destBuf.writeInt32((int)iKeyResCnt);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* pack本类的元素stDropList */ 
        ret = stDropList.pack(ref destBuf, cutVer);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }
    
    public TdrError.ErrorType unpack(ref byte[] buffer,int size, ref int usedSize, uint cutVer)
    { 
        if ( buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0) ) 
        { 
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; 
        }
        TdrReadBuf srcBufObj= new TdrReadBuf(ref buffer,size);
        TdrError.ErrorType iRet =this.unpack(ref srcBufObj,cutVer); 
        // usedSize is reported even on failure, for example when the drop list runs out of input
        // after the integers were already read.
        usedSize = srcBufObj.getUsedSize(); 
        return iRet; 
    }
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        if( cutVer == 0 || CURRVERSION < cutVer ) 
        { 
            cutVer = CURRVERSION; 
        } 
        
        /* 检查依赖的cutver成员是否小于家族最小版本 */ 
        if( cutVer < BASEVERSION ) 
        { 
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 
        }
        /* unpack本类的元素iErrNo */ 
        ret = srcBuf.readInt32(ref iErrNo);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* unpack本类的元素iChestResId */ 
        ret = srcBuf.readInt32(ref iChestResId);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* unpack本类的元素iChestCnt */ 
        ret = srcBuf.readInt32(ref iChestCnt);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* unpack本类的元素iKeyResId */ 
        ret = srcBuf.readInt32(ref iKeyResId);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* unpack本类的元素iKeyResCnt */ 
        ret = srcBuf.readInt32(ref iKeyResCnt);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* unpack本类的元素stDropList */ 
        ret = stDropList.unpack(ref srcBuf, cutVer);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }

    /// <summary>
    /// Read first on unpack, so it holds the decoded value even if a later field fails to decode.
    /// </summary>
    public int iErrNo;	/* 错误码 */
    public int iChestResId; /* 宝箱资源ID */
    public int iChestCnt; /* 宝箱数量 */
    public int iKeyResId; /* 钥匙资源ID */
    public int iKeyResCnt; /* 钥匙扣除数量 */
    /// <summary>
    /// Never reassigned by this class; setting it to null would make pack and unpack throw a
    /// NullReferenceException.
    /// </summary>
    public LotteryGoodsInfo stDropList; /* 掉落列表 */
}
}
