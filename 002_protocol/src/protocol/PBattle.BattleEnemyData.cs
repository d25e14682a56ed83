/*
 * Turns a count-prefixed list of up to 30 OneBattleEnemy records into bytes and back. pack writes
 * chNum and checks that it lies in 0..30 and within the current array. It then asks each of the
 * first chNum entries to pack itself into the same TdrWriteBuf. unpack reads chNum, applies the
 * same range checks, replaces astEnemyList with a fresh array of exactly chNum entries and unpacks
 * each one in turn. The byte-array overloads only wrap the array in a buffer object and call the
 * stream overloads.
 */
namespace protocol
{
public class BattleEnemyData : tsf4g_csharp_interface  ,tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public BattleEnemyData ()
    {
        // All 30 slots start as live objects, so a caller can fill entries and set chNum without
        // allocating; only the first chNum entries are ever packed.
        astEnemyList = new OneBattleEnemy[30];
        for (int i = 0; i < 30; i++)
        {
            astEnemyList[i] = new OneBattleEnemy();
        }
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
			// The count is written before these range checks, so when this error is returned the
			// buffer already holds the count byte.
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		//检查引证的值的有效性
		if (30 < chNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// After unpack the array is exactly chNum long, so raising chNum later without growing
		// astEnemyList fails here; for example, unpacking with chNum 3 and then setting chNum to 5
		// gives VAR_ARRAY_CONFLICT.
		if (astEnemyList.Length < chNum)
		{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for (int i = 0; i < chNum; i++)
		{
			//astEnemyList 
			ret = astEnemyList[i].pack(ref destBuf, cutVer);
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

		// The array is replaced, not reused, so the constructor's extra slots are dropped. If a
		// later entry fails, earlier entries are already filled and the rest keep their default
		// values.
		astEnemyList = new OneBattleEnemy[chNum];
        for (int i = 0; i < chNum; i++)
        {
            astEnemyList[i] = new OneBattleEnemy();
        }


		for (int i = 0; i < chNum; i++)
		{
			//astEnemyList 
			ret = astEnemyList[i].unpack(ref srcBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
        
        return ret;
    }

    //元数据属性定义  chNum
    
    //元数据属性定义  astEnemyList

    public sbyte  chNum;
    /// <summary>
    /// Only the first chNum entries are written to or read from the wire.
    /// </summary>
    public OneBattleEnemy[]  astEnemyList;
}
}
