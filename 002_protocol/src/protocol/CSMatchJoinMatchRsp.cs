/*
 * Serializes the join-match response: a result code, a room id, the player's CSMatchPlayerData,
 * the map id, the match duration, and the limit and count of each team. Both directions handle the
 * fields in one fixed order. This class has no version gates, so every cutVer in range gives the
 * same top-level layout, and cutVer reaches only the nested player data. The byte-array overloads
 * validate the array and delegate to the TdrWriteBuf and TdrReadBuf overloads, stopping at the
 * first non-success code.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol {
public class CSMatchJoinMatchRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
	// Internal Version
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 618;
	#region public stList
	public int	iEno;
	public ulong	ullRoomID;
	/// <summary>
	/// This is created with the object, so pack and unpack can call into it directly, and unpack
	/// fills this instance in place.
	/// </summary>
	public CSMatchPlayerData stPlayerData	= new CSMatchPlayerData();	//玩家数据
	public int	iMapResId;	//地图ID
	public int	iMatchDurTime;	//匹配时长
	public short	nRedTeamPlayerLimit;	//红队人数
	public short	nRedTeamPlayerCount;	//红队的玩家个数
	public short	nBlueTeamPlayerLimit;	//蓝队人数
	public short	nBlueTeamPlayerCount;	//蓝队的玩家个数
	#endregion
	//构造函数
	public CSMatchJoinMatchRsp()
	{
	}
	#region construct函数
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

		return _error;
	}
	#endregion
	#region pack函数
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0)==0  ||  size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType _error = pack(ref destBuf, cutVer);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// On failure the method returns before these assignments, so buffer and usedSize stay as
		// the caller passed them.
		buffer = destBuf.getBeginPtr();
		usedSize = destBuf.getUsedSize();
		return TdrError.ErrorType.TDR_NO_ERROR;
	}
	#endregion

	#region pack函数
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

		// Example: a cutVer of 0 or 700 becomes 618, while cutVer 300 is kept and passed on to
		// stPlayerData.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Pack iEno
		_error = destBuf.writeInt32(iEno);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Pack ullRoomID
		_error = destBuf.writeUInt64(ullRoomID);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Pack stPlayerData
		_error = stPlayerData.pack(ref destBuf, cutVer);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Pack iMapResId
		_error = destBuf.writeInt32(iMapResId);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Pack iMatchDurTime
		_error = destBuf.writeInt32(iMatchDurTime);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Pack nRedTeamPlayerLimit
		_error = destBuf.writeInt16(nRedTeamPlayerLimit);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Pack nRedTeamPlayerCount
		_error = destBuf.writeInt16(nRedTeamPlayerCount);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Pack nBlueTeamPlayerLimit
		_error = destBuf.writeInt16(nBlueTeamPlayerLimit);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Pack nBlueTeamPlayerCount
		_error = destBuf.writeInt16(nBlueTeamPlayerCount);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		return _error;
	}
	#endregion

	#region unpack函数
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0)==0  ||  size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType _error = unpack(ref srcBuf, cutVer);
		// usedSize is written whether or not unpacking succeeds.
		usedSize = srcBuf.getUsedSize();

		return _error;
	}
	#endregion

	#region unpack函数
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Unpack iEno
		_error = srcBuf.readInt32(ref iEno);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Unpack ullRoomID
		_error = srcBuf.readUInt64(ref ullRoomID);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Unpack stPlayerData
		_error = stPlayerData.unpack(ref srcBuf, cutVer);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Unpack iMapResId
		_error = srcBuf.readInt32(ref iMapResId);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Unpack iMatchDurTime
		_error = srcBuf.readInt32(ref iMatchDurTime);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Unpack nRedTeamPlayerLimit
		_error = srcBuf.readInt16(ref nRedTeamPlayerLimit);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Unpack nRedTeamPlayerCount
		_error = srcBuf.readInt16(ref nRedTeamPlayerCount);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Unpack nBlueTeamPlayerLimit
		_error = srcBuf.readInt16(ref nBlueTeamPlayerLimit);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Unpack nBlueTeamPlayerCount
		_error = srcBuf.readInt16(ref nBlueTeamPlayerCount);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		return _error;
	}
	#endregion
};
};
