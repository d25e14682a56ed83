/*
 * Turns two arrays that share one count, chNum, into bytes and back: ulong enemy ids and byte
 * attack counts. The layout is the count, then chNum ids, then chNum attack-count bytes, so every
 * id comes before any count. For chNum 2 the order is count, id0, id1, count0, count1. pack writes
 * from the existing arrays after checking that chNum lies in 0..30 and fits each array. unpack
 * rebuilds both arrays at exactly chNum elements, so both arrays use the same index range
 * 0..chNum-1 and must be kept the same length.
 */
namespace protocol
{
public class BattleEnemyList : tsf4g_csharp_interface  ,tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public BattleEnemyList ()
    {
        // Both arrays start at the 30-element maximum, so pack's length checks pass for any chNum
        // in range.
        EnemyGid = new ulong[30];

        szAttackCount = new byte[30];

    }

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    
    public tsf4g_tdr_csharp.TdrError.ErrorType construct ()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        
        return ret;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
        
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        
        return ret;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack ( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        
        //版本兼容性检测
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //chNum 

        ret = destBuf.writeInt8(chNum);
        
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

		//检查引证的值的有效性
		if (0 > chNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		//检查引证的值的有效性
		if (30 < chNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Each array is checked against chNum on its own, so a short szAttackCount fails only
		// after all the ids are already in the buffer.
		if (EnemyGid.Length < chNum)
		{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i = 0; i < chNum; i++)
		{
			//EnemyGid 

			ret = destBuf.writeUInt64(EnemyGid[i]);
			
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

		}

		//检查引证的值的有效性
		if (0 > chNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		//检查引证的值的有效性
		if (30 < chNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (szAttackCount.Length < chNum)
		{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for (int i = 0; i < chNum; i++)
		{
			//szAttackCount 

			ret = destBuf.writeUInt8(szAttackCount[i]);
			
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

		}
        return ret;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        
        return ret;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType unpack ( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        
        //版本兼容性检测

        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //chNum 

        ret = srcBuf.readInt8(ref chNum);
        
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

		//检查引证的值的有效性
		if (0 > chNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		//检查引证的值的有效性
		if (30 < chNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// unpack sizes the id array to chNum. After unpacking, Length equals chNum, and a later
		// pack needs both arrays grown before chNum is raised.
		EnemyGid = new ulong[chNum];
		for (int i = 0; i < chNum; i++)
		{
			//EnemyGid 

			ret = srcBuf.readUInt64(ref EnemyGid[i]);
			
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}			
		}

		//检查引证的值的有效性
		if (0 > chNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		//检查引证的值的有效性
		if (30 < chNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// If reading any id fails, the method returns before this allocation, so szAttackCount
		// keeps the array it held before the call.
		szAttackCount = new byte[chNum];
		for (int i = 0; i < chNum; i++)
		{
			//szAttackCount 

			ret = srcBuf.readUInt8(ref szAttackCount[i]);
			
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}			
		}
        
        return ret;
    }

    //元数据属性定义  chNum
    
    //元数据属性定义  EnemyGid

    public sbyte  chNum;
    public ulong[]  EnemyGid;
    /// <summary>
    /// Holds one unsigned byte per entry; all of these are packed after the whole EnemyGid run.
    /// </summary>
    public byte[]  szAttackCount;
}
}
