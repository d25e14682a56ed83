/*
 * Packs and unpacks one festival activity index entry. It holds integer and byte fields plus two
 * zero-terminated byte strings, limited to 64 and 256 bytes including the terminator. Each string
 * goes out as a 4-byte length, then the string bytes, then one zero byte. Pack reserves the length
 * slot first and fills it in once the bytes are written. Unpack reads the length, checks it
 * against the remaining buffer and the field limit, reads the bytes, and verifies that the
 * terminator sits exactly at the last position.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class FestivalIndexCfg: tsf4g_csharp_interface, IPackable, IUnpackable 
{
	public int iFActivityId; 
	/// <summary>
	/// Unpack replaces this array only when an incoming length exceeds the current array, and never
	/// beyond LENGTH_szFActivityName.
	/// </summary>
	public byte[] szFActivityName = new byte[LENGTH_szFActivityName];
	public sbyte chFActivityType; 
	public sbyte chIdOfFestival; 
	public int iSectionId; 
	public int iRoleLevel; 
	public byte[] szBackgroundMapId = new byte[LENGTH_szBackgroundMapId];
	public int iCurrChlgTimes; 
	public int iChlgMaxTimes; 

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;

	public static readonly uint LENGTH_szFActivityName = 64;

	public static readonly uint LENGTH_szBackgroundMapId = 256;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// 公有函数
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = this.pack(ref destBuf, cutVer);

		if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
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

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeInt32((int)this.iFActivityId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		// Remembers where the 4-byte length belongs, then reserves it, so the length can be filled
		// in after the string once its size is known.
		int pos__szFActivityName = destBuf.getUsedSize();

		iRet = destBuf.reserve(sizeof(UInt32));
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		int         cpsize__szFActivityName = destBuf.getUsedSize();
	
		int iLen = 0;
		iLen = TdrTypeUtil.cstrlen(this.szFActivityName);
		// The limit leaves room for the terminator: up to 63 bytes before the zero are accepted
		// for the 64-byte field, and 64 fails.
		if ((uint)iLen >= LENGTH_szFActivityName)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}

		iRet = destBuf.writeCString(this.szFActivityName, iLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8((byte)('\0'));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		// Counts the string bytes plus the terminator. For the name abc this is 3 + 1 = 4, and 4
		// is then written into the slot saved at pos__szFActivityName.
		int iUsedSize__szFActivityName = destBuf.getUsedSize() - cpsize__szFActivityName;		

		iRet = destBuf.writeUInt32((UInt32)iUsedSize__szFActivityName, pos__szFActivityName);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}




		iRet = destBuf.writeInt8((sbyte)this.chFActivityType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		iRet = destBuf.writeInt8((sbyte)this.chIdOfFestival);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		iRet = destBuf.writeInt32((int)this.iSectionId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		iRet = destBuf.writeInt32((int)this.iRoleLevel);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		// The background map id follows the same reserve, write and fill-in pattern with a
		// 256-byte limit, so at most 255 bytes come before its terminator.
		int pos__szBackgroundMapId = destBuf.getUsedSize();

		iRet = destBuf.reserve(sizeof(UInt32));
		if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		int         cpsize__szBackgroundMapId = destBuf.getUsedSize();
	
		int iLen2 = 0;
		iLen2 = TdrTypeUtil.cstrlen(this.szBackgroundMapId);
		if ((uint)iLen2 >= LENGTH_szBackgroundMapId)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}

		iRet = destBuf.writeCString(this.szBackgroundMapId, iLen2);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8((byte)('\0'));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		int iUsedSize__szBackgroundMapId = destBuf.getUsedSize() - cpsize__szBackgroundMapId;		

		iRet = destBuf.writeUInt32((UInt32)iUsedSize__szBackgroundMapId, pos__szBackgroundMapId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}




		iRet = destBuf.writeInt32((int)this.iCurrChlgTimes);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		iRet = destBuf.writeInt32((int)this.iChlgMaxTimes);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}

	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
	{
		if (null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}

		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);

		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		iRet = this.unpack(ref srcBuf,cutVer);

		usedSize = srcBuf.getUsedSize();

		return iRet;

	}

	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = srcBuf.readInt32(ref this.iFActivityId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

	
		UInt32 szSize__szFActivityName = 0;
		
		iRet = srcBuf.readUInt32(ref szSize__szFActivityName);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The declared length must fit in what is left of the buffer before any string byte is
		// read.
		if (szSize__szFActivityName > srcBuf.getLeftSize())
		{    
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}

		// The array only grows. A length larger than the current array but within
		// LENGTH_szFActivityName gets a new array of exactly that size, and anything larger fails.
		// A smaller length reuses the existing array.
		if (szSize__szFActivityName > this.szFActivityName.GetLength(0))
		{
			if (szSize__szFActivityName <= LENGTH_szFActivityName)
			{
				this.szFActivityName = new byte[szSize__szFActivityName];
			}
			else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
     	}		

		// A zero length is rejected because even an empty string carries its terminator, and the
		// index szSize__szFActivityName - 1 below needs at least one byte.
		if(1 > szSize__szFActivityName)
		{
			 return  TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}

		iRet = srcBuf.readCString(ref this.szFActivityName, (int)szSize__szFActivityName);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The byte at the last read position must be zero. The growth step above makes the array
		// long enough for this index.
		if(this.szFActivityName[szSize__szFActivityName-1] != '\0')
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		
		// cstrlen + 1 must equal the sent length, so an earlier zero byte is refused. For length 4
		// with bytes a, b, 0, 0 the result is 3, and unpack fails.
		Int32 iUsedSize__szFActivityName = TdrTypeUtil.cstrlen(this.szFActivityName) + 1;
		
		if (szSize__szFActivityName != iUsedSize__szFActivityName)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}



		iRet = srcBuf.readInt8(ref this.chFActivityType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		
		iRet = srcBuf.readInt8(ref this.chIdOfFestival);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iSectionId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iRoleLevel);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

	
		// The same checks as for the name apply, with the 256-byte limit of
		// LENGTH_szBackgroundMapId.
		UInt32 szSize__szBackgroundMapId = 0;
		
		iRet = srcBuf.readUInt32(ref szSize__szBackgroundMapId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (szSize__szBackgroundMapId > srcBuf.getLeftSize())
		{    
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}

		if (szSize__szBackgroundMapId > this.szBackgroundMapId.GetLength(0))
		{
			if (szSize__szBackgroundMapId <= LENGTH_szBackgroundMapId)
			{
				this.szBackgroundMapId = new byte[szSize__szBackgroundMapId];
			}
			else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
     	}		

		if(1 > szSize__szBackgroundMapId)
		{
			 return  TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}

		iRet = srcBuf.readCString(ref this.szBackgroundMapId, (int)szSize__szBackgroundMapId);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if(this.szBackgroundMapId[szSize__szBackgroundMapId-1] != '\0')
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		
		Int32 iUsedSize__szBackgroundMapId = TdrTypeUtil.cstrlen(this.szBackgroundMapId) + 1;
		
		if (szSize__szBackgroundMapId != iUsedSize__szBackgroundMapId)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}



		// The two trailing int32 fields follow the second string directly, so their offset in the
		// buffer depends on both string lengths.
		iRet = srcBuf.readInt32(ref this.iCurrChlgTimes);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readInt32(ref this.iChlgMaxTimes);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}
};

}
