/*
 * Turns a count-prefixed list of up to 10 BattleOfflineDefenceInfo records into bytes and back.
 * Each record is packed or unpacked in turn through the same TDR buffer object, so the records'
 * bytes follow the count directly. pack writes bNum, checks it against 10 and against the array
 * length, then packs the first bNum entries. unpack reads bNum, checks the same limit, builds a
 * new array of exactly bNum fresh records and unpacks into each one. The byte-array overloads wrap
 * the array in a buffer object and call these stream overloads.
 */
namespace protocol
{
public class BattleOfflineDefenceList : tsf4g_csharp_interface  ,tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public BattleOfflineDefenceList ()
    {
        // Because all 10 records are preallocated, each one already has its 32- and 256-byte
        // string arrays, so callers can fill entries directly.
        astDefenceInfoList = new BattleOfflineDefenceInfo[10];
        for (int i = 0; i < 10; i++)
        {
            astDefenceInfoList[i] = new BattleOfflineDefenceInfo();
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

        //bNum 

        ret = destBuf.writeUInt8(bNum);
        
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

		//检查引证的值的有效性
		if (10 < bNum)
		{
			// bNum is an unsigned byte, so only the upper bound needs checking; a count of 11 or
			// more fails here.
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		if (astDefenceInfoList.Length < bNum)
		{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for (int i = 0; i < bNum; i++)
		{
			//astDefenceInfoList 
			ret = astDefenceInfoList[i].pack(ref destBuf, cutVer);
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

        //bNum 

        ret = srcBuf.readUInt8(ref bNum);
        
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

		//检查引证的值的有效性
		if (10 < bNum)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// A fresh record in each slot also resets that record's string arrays to full capacity
		// before its unpack fills them.
		astDefenceInfoList = new BattleOfflineDefenceInfo[bNum];
        for (int i = 0; i < bNum; i++)
        {
            astDefenceInfoList[i] = new BattleOfflineDefenceInfo();
        }


		for (int i = 0; i < bNum; i++)
		{
			//astDefenceInfoList 
			ret = astDefenceInfoList[i].unpack(ref srcBuf, cutVer);
			// A failure stops at that record; the records after it stay freshly constructed, with
			// zero fields and zero-filled strings.
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
        
        return ret;
    }

    //元数据属性定义  bNum
    
    //元数据属性定义  astDefenceInfoList

    public byte  bNum;
    public BattleOfflineDefenceInfo[]  astDefenceInfoList;
}
}
