/*
 * Serializes six message types to and from a byte stream through the tsf4g TDR buffer classes.
 * Each type has a byte[] entry point that checks the buffer, wraps it in a TdrWriteBuf or
 * TdrReadBuf, and calls the buffer overload. That overload writes or reads the fields in
 * declaration order and returns at the first error code that is not success. Strings travel as a
 * 4-byte length, then the text bytes and a zero terminator, with the length filled in after the
 * text is written. Unpack checks that length against the remaining input, the field's fixed
 * maximum and the position of the terminator. CSDestroyNotify carries a count of up to 10
 * CSDestroyTarget entries, each packed and unpacked by that type with the same cutVer.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
/// <summary>
/// Holds a count followed by that many CSDestroyTarget entries; only the first iCount elements of
/// astTargets are written, so the array may be longer than the count.
/// </summary>
public class CSDestroyNotify : tsf4g_csharp_interface, IPackable, IUnpackable
{

	public CSDestroyNotify () 
	{
		// Ten slots are preallocated so a sender can fill entries and set iCount up to the limit
		// of 10 that pack enforces; unpack later replaces this array with one sized exactly to the
		// received count.
		astTargets = new CSDestroyTarget[10];
		for(int i = 0; i < 10; ++i)
		{
			astTargets[i] = new CSDestroyTarget();
		}
	}

	/// <summary>
	/// Number of meaningful entries in astTargets; pack and unpack both reject values below 0 or
	/// above 10.
	/// </summary>
	public int iCount;
	public CSDestroyTarget[] astTargets;
	/// <summary>
	/// BASEVERSION and CURRVERSION bound the cutVer accepted by pack and unpack; both are 1 in this
	/// file.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	/// <summary>
	/// Returns success without touching any field; the constructor has already allocated the
	/// arrays.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}


	/// <summary>
	/// Rejects a null or empty array or a size larger than the array, then packs through a
	/// TdrWriteBuf limited to size bytes.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer ,int size,  ref int usedSize, uint cutVer)  
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{        
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr= pack(ref destBuf, cutVer);
		if(terr == TdrError.ErrorType.TDR_NO_ERROR)
		{
			// buffer and usedSize are updated only on success, so after any error the caller's
			// usedSize keeps its earlier value.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,  uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		// A cutVer of 0 or above CURRVERSION is clamped to CURRVERSION; with both versions at 1,
		// cutVer is 1 for every input past this point, for example 0 becomes 1 and 7 becomes 1.
		if(cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The count is written before it is range-checked, so on a count error the buffer already
		// holds these 4 bytes, and the byte[] wrapper returns the error without updating usedSize.
		terr = destBuf.writeInt32(this.iCount);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		if (0 > this.iCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (10 < this.iCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// Needed once unpack has shrunk astTargets to the received count: after receiving 3
		// targets, packing with iCount raised to 5 returns TDR_ERR_VAR_ARRAY_CONFLICT instead of
		// indexing past the array.
		if (this.astTargets.Length < this.iCount)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for (int i = 0; i < iCount; i ++)
		{
			// Each target is packed with the clamped cutVer, so the nested type sees the same
			// version as this one.
			terr = this.astTargets[i].pack(ref destBuf,cutVer);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		return terr;
	}

	/// <summary>
	/// Unlike pack, this sets usedSize whether or not unpack succeeds, so on error it reports how
	/// far reading got.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{

		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType terr= unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Reads straight into iCount, so a count that the next checks reject has already replaced
		// the field's old value.
		terr = srcBuf.readInt32(ref this.iCount);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		if (0 > this.iCount)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (10 < this.iCount)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// The array is replaced with one exactly iCount long, so entries from an earlier message
		// never survive; a count of 0 leaves an empty array.
		this.astTargets = new CSDestroyTarget[this.iCount];
		for (int i = 0 ; i < iCount ; i ++)
		{
			this.astTargets[i] = new CSDestroyTarget();
		}
		// Entries are read in order; after the first failure the remaining entries stay as freshly
		// constructed objects.
		for (int i = 0 ; i < iCount ; i ++)
		{
			terr = this.astTargets[i].unpack(ref srcBuf,cutVer);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
		}
		return terr;
	}
}
 //end of class CSDestroyNotify

public class CSGuestTransferOutReq : tsf4g_csharp_interface, IPackable, IUnpackable
{

	public CSGuestTransferOutReq () 
	{
	}

	/// <summary>
	/// The only field, written as one signed byte, so a packed message is exactly 1 byte.
	/// </summary>
	public sbyte chNotUsed;
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}


	/// <summary>
	/// Same wrapper contract as CSDestroyNotify: buffer checks first, and output parameters are set
	/// only on success.
	/// </summary>
	public TdrError.ErrorType pack(ref byte[] buffer ,int size,  ref int usedSize, uint cutVer)  
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{        
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr= pack(ref destBuf, cutVer);
		if(terr == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,  uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = destBuf.writeInt8(this.chNotUsed);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{

		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType terr= unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = srcBuf.readInt8(ref this.chNotUsed);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}
}
 //end of class CSGuestTransferOutReq

public class CSGuestTransferOutRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{

	public CSGuestTransferOutRsp () 
	{
	}

	/// <summary>
	/// A 4-byte signed integer that forms the whole payload, so a packed response is 4 bytes.
	/// </summary>
	public int iEno;
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}


	public TdrError.ErrorType pack(ref byte[] buffer ,int size,  ref int usedSize, uint cutVer)  
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{        
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr= pack(ref destBuf, cutVer);
		if(terr == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,  uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = destBuf.writeInt32(this.iEno);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{

		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType terr= unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = srcBuf.readInt32(ref this.iEno);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}
}
 //end of class CSGuestTransferOutRsp

public class CSTransferRoleDataReq : tsf4g_csharp_interface, IPackable, IUnpackable
{

	public CSTransferRoleDataReq () 
	{
		// Buffers start at their maximum sizes of 64 and 256 bytes, which hold at most 63 and 255
		// text bytes plus the zero terminator.
		szGuestId = new byte[64];
		szAccessToken = new byte[256];
	}

	public byte[] szGuestId;
	public byte[] szAccessToken;
	public int iDeviceType;
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	/// <summary>
	/// Caps for the receive buffers; unpack grows a buffer only up to these sizes and fails on a
	/// longer length prefix.
	/// </summary>
	public static readonly uint LENGTH_szGuestId = 64;
	public static readonly uint LENGTH_szAccessToken = 256;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}


	public TdrError.ErrorType pack(ref byte[] buffer ,int size,  ref int usedSize, uint cutVer)  
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{        
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr= pack(ref destBuf, cutVer);
		if(terr == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,  uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		{
			// Saves where the 4-byte length prefix goes and reserves it, then records where the
			// text starts so the length can be measured after writing.
			int maxsize_offset= destBuf.getUsedSize();
			terr = destBuf.reserve(4);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			int maxsize_offset2= destBuf.getUsedSize();

			// cstrlen counts bytes before the first zero, so anything after an embedded zero in
			// szGuestId is not sent; a length of 64 or more leaves no room for the terminator and
			// is rejected.
			int __len3 = TdrTypeUtil.cstrlen(szGuestId);
			if (__len3 >= 64)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}    
			terr = destBuf.writeCString(szGuestId, __len3);
			if(terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			// The terminator is written separately because writeCString is given only the text
			// length.
			terr = destBuf.writeUInt8(0);
			if(terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			// The stored length counts the text plus its terminator: for "abc" the block is 4
			// prefix bytes, 3 text bytes and one zero, and the prefix holds 4.
			int maxsize_tmp_val = destBuf.getUsedSize() - maxsize_offset2;
			// Writes the measured length into the reserved slot at its saved offset, so the prefix
			// comes before the string it describes.
			terr = destBuf.writeUInt32((uint)maxsize_tmp_val,maxsize_offset);
			if(terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}

		}

		{
			// Same prefix, text and terminator layout as szGuestId, with a limit of 255 text
			// bytes.
			int maxsize_offset= destBuf.getUsedSize();
			terr = destBuf.reserve(4);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			int maxsize_offset2= destBuf.getUsedSize();

			int __len4 = TdrTypeUtil.cstrlen(szAccessToken);
			if (__len4 >= 256)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}    
			terr = destBuf.writeCString(szAccessToken, __len4);
			if(terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = destBuf.writeUInt8(0);
			if(terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			int maxsize_tmp_val = destBuf.getUsedSize() - maxsize_offset2;
			terr = destBuf.writeUInt32((uint)maxsize_tmp_val,maxsize_offset);
			if(terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}

		}

		// iDeviceType follows both variable-length strings, so its position in the stream depends
		// on their lengths.
		terr = destBuf.writeInt32(this.iDeviceType);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{

		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType terr= unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		uint szGuestId_maxlen_rsv_value = 0;
		// Reads the length prefix written by pack, which counts the text and its zero terminator.
		terr = srcBuf.readUInt32(ref szGuestId_maxlen_rsv_value);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		
		// Checked against the unread input before any allocation, so a prefix larger than what
		// remains fails with TDR_ERR_SHORT_BUF_FOR_READ without allocating.
		if ((int)szGuestId_maxlen_rsv_value > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// The buffer is grown only when the prefix exceeds its current size and stays within
		// LENGTH_szGuestId; a shorter prefix reuses the existing larger array.
		if ((int)szGuestId_maxlen_rsv_value > szGuestId.GetLength(0))
		{
			if((int)szGuestId_maxlen_rsv_value <= LENGTH_szGuestId)
			{
				szGuestId = new byte[szGuestId_maxlen_rsv_value];
			}else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}

		// A prefix of 0 is rejected because even an empty string carries its terminator, so the
		// smallest valid prefix is 1.
		if (1 > szGuestId_maxlen_rsv_value)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		terr = srcBuf.readCString(ref this.szGuestId, (int)szGuestId_maxlen_rsv_value);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		// The last byte covered by the prefix must be the terminator.
		if(this.szGuestId[(int)szGuestId_maxlen_rsv_value-1]!=0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int __rsvlen24 = TdrTypeUtil.cstrlen(this.szGuestId) + 1;

		// Requires the first zero to be that last byte: a prefix of 4 with bytes 'a','b',0,0 gives
		// cstrlen 2, and 2+1 != 4 fails with TDR_ERR_STR_LEN_CONFLICT.
		if(szGuestId_maxlen_rsv_value != __rsvlen24)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		uint szAccessToken_maxlen_rsv_value = 0;
		// The access token goes through the same prefix, bounds and terminator checks as
		// szGuestId, capped at LENGTH_szAccessToken.
		terr = srcBuf.readUInt32(ref szAccessToken_maxlen_rsv_value);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		
		if ((int)szAccessToken_maxlen_rsv_value > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if ((int)szAccessToken_maxlen_rsv_value > szAccessToken.GetLength(0))
		{
			if((int)szAccessToken_maxlen_rsv_value <= LENGTH_szAccessToken)
			{
				szAccessToken = new byte[szAccessToken_maxlen_rsv_value];
			}else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}

		if (1 > szAccessToken_maxlen_rsv_value)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		terr = srcBuf.readCString(ref this.szAccessToken, (int)szAccessToken_maxlen_rsv_value);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		if(this.szAccessToken[(int)szAccessToken_maxlen_rsv_value-1]!=0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int __rsvlen28 = TdrTypeUtil.cstrlen(this.szAccessToken) + 1;

		if(szAccessToken_maxlen_rsv_value != __rsvlen28)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// Read last, matching the order in which pack writes the fields.
		terr = srcBuf.readInt32(ref this.iDeviceType);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}
}
 //end of class CSTransferRoleDataReq

public class CSTransferRoleDataRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{

	public CSTransferRoleDataRsp () 
	{
		// szGuestName starts at its 32-byte maximum, room for 31 text bytes and the terminator.
		szGuestName = new byte[32];
	}

	public int iEno;
	public byte[] szGuestName;
	public int iPlayerLevel;
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public static readonly uint LENGTH_szGuestName = 32;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}


	public TdrError.ErrorType pack(ref byte[] buffer ,int size,  ref int usedSize, uint cutVer)  
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{        
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr= pack(ref destBuf, cutVer);
		if(terr == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,  uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// iEno comes first, ahead of the name block, and unpack reads it in the same position.
		terr = destBuf.writeInt32(this.iEno);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		{
			// Length-prefixed name block built like the strings in CSTransferRoleDataReq; a
			// 31-byte name packs to 4+31+1 = 36 bytes.
			int maxsize_offset= destBuf.getUsedSize();
			terr = destBuf.reserve(4);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			int maxsize_offset2= destBuf.getUsedSize();

			int __len4 = TdrTypeUtil.cstrlen(szGuestName);
			if (__len4 >= 32)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}    
			terr = destBuf.writeCString(szGuestName, __len4);
			if(terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = destBuf.writeUInt8(0);
			if(terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			int maxsize_tmp_val = destBuf.getUsedSize() - maxsize_offset2;
			terr = destBuf.writeUInt32((uint)maxsize_tmp_val,maxsize_offset);
			if(terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}

		}

		// iPlayerLevel closes the message after the variable-length name, so its offset depends on
		// the name length.
		terr = destBuf.writeInt32(this.iPlayerLevel);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{

		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType terr= unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		terr = srcBuf.readInt32(ref this.iEno);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		uint szGuestName_maxlen_rsv_value = 0;
		terr = srcBuf.readUInt32(ref szGuestName_maxlen_rsv_value);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		
		if ((int)szGuestName_maxlen_rsv_value > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// szGuestName grows only up to LENGTH_szGuestName; a prefix of 33 returns
		// TDR_ERR_STR_LEN_TOO_BIG even when enough input remains.
		if ((int)szGuestName_maxlen_rsv_value > szGuestName.GetLength(0))
		{
			if((int)szGuestName_maxlen_rsv_value <= LENGTH_szGuestName)
			{
				szGuestName = new byte[szGuestName_maxlen_rsv_value];
			}else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}

		if (1 > szGuestName_maxlen_rsv_value)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		terr = srcBuf.readCString(ref this.szGuestName, (int)szGuestName_maxlen_rsv_value);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		// The terminator and embedded-zero checks match CSTransferRoleDataReq: the first zero must
		// sit at the last byte the prefix covers.
		if(this.szGuestName[(int)szGuestName_maxlen_rsv_value-1]!=0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		int __rsvlen27 = TdrTypeUtil.cstrlen(this.szGuestName) + 1;

		if(szGuestName_maxlen_rsv_value != __rsvlen27)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		terr = srcBuf.readInt32(ref this.iPlayerLevel);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		return terr;
	}
}
 //end of class CSTransferRoleDataRsp

public class CSRenameGuestRoleNameReq : tsf4g_csharp_interface, IPackable, IUnpackable
{

	public CSRenameGuestRoleNameReq () 
	{
		// szNewRoleName starts at its 32-byte maximum; the message consists only of this one
		// length-prefixed string.
		szNewRoleName = new byte[32];
	}

	public byte[] szNewRoleName;
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public static readonly uint LENGTH_szNewRoleName = 32;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

		return terr;
	}


	public TdrError.ErrorType pack(ref byte[] buffer ,int size,  ref int usedSize, uint cutVer)  
	{
		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{        
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType terr= pack(ref destBuf, cutVer);
		if(terr == TdrError.ErrorType.TDR_NO_ERROR)
		{
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();
		}
		return terr;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,  uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		{
			int maxsize_offset= destBuf.getUsedSize();
			terr = destBuf.reserve(4);
			if (terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			int maxsize_offset2= destBuf.getUsedSize();

			// Names of 32 or more bytes before the first zero are rejected before their text is
			// written.
			int __len4 = TdrTypeUtil.cstrlen(szNewRoleName);
			if (__len4 >= 32)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}    
			terr = destBuf.writeCString(szNewRoleName, __len4);
			if(terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			terr = destBuf.writeUInt8(0);
			if(terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}
			int maxsize_tmp_val = destBuf.getUsedSize() - maxsize_offset2;
			terr = destBuf.writeUInt32((uint)maxsize_tmp_val,maxsize_offset);
			if(terr != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return terr;
			}

		}

		return terr;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{

		if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType terr= unpack(ref srcBuf, cutVer);
		usedSize = srcBuf.getUsedSize();
		return terr;
	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if(BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		uint szNewRoleName_maxlen_rsv_value = 0;
		terr = srcBuf.readUInt32(ref szNewRoleName_maxlen_rsv_value);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}
		
		// The prefix is checked against the remaining input, then against the 32-byte cap, then
		// for being nonzero, so a prefix of 0 passes the first two checks and fails as
		// TDR_ERR_STR_LEN_TOO_SMALL.
		if ((int)szNewRoleName_maxlen_rsv_value > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if ((int)szNewRoleName_maxlen_rsv_value > szNewRoleName.GetLength(0))
		{
			if((int)szNewRoleName_maxlen_rsv_value <= LENGTH_szNewRoleName)
			{
				szNewRoleName = new byte[szNewRoleName_maxlen_rsv_value];
			}else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}

		if (1 > szNewRoleName_maxlen_rsv_value)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}
		terr = srcBuf.readCString(ref this.szNewRoleName, (int)szNewRoleName_maxlen_rsv_value);
		if(terr != TdrError.ErrorType.TDR_NO_ERROR)
		{
			return terr;
		}

		if(this.szNewRoleName[(int)szNewRoleName_maxlen_rsv_value-1]!=0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		// Succeeds only when the first zero in the received bytes is the last byte counted by the
		// prefix.
		int __rsvlen11 = TdrTypeUtil.cstrlen(this.szNewRoleName) + 1;

		if(szNewRoleName_maxlen_rsv_value != __rsvlen11)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		return terr;
	}
}
 //end of class CSRenameGuestRoleNameReq

};
