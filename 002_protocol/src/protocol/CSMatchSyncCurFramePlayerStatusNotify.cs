/*
 * Serializes a per-frame player status notification to and from a TDR byte stream: a signed 32-bit
 * player count, then that many CSMatchPlayerStatusData records, then an unsigned 32-bit game start
 * time when the version allows it. The byte[] overloads of pack and unpack check the buffer
 * arguments, wrap the buffer in a TdrWriteBuf or TdrReadBuf, and delegate to the stream overloads,
 * which do the field-by-field work. Both directions normalize cutVer the same way and return the
 * first non-success code they meet.
 */
using tsf4g_tdr_csharp;
namespace protocol
{
///以一帧为周期同步玩家状态信息
///@param iPlayerCount 玩家数量
///@param astPlayerStatusList 玩家状态信息列表
///@param dwGameStartTime 比赛开始时间
public class CSMatchSyncCurFramePlayerStatusNotify : tsf4g_csharp_interface, IPackable, IUnpackable
{
public CSMatchSyncCurFramePlayerStatusNotify()
{
// Ten empty records are allocated up front, so a sender can fill entries and set iPlayerCount
// without allocating; 10 is also the upper bound that pack and unpack enforce on the count.
astPlayerStatusList = new CSMatchPlayerStatusData[10];
for (int i=0; i<10; ++i)
{
astPlayerStatusList[i] = new CSMatchPlayerStatusData();
}
}

public static readonly uint BASEVERSION = 1;
public static readonly uint CURRVERSION = 683;
public static readonly uint VERSION_dwGameStartTime = 394;
public int iPlayerCount;
public CSMatchPlayerStatusData[] astPlayerStatusList;
public uint dwGameStartTime;

	public TdrError.ErrorType construct()
	{
	    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		return ret;
	}

	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int  usedSize, uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

	    TdrWriteBuf  trwb = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType	ret = pack(ref trwb, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == ret)
		{
			buffer = trwb.getBeginPtr();
			usedSize = trwb.getUsedSize();
		}

		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
	    TdrError.ErrorType ret =TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0 or above 683 becomes 683. For example, 0 becomes 683, which is at least
		// 394, so dwGameStartTime is written; 300 stays 300, and the time field is left out.
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
		    cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = destBuf.writeInt32(iPlayerCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}

		if (0 > iPlayerCount )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (10 < iPlayerCount )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// This check matters after an unpack, which shrinks the array to the received count, so a
		// larger count set afterwards no longer fits.
		if (astPlayerStatusList.Length < iPlayerCount )
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for (int i=0;i<iPlayerCount;i++)
		{
			ret = astPlayerStatusList[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

		}

		if (VERSION_dwGameStartTime <= cutVer)
		{

			ret = destBuf.writeUInt32(dwGameStartTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

		}

		return ret;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if ((null == buffer) || (0 == buffer.GetLength(0) || size > buffer.GetLength(0)))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf	trb = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType	ret = unpack(ref trb, cutVer);
		// Unlike pack, this reports the bytes consumed even when unpack fails.
		usedSize = trb.getUsedSize();

		return ret;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
		    cutVer  = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		ret = srcBuf.readInt32(ref iPlayerCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != ret)
		{
			return ret;
		}
		if (0 > iPlayerCount )
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (10 < iPlayerCount )
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

	    // The preallocated array is replaced by one of exactly iPlayerCount entries, which may be
	    // zero-length.
	    astPlayerStatusList = new CSMatchPlayerStatusData[iPlayerCount];
	    for (int i=0; i<iPlayerCount; ++i )
	    {
	    	astPlayerStatusList[i] = new CSMatchPlayerStatusData();
	    }


		for (int i=0;i<iPlayerCount;i++)
		{
			ret = astPlayerStatusList[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

		}

		if (VERSION_dwGameStartTime <= cutVer)
		{
			ret = srcBuf.readUInt32(ref dwGameStartTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
		}
		else
		{
		
			 // When the stream version predates the field, the time is reset to 0 rather than
			 // keeping an old value.
			 dwGameStartTime = 0;
		}

		return ret;
	}
}
}
