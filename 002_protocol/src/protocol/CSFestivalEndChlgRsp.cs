/*
 * Encodes the end-of-challenge reply: an error code, a counted list of up to 100 CSItemEntry
 * rewards, the level ID, and six trailing fields that exist only from certain versions on. The
 * stream overloads clamp cutVer to at most 279, then write or read the fixed part, and test each
 * trailing field against its VERSION_ constant. pack omits any field whose version exceeds cutVer,
 * while unpack sets that field to 0 instead of reading it. Both sides must use the same cutVer,
 * since nothing in the stream marks which optional fields are present.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSFestivalEndChlgRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public CSFestivalEndChlgRsp()
    {
        // Preallocates the 100-entry maximum so pack can index any valid count without a null
        // entry; unpack replaces this array.
        astRewards = new CSItemEntry[100];
        for (int i = 0; i < 100; i++)
        {
            astRewards[i] = new CSItemEntry();
        }
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 279;
    /// <summary>
    /// A field is on the wire only when cutVer is at least its constant. The first four need 245,
    /// iGoldCnt needs 252, and iExp needs 279, which equals CURRVERSION, so the default cutVer of 0
    /// includes all six.
    /// </summary>
    public static readonly uint VERSION_iFActivityId = 245;
    public static readonly uint VERSION_iCanChlgTimes = 245;
    public static readonly uint VERSION_dwLeftTimeByGameDay = 245;
    public static readonly uint VERSION_bIsLastDay = 245;
    public static readonly uint VERSION_iGoldCnt = 252;
    public static readonly uint VERSION_iExp = 279;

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
        // The output parameters change only when the whole pack succeeds.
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
        // For example, cutVer 0 or 500 becomes 279 and all six optional fields are written; cutVer
        // 250 stays 250 and drops iGoldCnt and iExp.
        if( cutVer == 0 || CURRVERSION < cutVer ) 
        { 
            cutVer = CURRVERSION; 
        } 
        
        /* 检查依赖的cutver成员是否小于家族最小版本 */ 
        if( cutVer < BASEVERSION ) 
        { 
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 
        } 
        /* pack本类的元素iEno */ 
        ret = destBuf.writeInt32((int)iEno);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* pack本类的元素chRewardCnt */ 
        ret = destBuf.writeInt8((sbyte)chRewardCnt);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* pack长度使用的成员chRewardCnt */ 
        if (0 > chRewardCnt)
        {
            // Counts below 0 or above 100 are rejected; for example, -5 gives this error and 101
            // gives TDR_ERR_REFER_SURPASS_COUNT.
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (100 < chRewardCnt)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        /* 检查数组大小是否合法 */ 
        if (astRewards.Length < chRewardCnt)
        { 
            // Hit when astRewards is shorter than chRewardCnt, which happens if the count is
            // raised after an unpack shrank the array.
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT; 
        } 
        /* pack本类的元素astRewards */ 
        for(int i5 = 0; i5 < chRewardCnt; ++ i5)
        {
            // Each reward receives the clamped cutVer, so its own layout follows the same version.
            ret = astRewards[i5].pack(ref destBuf, cutVer);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        /* pack本类的元素iSubLevelId */ 
        ret = destBuf.writeInt32((int)iSubLevelId);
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

        /* pack本类顺序版本号大于等于VERSION_iGoldCnt的条件 */
        if (cutVer >= VERSION_iGoldCnt )
        {
            /* pack本类的元素iGoldCnt */ 
            ret = destBuf.writeInt32((int)iGoldCnt);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }

        /* pack本类顺序版本号大于等于VERSION_iExp的条件 */
        if (cutVer >= VERSION_iExp )
        {
            /* pack本类的元素iExp */ 
            ret = destBuf.writeInt32((int)iExp);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        // With cutVer 250 the iGoldCnt and iExp blocks above are skipped, so the output ends after
        // bIsLastDay; with 279 or 0, both are written.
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
        // usedSize is reported even when unpack fails.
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
        /* unpack本类的元素iEno */ 
        ret = srcBuf.readInt32(ref iEno);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* unpack本类的元素chRewardCnt */ 
        ret = srcBuf.readInt8(ref chRewardCnt);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* unpack长度使用的成员chRewardCnt */ 
        if (0 > chRewardCnt)
        {
            // readInt8 yields a signed value, so a byte above 127 on the wire arrives negative and
            // is rejected here; for example, 0xC8 reads as -56.
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (100 < chRewardCnt)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        /* 重分配动态数组空间 */
        astRewards = new CSItemEntry[chRewardCnt];
        for (int i = 0; i < chRewardCnt; i++)
        {
            astRewards[i] = new CSItemEntry();
        }

        /* unpack本类的元素astRewards */ 
        for(int i5 = 0; i5 < chRewardCnt; ++ i5)
        {
            ret = astRewards[i5].unpack(ref srcBuf, cutVer);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        /* unpack本类的元素iSubLevelId */ 
        ret = srcBuf.readInt32(ref iSubLevelId);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        // Each optional field is read only when cutVer reaches its version; otherwise it is set to
        // 0, so a value left from an earlier unpack never survives.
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
        // With cutVer 250, iGoldCnt and iExp are not read and end up 0, and the reader stops after
        // bIsLastDay.
        if( cutVer >= VERSION_iGoldCnt )
        {
            /* unpack本类的元素iGoldCnt */ 
            ret = srcBuf.readInt32(ref iGoldCnt);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        else
        {
            /* 给结构体变量赋默认值 */
            this.iGoldCnt = 0;
        }
        if( cutVer >= VERSION_iExp )
        {
            /* unpack本类的元素iExp */ 
            ret = srcBuf.readInt32(ref iExp);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        else
        {
            /* 给结构体变量赋默认值 */
            this.iExp = 0;
        }
        return ret;
    }

    public int iEno;	/* 错误码0表示清算成功 */
    /// <summary>
    /// A signed byte count: valid values are 0..100, and it must not exceed astRewards.Length when
    /// packing.
    /// </summary>
    public sbyte chRewardCnt;	/* 奖励物品个数 */
    public CSItemEntry[] astRewards;	/* 奖励物品信息 */
    public int iSubLevelId;	/* 关卡ID */
    public int iFActivityId; /* 节日活动ID */
    public int iCanChlgTimes; /* 可挑战次数 */
    public uint dwLeftTimeByGameDay; /* 当日剩余游戏时间(s) */
    /// <summary>
    /// Sent as a single unsigned byte.
    /// </summary>
    public byte bIsLastDay; /* 是否当日最后一次挑战 */
    public int iGoldCnt; /* 掉落金币数 */
    public int iExp; /* 友情点 */
}
}
