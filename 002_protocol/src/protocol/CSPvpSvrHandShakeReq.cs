/*
 * Serializes a handshake request in this order: two 32-bit version fields, a length-prefixed
 * NUL-terminated string of at most 64 bytes, a 16-bit flag, a 32-bit server id, a 64-bit role id
 * and, only when cutVer is at least 397, one more 32-bit number. construct resets all seven fields
 * and sets szNetwork to the text "NULL". The string goes out as a 4-byte length placeholder that
 * is filled in once the text is written. unpack checks that length against the remaining input,
 * the 64-byte cap and the position of the terminator. The byte-array overloads wrap the caller's
 * array and delegate to the buffer overloads.
 */
using System;
using System.Text;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSPvpSvrHandShakeReq: tsf4g_csharp_interface, IPackable, IUnpackable
{
	public int iCliProtoVer;
	public uint dwCliVer;
	public byte[] szNetwork;
	public ushort wFlag;
	public int iGameSvrId;
	public ulong ullRoleID;
	public int iHandShakeMagicNumber;
	public CSPvpSvrHandShakeReq()
	{
		// Starts at the 64-byte cap; unpack may replace it with a shorter array sized to the
		// received length.
		szNetwork = new byte[64];
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 397;
	public static readonly uint VERSION_iHandShakeMagicNumber = 397; /*VERSION_iHandShakeMagicNumber*/
	
	public static readonly uint LENGTH_szNetwork = 64;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
		iCliProtoVer = 0;
		dwCliVer = 0;
		{
			// "NULL" needs 5 bytes with its terminator. That fits the 64-byte array, so the resize
			// branch runs only if szNetwork was earlier replaced by a shorter array, e.g. 3 bytes
			// after unpacking "ab".
			String _temp_string = "NULL";
			byte[] _temp_bytes = Encoding.ASCII.GetBytes(_temp_string);
			if ( _temp_bytes.GetLength(0) + 1 > szNetwork.GetLength(0))
			{
				if (_temp_bytes.GetLength(0) < (long)LENGTH_szNetwork)
				{
					szNetwork = new byte[_temp_bytes.GetLength(0) + 1];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
										}
							}
			for (int i = 0; i < _temp_bytes.GetLength(0); i++)
			{
				szNetwork[i] = (byte)_temp_bytes[i];
			}
			szNetwork[_temp_bytes.GetLength(0)] = 0;
		}
		wFlag = 0;
		iGameSvrId = 0;
		ullRoleID = 0;
		iHandShakeMagicNumber = 0;
		return _error;
	}
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

		TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		_error = destBuf.writeInt32(iCliProtoVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}
		_error = destBuf.writeUInt32(dwCliVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}
		{
			// Records where the length belongs, reserves 4 bytes for it, then measures the bytes
			// written after that point.
			int _size_num_szNetwork = destBuf.getUsedSize();
			_error = destBuf.reserve(4);
			if (TdrError.ErrorType.TDR_NO_ERROR != _error)
			{
				return _error;
			}
			int _cur_used_size = destBuf.getUsedSize();
			int _cString_len = TdrTypeUtil.cstrlen(szNetwork);
			// The text before the first zero byte must be at most 63 bytes so that it plus the
			// terminator fits in 64.
			if (_cString_len >= 64)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			_error = destBuf.writeCString(szNetwork, _cString_len);
			if (TdrError.ErrorType.TDR_NO_ERROR != _error)
			{
				return _error;
			}
			_error = destBuf.writeUInt8((byte)'\0');
			if (TdrError.ErrorType.TDR_NO_ERROR != _error)
			{
				return _error;
			}
			// The stored length counts the terminator, so "wifi" is recorded as 5; it is then
			// written back into the reserved slot.
			uint _uLen_szNetwork = (uint)(destBuf.getUsedSize() - _cur_used_size);
			_error = destBuf.writeUInt32(_uLen_szNetwork, _size_num_szNetwork);					
			if (TdrError.ErrorType.TDR_NO_ERROR != _error)
			{
				return _error;
			}
		}
		_error = destBuf.writeUInt16(wFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}
		_error = destBuf.writeInt32(iGameSvrId);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}
		_error = destBuf.writeUInt64(ullRoleID);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}
		// Below version 397 the last field is left out, making the packed message 4 bytes shorter.
		if (VERSION_iHandShakeMagicNumber <= cutVer) /*VERSION_iHandShakeMagicNumber*/
		{
			_error = destBuf.writeInt32(iHandShakeMagicNumber);
			if (TdrError.ErrorType.TDR_NO_ERROR != _error)
			{
				return _error;
			}
		}
		return _error;
	}


	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

		TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return iRet;
	}


	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;
		
		if ((0 == cutVer) || (CURRVERSION < cutVer))
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		_error = srcBuf.readInt32(ref iCliProtoVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}
		_error = srcBuf.readUInt32(ref dwCliVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}

		{
			uint _uLeftLen_szNetwork = 0;
			_error = srcBuf.readUInt32(ref _uLeftLen_szNetwork);
			if (TdrError.ErrorType.TDR_NO_ERROR != _error)
			{
				return _error;
			}

			// Rejects a length that claims more bytes than remain, before any array is resized.
			if (_uLeftLen_szNetwork > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			
			// Grows the array only when it is too small and never past 64; a shorter incoming
			// string reuses the existing array.
			if ((long)_uLeftLen_szNetwork > szNetwork.GetLength(0)) 
			{
				if ((long)_uLeftLen_szNetwork <= (long)LENGTH_szNetwork)
				{
					szNetwork = new byte[_uLeftLen_szNetwork];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
				// A length of 0 leaves no room for the terminator.
				if (1 > _uLeftLen_szNetwork)
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
				}
				_error = srcBuf.readCString(ref szNetwork, (int)_uLeftLen_szNetwork);
				if (TdrError.ErrorType.TDR_NO_ERROR != _error)
				{
					return _error;
				}
				// The last declared byte must be zero, and the first zero must sit at that same
				// position. So "ab\0" with length 3 passes, while "a\0b\0" with length 4 fails
				// because cstrlen gives 1 and 1+1 is not 4.
				if (szNetwork[_uLeftLen_szNetwork - 1] != '\0')
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
				}
				int _cur_used_size = TdrTypeUtil.cstrlen(szNetwork) + 1;
				if(_uLeftLen_szNetwork != _cur_used_size)
				{
						return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
				}
		}
		_error = srcBuf.readUInt16(ref wFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}
		_error = srcBuf.readInt32(ref iGameSvrId);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}
		_error = srcBuf.readUInt64(ref ullRoleID);
		if (TdrError.ErrorType.TDR_NO_ERROR != _error)
		{
			return _error;
		}
		if (VERSION_iHandShakeMagicNumber <= cutVer) /*VERSION_iHandShakeMagicNumber*/
		{
			_error = srcBuf.readInt32(ref iHandShakeMagicNumber);
			if (TdrError.ErrorType.TDR_NO_ERROR != _error)
			{
				return _error;
			}
		}
		else
		{
			// When the message predates version 397, the field is zeroed so no value from an
			// earlier unpack survives.
			iHandShakeMagicNumber = 0;
		}
		return _error;
	}
}
} // end of namespace protocol
