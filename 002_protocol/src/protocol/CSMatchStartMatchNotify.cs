/*
 * Carries the start-of-match notice: a reserved byte followed by four fields gated by version, a
 * player speed rate from version 290 and room type, match sub-type and map id from version 550.
 * Pack writes them in declaration order through TdrWriteBuf and unpack reads them back in the same
 * order through TdrReadBuf, each stopping at the first error. The byte[] overloads only check and
 * wrap the buffer before calling the buffer overloads, so a new field must be added to both buffer
 * overloads at the same position in the order.
 */
namespace protocol
{
public class CSMatchStartMatchNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSMatchStartMatchNotify ()
	{
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 550;
	/// <summary>
	/// The three 550 fields come and go together: any cut version from 290 to 549 carries only the
	/// speed rate after the reserved byte.
	/// </summary>
	public static readonly uint VERSION_wPlayerSpeedRate = 290;
	public static readonly uint VERSION_iRoomType = 550;
	public static readonly uint VERSION_iMatchSubType = 550;
	public static readonly uint VERSION_iMapId = 550;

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

		// Cut version 0, or anything above 550, is treated as 550 and sends every field.
		if( 0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
 
		}

		ret = destBuf.writeInt8( this.chReserve);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}
whileLoop0:
		do
		{
		// wPlayerSpeedRate is the only unsigned 16-bit field here, so it goes through writeUInt16
		// and must be read back with readUInt16.
		if( VERSION_wPlayerSpeedRate <= cutVer)
		{
		ret = destBuf.writeUInt16( this.wPlayerSpeedRate);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			break;
		}
		}
		} while(false);//end of while (false);
		// After each gated block a failed write is returned here; the break inside the block only
		// leaves the do-while, carrying the error in ret.
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}
whileLoop1:
		do
		{
		// Example: cutVer 300 writes chReserve and wPlayerSpeedRate, then skips this block and the
		// next two because 550 is above 300.
		if( VERSION_iRoomType <= cutVer)
		{
		ret = destBuf.writeInt32( this.iRoomType);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			break;
		}
		}
		} while(false);//end of while (false);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}
whileLoop2:
		do
		{
		if( VERSION_iMatchSubType <= cutVer)
		{
		ret = destBuf.writeInt32( this.iMatchSubType);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			break;
		}
		}
		} while(false);//end of while (false);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}
whileLoop3:
		do
		{
		if( VERSION_iMapId <= cutVer)
		{
		ret = destBuf.writeInt32( this.iMapId);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			break;
		}
		}
		} while(false);//end of while (false);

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
		// usedSize is set even when unpack failed.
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

		ret = srcBuf.readInt8(ref chReserve);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}
whileLoop0:
		do
		{
		if( VERSION_wPlayerSpeedRate <= cutVer)
		{
		ret = srcBuf.readUInt16(ref this.wPlayerSpeedRate);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			break;
		}
		}
		else
		{
			// Fields above the cut version are zeroed instead of read, so after unpacking with
			// cutVer 300 the room type, sub-type and map id all read as 0.
			this.wPlayerSpeedRate = 0;
		}
		} while(false);//end of while (false);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}
whileLoop1:
		do
		{
		if( VERSION_iRoomType <= cutVer)
		{
		ret = srcBuf.readInt32(ref this.iRoomType);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			break;
		}
		}
		else
		{
			this.iRoomType = 0;
		}
		} while(false);//end of while (false);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}
whileLoop2:
		do
		{
		if( VERSION_iMatchSubType <= cutVer)
		{
		ret = srcBuf.readInt32(ref this.iMatchSubType);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			break;
		}
		}
		else
		{
			this.iMatchSubType = 0;
		}
		} while(false);//end of while (false);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}
whileLoop3:
		do
		{
		if( VERSION_iMapId <= cutVer)
		{
		ret = srcBuf.readInt32(ref this.iMapId);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			break;
		}
		}
		else
		{
			this.iMapId = 0;
		}
		} while(false);//end of while (false);

		// Returns the status of the last gated read, which is TDR_NO_ERROR when iMapId is read or
		// skipped.
		return ret;
	}

	public sbyte chReserve;	/*this is no use 增加版本 1 可用版本 1*/
	public ushort wPlayerSpeedRate;	/*本字段用于存储玩家的加速比 增加版本 290 可用版本 290*/
	public int iRoomType;	/*本字段表示房间类型.(1 即时战斗 2 休闲战斗 3 汰汰乐) 增加版本 550 可用版本 550*/
	public int iMatchSubType;	/*本字段表示子游戏类型。1-5V5;2-3V3;3-竞速;4-以撒的结合 增加版本 550 可用版本 550*/
	public int iMapId;	/*本字段表示玩家准备的多图模式地图zone的Id 增加版本 550 可用版本 550*/

}
} // namespace protocol
