/*
 * Turns a record into bytes and back: two uint fields and two zero-terminated byte strings,
 * szAttacker with a 32-byte limit and szPicture with a 256-byte limit. On the wire the order is
 * dwRankChange, szAttacker, dwTime, szPicture. Each string is a 4-byte length followed by its
 * bytes and a terminating zero. pack reserves the length slot, writes the string and its
 * terminator, then goes back and fills the slot with the byte count. unpack reads the length and
 * checks it against the remaining buffer and the limit, then reads that many bytes and verifies
 * the terminator and the inner length.
 */
namespace protocol
{
public class BattleOfflineDefenceInfo : tsf4g_csharp_interface  ,tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public BattleOfflineDefenceInfo ()
    {
        // Arrays start at full capacity. unpack keeps them when the incoming string fits, so an
        // array's Length can exceed the string stored in it.
        szAttacker = new byte[32];

        szPicture = new byte[256];

    }

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    /// <summary>
    /// The capacity includes the terminator, so the longest string pack accepts is 31 bytes for
    /// szAttacker and 255 for szPicture.
    /// </summary>
    public static readonly uint LENGTH_szAttacker = 32;

    public static readonly uint LENGTH_szPicture = 256;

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


        //dwRankChange 

        ret = destBuf.writeUInt32(dwRankChange);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }


			// The position before the reserved 4 bytes is kept so that the length can be written
			// there once the string's size is known.
			int iCurPos_szAttacker = destBuf.getUsedSize();
		ret = destBuf.reserve(4);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		
		int iBeginPos_szAttacker = destBuf.getUsedSize();

		int iStmpLen_szAttacker = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szAttacker);
		
		// The string must leave room for its terminator, so a cstrlen result of 32 or more is
		// rejected.
		if (LENGTH_szAttacker <= iStmpLen_szAttacker)
		{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		
		ret = destBuf.writeCString(szAttacker, iStmpLen_szAttacker);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		// This explicit zero byte is counted in the stored length.
		ret = destBuf.writeUInt8(0);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		
		// Example: a 3-byte name plus its terminator gives a stored length of 4, so the field
		// takes 8 bytes including the prefix.
		int iUsedLen_szAttacker = destBuf.getUsedSize() - iBeginPos_szAttacker;
		
		ret= destBuf.writeUInt32((uint)iUsedLen_szAttacker, iCurPos_szAttacker);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}



        //dwTime 

        ret = destBuf.writeUInt32(dwTime);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }


			int iCurPos_szPicture = destBuf.getUsedSize();
		ret = destBuf.reserve(4);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		
		int iBeginPos_szPicture = destBuf.getUsedSize();

		int iStmpLen_szPicture = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPicture);
		
		if (LENGTH_szPicture <= iStmpLen_szPicture)
		{
		return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		
		ret = destBuf.writeCString(szPicture, iStmpLen_szPicture);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		ret = destBuf.writeUInt8(0);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		
		int iUsedLen_szPicture = destBuf.getUsedSize() - iBeginPos_szPicture;
		
		ret= destBuf.writeUInt32((uint)iUsedLen_szPicture, iCurPos_szPicture);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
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


        //dwRankChange 

        ret = srcBuf.readUInt32(ref dwRankChange);
        
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }


			uint usedLen_szAttacker = 0;
		ret = srcBuf.readUInt32(ref usedLen_szAttacker);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		
		// The declared length is checked against the bytes left before anything is read, so an
		// oversized prefix fails with SHORT_BUF_FOR_READ.
		if ((int)usedLen_szAttacker > srcBuf.getLeftSize())
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}


		// The array grows only when the declared length exceeds its current size and stays within
		// 32. A shorter string is read into the existing array, and that array's later bytes stay
		// as they were.
		if ((int)usedLen_szAttacker > szAttacker.GetLength(0))
		{
			if ((int)usedLen_szAttacker <= LENGTH_szAttacker)
			{
				szAttacker = new byte[usedLen_szAttacker];
			}
			else
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}

		// A length of 0 is rejected because even an empty string carries its terminator.
		if (1 > usedLen_szAttacker)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		ret = srcBuf.readCString(ref szAttacker, (int)usedLen_szAttacker);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		
		// The last byte covered by the prefix must be zero.
		if (0 != szAttacker[(int)usedLen_szAttacker-1])
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		
		
		// The length reported by cstrlen, plus one, must match the prefix exactly. For example, a
		// prefix of 4 whose bytes give a cstrlen of 1 yields 2, not 4, and fails with
		// STR_LEN_CONFLICT.
		int iStmpLen_szAttacker = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szAttacker) + 1;
		if (usedLen_szAttacker != iStmpLen_szAttacker)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

        //dwTime 

        ret = srcBuf.readUInt32(ref dwTime);
        
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }


			uint usedLen_szPicture = 0;
		ret = srcBuf.readUInt32(ref usedLen_szPicture);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		
		if ((int)usedLen_szPicture > srcBuf.getLeftSize())
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}


		// Same sizing rule as for szAttacker, with the 256-byte limit.
		if ((int)usedLen_szPicture > szPicture.GetLength(0))
		{
			if ((int)usedLen_szPicture <= LENGTH_szPicture)
			{
				szPicture = new byte[usedLen_szPicture];
			}
			else
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}

		if (1 > usedLen_szPicture)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		ret = srcBuf.readCString(ref szPicture, (int)usedLen_szPicture);
		if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		
		if (0 != szPicture[(int)usedLen_szPicture-1])
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		
		
		int iStmpLen_szPicture = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPicture) + 1;
		if (usedLen_szPicture != iStmpLen_szPicture)
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}



        
        return ret;
    }

    //元数据属性定义  dwRankChange
    
    //元数据属性定义  szAttacker
    


    //元数据属性定义  dwTime
    
    //元数据属性定义  szPicture
    

    public uint  dwRankChange;
    /// <summary>
    /// Stored as raw bytes; no text encoding is applied in this class.
    /// </summary>
    public byte[]  szAttacker;
    public uint  dwTime;
    public byte[]  szPicture;
}
}
