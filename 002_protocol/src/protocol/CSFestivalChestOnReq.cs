/*
 * Serializes and deserializes a request holding a chest resource ID, a key resource ID and a
 * count. The byte-array overloads of pack and unpack check the caller's buffer, wrap it in a
 * TdrWriteBuf or TdrReadBuf, and delegate to the stream overloads. The stream overloads clamp the
 * cut version and then write or read the three Int32 fields one after another. Both directions
 * must keep the same field order, since nothing on the wire names the fields.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSFestivalChestOnReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public CSFestivalChestOnReq()
    {
    }
    /// <summary>
    /// Both versions are 1, so any cutVer a caller passes ends up as 1, and every field is always
    /// written and read.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
    { 
        // Rejects a null or empty array and a size larger than the array; size, not the array
        // length, is the limit handed to TdrWriteBuf.
        if ( buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0) ) 
        { 
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; 
        } 
        TdrWriteBuf destBufObj= new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType iRet =this.pack(ref destBufObj,cutVer); 
        // buffer and usedSize are updated only when every field packed; on an error both keep
        // their incoming values.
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
        // A cutVer of 0, or one above CURRVERSION, falls back to CURRVERSION; for example 0 and 7
        // both become 1.
        if( cutVer == 0 || CURRVERSION < cutVer ) 
        { 
            cutVer = CURRVERSION; 
        } 
        
        /* 检查依赖的cutver成员是否小于家族最小版本 */ 
        if( cutVer < BASEVERSION ) 
        { 
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 
        } 
        /* pack本类的元素iChestResId */ 
        ret = destBuf.writeInt32((int)iChestResId);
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
        /* pack本类的元素iResCount */ 
        ret = destBuf.writeInt32((int)iResCount);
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
        // usedSize is set even when unpack fails, so on an error it reports the reader's position,
        // and fields read before the failure keep their new values.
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
        /* unpack本类的元素iChestResId */ 
        ret = srcBuf.readInt32(ref iChestResId);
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
        /* unpack本类的元素iResCount */ 
        ret = srcBuf.readInt32(ref iResCount);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        return ret;
    }

    /// <summary>
    /// Written first, then iKeyResId, then iResCount; unpack reads them back in the same order.
    /// </summary>
    public int iChestResId; /* 宝箱资源ID */
    public int iKeyResId; /* 钥匙资源ID */
    public int iResCount; /* 钥匙或者宝箱扣除的数量 */
}
}
