/*
 * Serializes a message whose only content is the 32-bit iReserve field. BASEVERSION and
 * CURRVERSION are both 1, so the clamp maps every cutVer to 1 and the layout never varies. The
 * byte-array overloads check the array and delegate to the TdrWriteBuf and TdrReadBuf overloads.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol {
public class CSMatchStartLoadingMap : tsf4g_csharp_interface, IPackable, IUnpackable
{
	// Internal Version
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	#region public stList
	public int	iReserve;
	#endregion
	//构造函数
	public CSMatchStartLoadingMap()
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

		// This is reached only on success, and an error leaves buffer and usedSize as the caller
		// passed them.
		buffer = destBuf.getBeginPtr();
		usedSize = destBuf.getUsedSize();
		return TdrError.ErrorType.TDR_NO_ERROR;
	}
	#endregion

	#region pack函数
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

		// Example: a cutVer of 0 or 618 both end up as 1, so the check below rejects nothing in
		// this class.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Pack iReserve
		_error = destBuf.writeInt32(iReserve);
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
		// usedSize is set even when unpacking fails.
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

		// Unpack iReserve
		_error = srcBuf.readInt32(ref iReserve);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		return _error;
	}
	#endregion
};
};
