/*
 * Encodes the start-of-challenge reply: an error code with an extra error parameter, a 64-bit
 * sequence number, and four fields that exist only from version 285. The byte-array overloads
 * check the buffer and delegate to the stream overloads, which clamp cutVer to at most 285 and
 * then write or read the fields in declaration order. All four versioned fields share one
 * threshold equal to CURRVERSION, so the layout has two shapes. Below 285 it holds the three fixed
 * fields alone, and otherwise all seven; unpack fills the absent versioned fields with 0.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSFestivalStartChlgRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public CSFestivalStartChlgRsp()
    {
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 285;
    /// <summary>
    /// All four thresholds equal CURRVERSION, so the default cutVer of 0, clamped to 285, always
    /// includes them.
    /// </summary>
    public static readonly uint VERSION_iFActivityId = 285;
    public static readonly uint VERSION_iCanChlgTimes = 285;
    public static readonly uint VERSION_dwLeftTimeByGameDay = 285;
    public static readonly uint VERSION_bIsLastDay = 285;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
    { 
        if ( buffer == null || buffer.GetLength(0)==0 || size > buffer.GetLength(0) ) 
        { 
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; 
        } 
        TdrWriteBuf destBufObj= new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType iRet =this.pack(ref destBufObj,cutVer); 
        // buffer and usedSize are updated only when packing succeeds.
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
        // A cutVer of 0, or one above 285, becomes 285; cutVer 284 passes through and later drops
        // all four optional fields.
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
        /* pack本类的元素dwEParam */ 
        ret = destBuf.writeUInt32((uint)dwEParam);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* pack本类的元素ullTCPSequency */ 
        ret = destBuf.writeUInt64((ulong)ullTCPSequency);
        // The three fields up to here are unconditional and form the fixed part of every version.
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }

        /* pack本类顺序版本号大于等于VERSION_iFActivityId的条件 */
        if (cutVer >= VERSION_iFActivityId )
        {
            /* pack本类的元素iFActivityId */ 
            ret = destBuf.writeInt32((int)iFActivityId);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        /* pack本类顺序版本号大于等于VERSION_iCanChlgTimes的条件 */
        if (cutVer >= VERSION_iCanChlgTimes )
        {
            /* pack本类的元素iCanChlgTimes */ 
            ret = destBuf.writeInt32((int)iCanChlgTimes);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        /* pack本类顺序版本号大于等于VERSION_dwLeftTimeByGameDay的条件 */
        if (cutVer >= VERSION_dwLeftTimeByGameDay )
        {
            /* pack本类的元素dwLeftTimeByGameDay */ 
            ret = destBuf.writeUInt32((uint)dwLeftTimeByGameDay);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        /* pack本类顺序版本号大于等于VERSION_bIsLastDay的条件 */
        if (cutVer >= VERSION_bIsLastDay )
        {
            /* pack本类的元素bIsLastDay */ 
            ret = destBuf.writeUInt8((byte)bIsLastDay);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        // With cutVer 284 nothing after ullTCPSequency is written, so the output is just the fixed
        // part.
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
        // usedSize is set even when unpack fails.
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
        /* unpack本类的元素dwEParam */ 
        ret = srcBuf.readUInt32(ref dwEParam);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* unpack本类的元素ullTCPSequency */ 
        ret = srcBuf.readUInt64(ref ullTCPSequency);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        // Each optional field is read only when cutVer reaches 285; otherwise it is reset to 0
        // rather than kept from an earlier unpack.
        if( cutVer >= VERSION_iFActivityId )
        {
            /* unpack本类的元素iFActivityId */ 
            ret = srcBuf.readInt32(ref iFActivityId);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        else
        {
            /* 给结构体变量赋默认值 */
            this.iFActivityId = 0;
        }
        if( cutVer >= VERSION_iCanChlgTimes )
        {
            /* unpack本类的元素iCanChlgTimes */ 
            ret = srcBuf.readInt32(ref iCanChlgTimes);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        else
        {
            /* 给结构体变量赋默认值 */
            this.iCanChlgTimes = 0;
        }
        if( cutVer >= VERSION_dwLeftTimeByGameDay )
        {
            /* unpack本类的元素dwLeftTimeByGameDay */ 
            ret = srcBuf.readUInt32(ref dwLeftTimeByGameDay);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        else
        {
            /* 给结构体变量赋默认值 */
            this.dwLeftTimeByGameDay = 0;
        }
        if( cutVer >= VERSION_bIsLastDay )
        {
            /* unpack本类的元素bIsLastDay */ 
            ret = srcBuf.readUInt8(ref bIsLastDay);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        else
        {
            /* 给结构体变量赋默认值 */
            this.bIsLastDay = 0;
        }
        // With cutVer 284 this returns after reading only the fixed part, leaving the four
        // versioned fields at 0.
        return ret;
    }

    public int iErrNo;	/* 报名检查错误码 */
    /// <summary>
    /// Read right after iErrNo, so both hold decoded values even if a later field fails to decode.
    /// </summary>
    public uint dwEParam;	/* 报名检查错误的额外参数 */
    public ulong ullTCPSequency; /* TCP的包序列 */
    public int iFActivityId; /* 节日活动ID */
    public int iCanChlgTimes; /* 可挑战次数 */
    public uint dwLeftTimeByGameDay; /* 当日剩余游戏时间(s) */
    /// <summary>
    /// Sent as a single unsigned byte, and written only when cutVer is at least 285.
    /// </summary>
    public byte bIsLastDay; /* 是否当日最后一次挑战 */
}
}
