/*
 * Serializes one broadcast record to and from a byte buffer through the TDR write and read
 * buffers, field by field, in a fixed order that unpack mirrors exactly. The array overloads of
 * pack and unpack check the caller's buffer, wrap it and hand off to the buffer overloads. Those
 * overloads do the real work and stop at the first error code. The effective cutVer decides
 * whether chSrc and chTimeLength are on the wire, so both sides must use the same value. The
 * content text travels as a 4-byte length slot followed by the NUL-terminated bytes.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSBroadcast : tsf4g_csharp_interface, IPackable, IUnpackable
{
	public CSBroadcast()
	{
		// Preallocated at the full 512-byte field size; unpack only replaces it when an incoming
		// length exceeds the current array.
		this.szContent = new byte[512];
	}
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Fields tagged with a version above the effective cutVer are skipped by pack and set to zero
	/// by unpack.
	/// </summary>
	public static readonly uint CURRVERSION = 83;
	public static readonly uint VERSION_chSrc = 83;
	public static readonly uint VERSION_chTimeLength = 83;
	public static readonly uint LENGTH_szContent = 512;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack(ref Byte[] buffer, int size, 
		ref int		usedSize, uint cutVer)
	{
		// size is the number of usable bytes and may be smaller than the array but never larger; a
		// null or empty array is rejected before any wrapping.
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		ret = pack(ref destBuf, cutVer);
		// buffer and usedSize are only assigned on success, so after a failure the caller's values
		// stay as they were.
		if (ret == TdrError.ErrorType.TDR_NO_ERROR) 
		{
			buffer		= destBuf.getBeginPtr();
			usedSize	= destBuf.getUsedSize();
		}
	
		
		return ret;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// A cutVer of 0, or one above 83, means the current layout: 90 becomes 83, while 50 stays
		// 50.
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32(this.iBroadcastID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		iRet = destBuf.writeInt8(this.chType);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		iRet = destBuf.writeInt8(this.chStatus);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		iRet = destBuf.writeUInt32(this.dwBeginTime);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		iRet = destBuf.writeUInt32(this.dwEndTime);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		// With cutVer 50 this field and chTimeLength are both left out, so the record goes
		// straight from dwEndTime to iCycleType.
		if (cutVer >= VERSION_chSrc)
		{
			iRet = destBuf.writeInt8(this.chSrc);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}


		if (cutVer >= VERSION_chTimeLength)
		{
			iRet = destBuf.writeInt8(this.chTimeLength);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}


		iRet = destBuf.writeInt32(this.iCycleType);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		iRet = destBuf.writeInt32(this.iScrollForm);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		iRet = destBuf.writeInt32(this.iSpeed);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		iRet = destBuf.writeInt32(this.iTimes);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		iRet = destBuf.writeInt32(this.iColor);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		// Remember where the length goes and reserve its space now, because the real length is
		// only known after the string has been written.
		int metalenoffset0 = destBuf.getUsedSize();
		iRet = destBuf.reserve(4);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		int beginSzContent = destBuf.getUsedSize();
		// The terminator must also fit in the 512-byte field, so 511 characters is the longest
		// text accepted.
		int strLen0	= TdrTypeUtil.cstrlen(this.szContent);
		if (strLen0 >= 512)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}

		iRet = destBuf.writeCString(this.szContent, strLen0);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) 
		{
			return iRet;
		}
		// Explicit terminator byte, which the length counts: the text "hi" gives a stored length
		// of 3.
		iRet = destBuf.writeUInt8(0);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR) 
		{
			return iRet;
		}
		uint refMetaLen0 = (uint)(destBuf.getUsedSize() - beginSzContent);
		// Back-patch the reserved slot at metalenoffset0 with the byte count measured from
		// beginSzContent.
		iRet = destBuf.writeUInt32(refMetaLen0, (int)metalenoffset0);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		return iRet;
	}

	public TdrError.ErrorType unpack(ref Byte[] buffer, int size, 
		ref int		usedSize, uint cutVer)
	{
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) 
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

		ret = unpack(ref srcBuf, cutVer);

		// usedSize is set even when unpack fails, reporting how far the read got.
		usedSize	= srcBuf.getUsedSize();
		
		return ret;
	}


	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32(ref this.iBroadcastID);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		iRet = srcBuf.readInt8(ref this.chType);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		iRet = srcBuf.readInt8(ref this.chStatus);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		iRet = srcBuf.readUInt32(ref this.dwBeginTime);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		iRet = srcBuf.readUInt32(ref this.dwEndTime);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		if (cutVer >= VERSION_chSrc)
		{
			iRet = srcBuf.readInt8(ref this.chSrc);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else
		{
			// Older layouts lack this byte; zeroing it stops a value from an earlier unpack on the
			// same object from surviving.
			this.chSrc = 0;
		}


		if (cutVer >= VERSION_chTimeLength)
		{
			iRet = srcBuf.readInt8(ref this.chTimeLength);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
		}
		else
		{
			this.chTimeLength = 0;
		}


		iRet = srcBuf.readInt32(ref this.iCycleType);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		iRet = srcBuf.readInt32(ref this.iScrollForm);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		iRet = srcBuf.readInt32(ref this.iSpeed);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		iRet = srcBuf.readInt32(ref this.iTimes);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}


		iRet = srcBuf.readInt32(ref this.iColor);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}

		uint metaLen0	= 0;
		iRet			= srcBuf.readUInt32(ref metaLen0);
		if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// Reject a length that promises more bytes than remain unread, before szContent is
		// touched.
		if ((int)metaLen0 > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// The array only grows, and never past 512; a longer existing array is reused for shorter
		// strings.
		if ((int)metaLen0 > this.szContent.GetLength(0))
		{
			if (metaLen0 <= LENGTH_szContent)
			{
				this.szContent = new Byte[metaLen0];
			}
			else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		// A zero length cannot even hold the terminator.
		if (1 > metaLen0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		iRet = srcBuf.readCString(ref this.szContent, (int)metaLen0);
		if (iRet!= TdrError.ErrorType.TDR_NO_ERROR)
		{
			return iRet;
		}
		// The last counted byte must be the terminator, and no earlier NUL may appear. For a
		// length of 3, "hi\0" passes, while "h\0\0" fails the comparison below because cstrlen
		// gives 1 and 1 + 1 is not 3.
		if (this.szContent[metaLen0 -1] != 0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int strRealLen0	= TdrTypeUtil.cstrlen(this.szContent) + 1; // including '\0'
		if (metaLen0 != strRealLen0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		return iRet;
	}


	public int	iBroadcastID;
	public sbyte	chType;
	public sbyte	chStatus;
	public uint	dwBeginTime;
	public uint	dwEndTime;
	public sbyte	chSrc;
	public sbyte	chTimeLength;
	public int	iCycleType;
	public int	iScrollForm;
	public int	iSpeed;
	public int	iTimes;
	public int	iColor;
	/// <summary>
	/// The array can be longer than the text it holds, so find the end by the terminator and not by
	/// Length.
	/// </summary>
	public byte[]	szContent;
}
}
