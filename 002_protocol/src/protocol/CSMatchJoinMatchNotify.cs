/*
 * Carries a join-match notification: a count of other players, up to 10 CSMatchPlayerData entries,
 * and the red and blue team counts. Packing writes the count, checks that it lies in 0..10 and
 * fits the array, packs that many entries with the same cutVer, and ends with the two 16-bit team
 * counts. Unpacking reads in the same order. Unpack replaces astOterPlayerList with an array sized
 * exactly to the received count, so after it the array can be shorter than the 10 slots the
 * constructor creates. No field here is version-gated, so cutVer matters only for the nested
 * entries.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol {
public class CSMatchJoinMatchNotify : tsf4g_csharp_interface, IPackable, IUnpackable
{
	// Internal Version
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 618;
	#region public stList
	public int	iOtherPlayerCount;
	public CSMatchPlayerData[] astOterPlayerList;
	public short	nRedTeamPlayerCount;	//当前红队人数
	public short	nBlueTeamPlayerCount;	//当前蓝队人数
	#endregion
	//构造函数
	public CSMatchJoinMatchNotify()
	{
		// Ten preallocated entries let a caller set iOtherPlayerCount and fill slots before
		// packing without allocating.
		astOterPlayerList = new CSMatchPlayerData[10];
		for(int i1=0; i1<10; ++i1)
		{
			astOterPlayerList[i1] = new CSMatchPlayerData();
		}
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

		buffer = destBuf.getBeginPtr();
		usedSize = destBuf.getUsedSize();
		return TdrError.ErrorType.TDR_NO_ERROR;
	}
	#endregion

	#region pack函数
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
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

		// Pack iOtherPlayerCount
		_error = destBuf.writeInt32(iOtherPlayerCount);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}
		// The count is already in destBuf when these checks run, and a failure returns before any
		// entry is written.
		if (0 > iOtherPlayerCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if ( 10 < iOtherPlayerCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// This check matters after an unpack, which leaves the array only as long as the count it
		// read. For example, a 3-element array with the count raised to 5 is rejected here.
		if (astOterPlayerList.Length < iOtherPlayerCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		// Only the first iOtherPlayerCount entries are packed, and slots beyond that count are
		// ignored.
		for (int i1=0; i1<iOtherPlayerCount; ++i1)
		{

			_error = astOterPlayerList[i1].pack(ref destBuf, cutVer);
			if (_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _error;
			}

		}

		// Pack nRedTeamPlayerCount
		_error = destBuf.writeInt16(nRedTeamPlayerCount);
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

		// Unpack iOtherPlayerCount
		_error = srcBuf.readInt32(ref iOtherPlayerCount);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		if (0 > iOtherPlayerCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if ( 10 < iOtherPlayerCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Example: a count of 3 yields a new 3-element array of fresh entries, discarding the old
		// array even if a later read fails.
		astOterPlayerList = new CSMatchPlayerData[iOtherPlayerCount];
		for(int i1=0; i1<iOtherPlayerCount; ++i1)
		{
			astOterPlayerList[i1] = new CSMatchPlayerData();
		}

		for (int i1=0; i1<iOtherPlayerCount; ++i1)
		{
			_error = astOterPlayerList[i1].unpack(ref srcBuf, cutVer);
			if (_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _error;
			}

		}

		// Unpack nRedTeamPlayerCount
		_error = srcBuf.readInt16(ref nRedTeamPlayerCount);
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
