/*
 * Carries the end-of-match result as a flat record that pack writes and unpack reads in one fixed
 * field order: a winner marker, two team scores and an end reason, then iBattleId and
 * iMatchSubType, each only when the cut version reaches its VERSION_ constant. Both byte[]
 * overloads check the buffer, wrap it in a TdrWriteBuf or TdrReadBuf and hand off to the buffer
 * overloads, which do the field work. Sender and receiver must agree on cutVer, since a field
 * present on one side and skipped on the other shifts every later read.
 */
namespace protocol
{
public class CSMatchEndMatchNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSMatchEndMatchNotify ()
	{
	}

	/// <summary>
	/// BASEVERSION and CURRVERSION bound the cut version, and each VERSION_ constant is the lowest
	/// cut version at which its field is on the wire, so raising CURRVERSION alone adds no field.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 494;
	public static readonly uint VERSION_iBattleId = 257;
	public static readonly uint VERSION_iMatchSubType = 494;

	public  tsf4g_tdr_csharp.TdrError.ErrorType construct()
	{
		tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	/// <summary>
	/// Rejects a null or empty array, or a size larger than the array, before any write; on success
	/// it copies back the buffer and the count of bytes used, and on any error it leaves both ref
	/// arguments untouched.
	/// </summary>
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

		// A cutVer of 0, or one above 494, means the newest layout, so both are clamped to
		// CURRVERSION.
		if( 0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if( BASEVERSION > cutVer )
		{
			return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
 
		}

		// The four base fields have no version gate and are written at every accepted cut version;
		// the first failed write returns at once.
		ret = destBuf.writeInt8( this.chWinerTeamNum);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}

		ret = destBuf.writeInt32( this.iScoreTeamA);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}

		ret = destBuf.writeInt32( this.iScoreTeamB);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}

		ret = destBuf.writeInt32( this.iEndMatchReason);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}
whileLoop0:
		do
		{
		// Example: cutVer 300 passes 257 but not 494, so iBattleId is written and iMatchSubType is
		// left off, giving one Int8 and four Int32 values in all.
		if( VERSION_iBattleId <= cutVer)
		{
		ret = destBuf.writeInt32( this.iBattleId);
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
whileLoop1:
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
		// usedSize is assigned whether or not unpack succeeded, unlike pack, which only fills it
		// on success.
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

		ret = srcBuf.readInt8(ref chWinerTeamNum);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}

		ret = srcBuf.readInt32(ref iScoreTeamA);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}

		ret = srcBuf.readInt32(ref iScoreTeamB);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}

		ret = srcBuf.readInt32(ref iEndMatchReason);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}
whileLoop0:
		do
		{
		if( VERSION_iBattleId <= cutVer)
		{
		ret = srcBuf.readInt32(ref this.iBattleId);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			break;
		}
		}
		else
		{
			// A field above the cut version is not read but reset to 0, so a reused object does
			// not keep a value from an earlier, newer message.
			this.iBattleId = 0;
		}
		} while(false);//end of while (false);
		if( tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret )
      	{
			return ret;
		}
whileLoop1:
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

		return ret;
	}

	public sbyte chWinerTeamNum;	/*0 平局 1 大赢家 2 小赢家  注意1vs1的请客模式以及单人竞速模式无赢家 增加版本 1 可用版本 1*/
	public int iScoreTeamA;	/*大赢家得分  注意1vs1的请客模式以及单人竞速模式统一用这个变量表示玩家得分 增加版本 1 可用版本 1*/
	public int iScoreTeamB;	/*小赢家得分  注意1vs1的请客模式以及单人竞速模式该字段无用 增加版本 1 可用版本 1*/
	public int iEndMatchReason;	/*结束比赛的原因 增加版本 1 可用版本 1*/
	public int iBattleId;	/*baselineZone中Boss房间的bid 增加版本 257 可用版本 257*/
	public int iMatchSubType;	/*该项指明了是3vs3 还是5vs5等模式 1-5V5 2-3V3 3-竞速 4-以撒的结合 增加版本 494 可用版本 494*/

}
} // namespace protocol
