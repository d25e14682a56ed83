/*
 * Defines a message that pairs a 16-bit character id with a name held in a 32-byte,
 * zero-terminated byte array, and converts it to and from the TDR binary format. Packing writes
 * the id, then a 4-byte length prefix, then the name bytes and one terminating zero. Unpacking
 * reads them back in the same order and checks that the prefix, the terminator and the string
 * length agree. The byte-array overloads only wrap the array in a read or write buffer and hand
 * off to the buffer overloads.
 */
using System;
using tsf4g_tdr_csharp;

#region METALINE
//<METALINE>
//	<class version="1" name="CSMatchChangeNameNotify">
//		<entry name="wTargetCharactorId" type="uint16" defaultvalue="0"/>
//		<entry name="szNewName" type="wstring" size="32" />
//	</class>
//</METALINE>
#endregion

namespace protocol
{
	public class CSMatchChangeNameNotify : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public ushort wTargetCharactorId;
		public byte[] szNewName;
		public CSMatchChangeNameNotify()
		{
			szNewName = new byte[32];
		}

		public static readonly uint BASEVERSION = (uint)1;
		public static readonly uint CURRVERSION = (uint)1;
		/// <summary>
		/// Upper bound that unpack enforces when it must allocate a larger name array.
		/// </summary>
		public static readonly uint LENGTH_szNewName = (uint)32;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType pack(ref byte[] buffer,  int size,  ref int usedSize, uint cutVer)
		{
			if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,  size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if ( TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer) {
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = destBuf.writeUInt16( wTargetCharactorId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// The length is not known until the string is written, so 4 bytes are reserved here
			// and filled in afterwards at this saved position. For the name "abc", cstrlen gives
			// 3, so 3 bytes plus a zero are written, realUseSize is 4, and 4 is stored in the
			// reserved slot.
			int szNewName_SizeInfo_pos = destBuf.getUsedSize();
			iRet = destBuf.reserve(sizeof(UInt32));
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			int szNewName_begin_pos = destBuf.getUsedSize();
			int  szNewName_byteCount = (int)TdrTypeUtil.cstrlen(szNewName);
			// At most 31 bytes of text are allowed, which leaves room for the terminator in the
			// 32-byte capacity.
			if (szNewName_byteCount >= 32)
			{
			 	return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString(szNewName, szNewName_byteCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iRet = destBuf.writeUInt8((byte)0);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
			    return iRet;
			}

			// The stored length counts the terminator, so it is always cstrlen plus one, which is
			// exactly what unpack later checks.
			int szNewName_realUseSize = destBuf.getUsedSize()-szNewName_begin_pos;
			iRet = destBuf.writeUInt32((uint)szNewName_realUseSize, szNewName_SizeInfo_pos);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

		return iRet;
		}
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) {
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,  size);
			TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
		uint szNewName_count = 0;
			TdrError.ErrorType iRet    = TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			iRet = srcBuf.readUInt16(ref this.wTargetCharactorId);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readUInt32( ref szNewName_count);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			// The prefix is checked against the bytes left before anything is copied. A count
			// above the current array length replaces the array only when the count is within
			// LENGTH_szNewName; otherwise the name is rejected as too long. A smaller count reuses
			// the existing array, and bytes past the count keep their earlier contents.
			if ((int)szNewName_count > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if ((int)szNewName_count > szNewName.GetLength(0))
			{
				if((int)szNewName_count <= LENGTH_szNewName)
				{
					this.szNewName = new byte[szNewName_count];
				}
				else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A count of 0 is refused because even an empty name carries its terminator.
			if (1 > szNewName_count)
			{
			 	return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			iRet = srcBuf.readCString(ref szNewName, (int)szNewName_count);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// Both checks must pass: the last copied byte must be zero, and no earlier zero may
			// appear, so that cstrlen plus one equals the count. With a count of 4, the bytes
			// 'a','b','c',0 pass, while 'a',0,'c',0 fail the second check because cstrlen is then
			// 1.
			if (szNewName[szNewName_count -1] != 0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

			if (szNewName_count != TdrTypeUtil.cstrlen(szNewName)+1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}

		return iRet;
		}
	}
}
