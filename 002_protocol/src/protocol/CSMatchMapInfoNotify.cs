/*
 * Serializes the map-info notification: a bounded list of other players followed by five scalar
 * fields, each present only from its own version onward. After clamping cutVer, pack writes the
 * count and validates it against 0..10 and the array length. It then packs the entries and writes
 * each gated field whose VERSION_ constant is at or below cutVer. Unpack mirrors that order,
 * rebuilds astOterPlayerList at the exact count read, and sets every gated field it skips to 0.
 * Both sides have to agree on cutVer, since no version marker is written into the bytes.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol {
public class CSMatchMapInfoNotify : tsf4g_csharp_interface, IPackable, IUnpackable
{
	// Internal Version
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 671;
	/// <summary>
	/// chIsShootOptimize and dwGameStartTime share version 402, so they are either both present or
	/// both absent.
	/// </summary>
	public static readonly uint VERSION_chIsShootOptimize = 402;
	public static readonly uint VERSION_dwGameStartTime = 402;
	public static readonly uint VERSION_dwPvpGameFlag = 459;
	public static readonly uint VERSION_chSenceProtectSecond = 517;
	public static readonly uint VERSION_iWinScore = 671;
	#region public stList
	public int	iOtherPlayerCount;
	public CSMatchPlayerData[] astOterPlayerList;
	public sbyte	chIsShootOptimize;
	public uint	dwGameStartTime;
	public uint	dwPvpGameFlag;
	public sbyte	chSenceProtectSecond;
	public int	iWinScore;
	#endregion
	//构造函数
	public CSMatchMapInfoNotify()
	{
		// The ten preallocated slots match the upper bound on iOtherPlayerCount that pack and
		// unpack enforce.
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
		// This check runs after the count has been written, and an out-of-range count returns
		// before any entry is packed.
		if (0 > iOtherPlayerCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if ( 10 < iOtherPlayerCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// This fails when the array is shorter than the count, which can happen after an unpack
		// shrank it to a smaller count.
		if (astOterPlayerList.Length < iOtherPlayerCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for (int i1=0; i1<iOtherPlayerCount; ++i1)
		{

			_error = astOterPlayerList[i1].pack(ref destBuf, cutVer);
			if (_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _error;
			}

		}

		// Pack chIsShootOptimize
		if (VERSION_chIsShootOptimize <= cutVer)
		{
			// Example: with cutVer 459, the fields at 402 and 459 are written, and
			// chSenceProtectSecond and iWinScore are skipped. A cutVer of 0 is treated as 671 and
			// writes all five.
			_error = destBuf.writeInt8(chIsShootOptimize);
			if (_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _error;
			}
		}

		// Pack dwGameStartTime
		if (VERSION_dwGameStartTime <= cutVer)
		{
			_error = destBuf.writeUInt32(dwGameStartTime);
			if (_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _error;
			}
		}

		// Pack dwPvpGameFlag
		if (VERSION_dwPvpGameFlag <= cutVer)
		{
			_error = destBuf.writeUInt32(dwPvpGameFlag);
			if (_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _error;
			}
		}

		// Pack chSenceProtectSecond
		if (VERSION_chSenceProtectSecond <= cutVer)
		{
			_error = destBuf.writeInt8(chSenceProtectSecond);
			if (_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _error;
			}
		}

		// Pack iWinScore
		if (VERSION_iWinScore <= cutVer)
		{
			_error = destBuf.writeInt32(iWinScore);
			if (_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _error;
			}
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

		// The old array is dropped, and with a count of 0 the result is an empty array and no
		// entries are read.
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

		// Unpack chIsShootOptimize
		if (VERSION_chIsShootOptimize <= cutVer)
		{
			_error = srcBuf.readInt8(ref chIsShootOptimize);
			if (_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _error;
			}
		}
		else
		{
			// A field missing from the wire is reset to 0, so no value from a previous unpack
			// survives.
			chIsShootOptimize = 0;
		}

		// Unpack dwGameStartTime
		if (VERSION_dwGameStartTime <= cutVer)
		{
			_error = srcBuf.readUInt32(ref dwGameStartTime);
			if (_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _error;
			}
		}
		else
		{
			dwGameStartTime = 0;
		}

		// Unpack dwPvpGameFlag
		if (VERSION_dwPvpGameFlag <= cutVer)
		{
			_error = srcBuf.readUInt32(ref dwPvpGameFlag);
			if (_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _error;
			}
		}
		else
		{
			dwPvpGameFlag = 0;
		}

		// Unpack chSenceProtectSecond
		if (VERSION_chSenceProtectSecond <= cutVer)
		{
			_error = srcBuf.readInt8(ref chSenceProtectSecond);
			if (_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _error;
			}
		}
		else
		{
			chSenceProtectSecond = 0;
		}

		// Unpack iWinScore
		if (VERSION_iWinScore <= cutVer)
		{
			_error = srcBuf.readInt32(ref iWinScore);
			if (_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _error;
			}
		}
		else
		{
			// Example: unpacking with cutVer 517 reads every field up to chSenceProtectSecond and
			// leaves iWinScore at 0.
			iWinScore = 0;
		}

		return _error;
	}
	#endregion
};
};
