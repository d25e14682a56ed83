/*
 * Encodes the end-of-challenge request: a level ID, a counted list of up to 16 PropItem entries, a
 * BattleBrief, a BattleRecord and a 64-bit sequence number. The byte-array overloads check the
 * buffer and delegate to the stream overloads. Those overloads clamp cutVer to at most 681 and
 * pass that value down to every nested pack or unpack. iPropItemCount drives both directions: pack
 * writes it, checks it against 0..16 and the array length, then writes that many items; unpack
 * reads it, checks the same range, and rebuilds astPropItems to exactly that size before reading
 * items.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSFestivalEndChlgReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public CSFestivalEndChlgReq()
    {
        // Preallocates the 16-entry maximum so pack can index any count up to 16 without hitting a
        // null entry.
        astPropItems = new PropItem[16];
        for (int i = 0; i < 16; i++)
        {
            astPropItems[i] = new PropItem();
        }

        // Both nested records are created here because pack and unpack call them unconditionally,
        // and unpack fills them in place.
        stBattleBrief = new BattleBrief();
        stBattleRecord = new BattleRecord();
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 681;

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
        // On success buffer is reassigned from the write buffer and usedSize is set; on failure
        // neither changes.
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
        // A cutVer of 0, or anything above 681, becomes 681; a value such as 400 passes through
        // unchanged to every nested item.
        if( cutVer == 0 || CURRVERSION < cutVer ) 
        { 
            cutVer = CURRVERSION; 
        } 
        
        /* 检查依赖的cutver成员是否小于家族最小版本 */ 
        if( cutVer < BASEVERSION ) 
        { 
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; 
        } 
        /* pack本类的元素iSubLevelId */ 
        ret = destBuf.writeInt32((int)iSubLevelId);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* pack本类的元素iPropItemCount */ 
        ret = destBuf.writeInt32((int)iPropItemCount);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* pack长度使用的成员iPropItemCount */ 
        if (0 > iPropItemCount)
        {
            // The count must lie in 0..16; for example, -1 returns this error and 17 returns
            // TDR_ERR_REFER_SURPASS_COUNT.
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (16 < iPropItemCount)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        /* 检查数组大小是否合法 */ 
        if (astPropItems.Length < iPropItemCount)
        { 
            // Reached when the array is shorter than the count. After an unpack the array holds
            // exactly iPropItemCount entries, so raising the count without growing the array ends
            // here.
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT; 
        } 
        /* pack本类的元素astPropItems */ 
        for(int i5 = 0; i5 < iPropItemCount; ++ i5)
        {
            // Only the first iPropItemCount entries are written; any further preallocated entries
            // are ignored.
            ret = astPropItems[i5].pack(ref destBuf, cutVer);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        /* pack本类的元素stBattleBrief */ 
        ret = stBattleBrief.pack(ref destBuf, cutVer);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* pack本类的元素stBattleRecord */ 
        ret = stBattleRecord.pack(ref destBuf, cutVer);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* pack本类的元素ullTCPSequency */ 
        ret = destBuf.writeUInt64((ulong)ullTCPSequency);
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
        /* unpack本类的元素iSubLevelId */ 
        ret = srcBuf.readInt32(ref iSubLevelId);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* unpack本类的元素iPropItemCount */ 
        ret = srcBuf.readInt32(ref iPropItemCount);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* unpack长度使用的成员iPropItemCount */ 
        if (0 > iPropItemCount)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (16 < iPropItemCount)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        /* 重分配动态数组空间 */
        astPropItems = new PropItem[iPropItemCount];
        for (int i = 0; i < iPropItemCount; i++)
        {
            astPropItems[i] = new PropItem();
        }

        /* unpack本类的元素astPropItems */ 
        for(int i5 = 0; i5 < iPropItemCount; ++ i5)
        {
            // Items are read in order; an error partway through leaves the earlier entries filled
            // and the later ones default-constructed.
            ret = astPropItems[i5].unpack(ref srcBuf, cutVer);
            if( ret != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return ret;
            }
        }
        /* unpack本类的元素stBattleBrief */ 
        ret = stBattleBrief.unpack(ref srcBuf, cutVer);
        if( ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return ret;
        }
        /* unpack本类的元素stBattleRecord */ 
        ret = stBattleRecord.unpack(ref srcBuf, cutVer);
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
        return ret;
    }

    public int iSubLevelId;	/* 大关ID */
    public int iPropItemCount;	/* 使用道具数量 */
    /// <summary>
    /// Its length can differ from iPropItemCount: 16 after construction, and exactly the count
    /// after unpack.
    /// </summary>
    public PropItem[] astPropItems;	/* 使用道具 */
    public BattleBrief stBattleBrief;	/* 战报简易信息 */
    public BattleRecord stBattleRecord;	/* 战报Record详细信息 */
    public ulong ullTCPSequency; /* TCP的包序列 */
}
}
