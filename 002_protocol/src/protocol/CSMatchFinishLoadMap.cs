/*
 * Serializes a message holding a reserve byte and a local map id to and from TDR buffers. The id
 * is included only when the cut version reaches VERSION_iLocalMapId. The byte-array overloads
 * check the array, wrap it in a TdrWriteBuf or TdrReadBuf, and delegate to the buffer overloads.
 * Those clamp cutVer and then write or read the fields in declaration order. Pack and unpack must
 * be given the same cutVer, because the bytes carry no version marker and the layout changes with
 * it.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol {
public class CSMatchFinishLoadMap : tsf4g_csharp_interface, IPackable, IUnpackable
{
	// Internal Version
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 278;
	public static readonly uint VERSION_iLocalMapId = 278;
	#region public stList
	public sbyte	chReserve;
	public int	iLocalMapId;	//客户端本地地图文件ID
	#endregion
	//构造函数
	public CSMatchFinishLoadMap()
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
		// A null array, an empty array, or a size larger than the array is rejected before any
		// buffer object is built.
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

		// These assignments are reached only on success, so after any error buffer and usedSize
		// keep the caller's values.
		buffer = destBuf.getBeginPtr();
		usedSize = destBuf.getUsedSize();
		return TdrError.ErrorType.TDR_NO_ERROR;
	}
	#endregion

	#region pack函数
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0, or one newer than CURRVERSION, is treated as CURRVERSION, so after this
		// step it lies between 1 and 278.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Pack chReserve
		_error = destBuf.writeInt8(chReserve);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Pack iLocalMapId
		if (VERSION_iLocalMapId <= cutVer)
		{
			// Example: cutVer 100 writes only chReserve, while cutVer 0 or 278 also writes the
			// 32-bit iLocalMapId after it.
			_error = destBuf.writeInt32(iLocalMapId);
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
		// usedSize is set even when unpacking fails, giving the read buffer's used size at that
		// point.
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

		// Unpack chReserve
		_error = srcBuf.readInt8(ref chReserve);
		if (_error != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return _error;
		}

		// Unpack iLocalMapId
		if (VERSION_iLocalMapId <= cutVer)
		{
			_error = srcBuf.readInt32(ref iLocalMapId);
			if (_error != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return _error;
			}
		}
		else
		{
			// No id is on the wire for cut versions older than VERSION_iLocalMapId, so the field
			// is reset to 0 and no value from an earlier unpack survives.
			iLocalMapId = 0;
		}

		return _error;
	}
	#endregion
};
};
