/*
 * Sends a countdown value with a variable list of up to 10 CSMatchPlayerData records, packed and
 * unpacked as a count followed by that many nested records. The count drives both directions: pack
 * checks it against 0, 10 and the array length before writing records, and unpack checks it
 * against 0 and 10 before building a new array of exactly that size and letting each record unpack
 * itself from the same buffer. The cut version is passed down unchanged to every nested record.
 */
namespace protocol
{
public class CSSyncTeamer2PlayerNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSSyncTeamer2PlayerNotify ()
	{
		// The constructor fills all 10 slots with empty records so pack can be used with any count
		// up to 10 without meeting a null slot.
		astOtherPlayerList = new CSMatchPlayerData[10];
		for( int i = 0; i < 10; ++i )
		{
			astOtherPlayerList[i] = new CSMatchPlayerData();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 618;

	public  tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet=pack(ref destBuf, cutVer);
		if(tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public  tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if( 0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
 
		}

		ret = destBuf.writeUInt32( this.dwCountDown);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}

		// The count is written before the range checks, so a count below 0 or above 10 fails only
		// after it and dwCountDown have gone into the destination buffer.
		ret = destBuf.writeInt32( this.iOtherPlayerCount);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}

		if( 0 > this.iOtherPlayerCount )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 10 < this.iOtherPlayerCount )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
whileLoop0:
		do
		{
			// The array can be shorter than 10 after an unpack, which sizes it to the received
			// count; packing that object with a larger count then fails here with
			// TDR_ERR_VAR_ARRAY_CONFLICT.
			if(this.astOtherPlayerList.Length < this.iOtherPlayerCount )
			{
				ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
		} while(false);//end of while (false);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
		{
			return ret;
		}

		// Only the first iOtherPlayerCount records are written, so slots past the count are never
		// sent.
		for( int i = 0; i < this.iOtherPlayerCount; ++i)
		{
			ret = astOtherPlayerList[i].pack(ref destBuf, cutVer);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      		{
				return ret;
			}
		}

		return ret;
	}

	public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer )
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
		tsf4g_tdr_csharp.TdrError.ErrorType iRet =unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;

	}

	public  tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		if( 0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
 
		}

		ret = srcBuf.readUInt32(ref dwCountDown);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}

		ret = srcBuf.readInt32(ref iOtherPlayerCount);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}

		// On an out-of-range count, iOtherPlayerCount already holds the received value but
		// astOtherPlayerList keeps its old contents.
		if( 0 > this.iOtherPlayerCount )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if( 10 < this.iOtherPlayerCount )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Example: a received count of 3 replaces the list with three fresh records, discarding
		// the 10 made by the constructor.
		astOtherPlayerList = new CSMatchPlayerData[iOtherPlayerCount];
			for( int i = 0; i < iOtherPlayerCount; ++i )
			{
				astOtherPlayerList[i] = new CSMatchPlayerData();
			}

		for( int i = 0; i < iOtherPlayerCount; ++i)
		{
			ret = astOtherPlayerList[i].unpack(ref srcBuf, cutVer);
			if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      		{
				return ret;
			}
		}

		return ret;
	}

	public uint dwCountDown;	/*倒计时，本字段代表倒计时状态，0倒计时中断，大于0代表开始倒计时 增加版本 1 可用版本 1*/
	public int iOtherPlayerCount;	/*本字段代表填充玩家列表的数量 增加版本 1 可用版本 1*/
	public CSMatchPlayerData[] astOtherPlayerList;	/*本字段中包含了等待开始游戏的玩家数据 增加版本 1 可用版本 1*/

}
} // namespace protocol
