/*
 * Defines binary messages for listing rounds and for signing up to or out of a round. Each one is
 * packed to a TDR write buffer, or unpacked from a read buffer, field by field in a fixed order.
 * Every pack and unpack first normalises the requested cut version, then stops at the first
 * non-success error code and returns it. CSMttRoundInfo carries version-gated fields, a
 * length-prefixed name string and a bounded award list. CSMttGetListRsp nests up to 50 of those
 * records and hands its cut version down to each, while the four sign-up and sign-out request and
 * response types each carry only a round ID at version 1.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol
{
	/// <summary>
	/// Record for one round: fixed scalar fields, a zero-terminated name of at most 31 bytes plus
	/// the terminator, and up to 12 award entries counted by iAwardNum. Fields added after
	/// BASEVERSION are written and read only when the cut version reaches their VERSION_ constant.
	/// </summary>
	public class CSMttRoundInfo : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Pre-allocates the name buffer at its 32-byte maximum and all 12 award slots, so pack can
		/// run on a new instance without meeting null entries; unpack later replaces the award
		/// array with one sized to the received count.
		/// </summary>
		public CSMttRoundInfo()
		{
			szRoundName = new byte[32];
			astMttAwardList = new MttAwardInfo[12];
			for (int i = 0; i < 12; ++i)
			{
				astMttAwardList[i] = new MttAwardInfo();
			}
		}
		/// <summary>
		/// BASEVERSION is the lowest cut version this type accepts and CURRVERSION the highest;
		/// pack and unpack clamp a cut version of 0, or one above CURRVERSION, to CURRVERSION.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 385;
		/// <summary>
		/// Each VERSION_ constant is the first cut version in which that field appears on the wire.
		/// For example, cutVer 280 includes iRoundSettleTime (274) but omits iDivideNum and
		/// iMinSignupNum (284) and chHasStarted (385).
		/// </summary>
		public static readonly uint VERSION_iRoundSettleTime = 274;
		public static readonly uint VERSION_iDivideNum = 284;
		public static readonly uint VERSION_iMinSignupNum = 284;
		public static readonly uint VERSION_chHasStarted = 385;
		/// <summary>
		/// Capacity of szRoundName including the terminating zero byte; unpack rejects a received
		/// name length above it.
		/// </summary>
		public static readonly uint LENGTH_szRoundName = 32;
		public ulong ullRoundID;
		public int iRoundType;
		public sbyte chRoundState;
		/// <summary>
		/// Holds a C-style string: the bytes before the first zero are the name, as measured by
		/// TdrTypeUtil.cstrlen.
		/// </summary>
		public byte[] szRoundName;
		public int iSignupStartTime;
		public int iSignupEndTime;
		public int iRoundStartTime;
		public int iRoundEndTime;
		public int iRoundSettleTime;
		public int iSignupCostType;
		public int iSignupCostValue;
		public int iSignoutRetValue;
		public int iSignupNum;
		public int iDivideNum;
		public int iMinSignupNum;
		public int iMaxSignupNum;
		/// <summary>
		/// Number of leading entries of astMttAwardList that are packed; it must lie in 0..12 and
		/// must not exceed the array's length.
		/// </summary>
		public int iAwardNum;
		public MttAwardInfo[] astMttAwardList;
		public sbyte chHasStarted;
		/// <summary>
		/// Does no initialisation and always reports success; allocation happens in the constructor
		/// instead.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		/// <summary>
		/// Rejects a null or empty buffer, or a size larger than the buffer, then wraps the first
		/// size bytes in a TdrWriteBuf and delegates to the buffer overload. Only on success are
		/// buffer and usedSize updated, so after a failure usedSize keeps the caller's value.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType iRet =  pack(ref destBuf,cutVer); 
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// The caller's reference is replaced with the write buffer's begin pointer, and
				// usedSize reports the number of bytes written.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		/// <summary>
		/// Writes the fields in declaration order, skipping version-gated ones the cut version
		/// predates. The sequence must match unpack exactly, since nothing on the wire marks which
		/// optional fields are present.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

		// A cut version of 0 means current, and a value newer than this type knows is lowered to
		// CURRVERSION.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}

		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}


		iRet = destBuf.writeUInt64(
			ullRoundID);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = destBuf.writeInt32(
			iRoundType);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = destBuf.writeInt8(
			chRoundState);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

        // The name is length-prefixed. Four bytes are reserved here and filled in after the string
        // is written, because the length is only known afterwards; sizeInfo1 remembers where the
        // prefix goes.
        int sizeInfo1 = destBuf.getUsedSize();
        iRet = destBuf.reserve((int)4);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
        
        int iCurUsedSize1 = destBuf.getUsedSize();
	
		// A name of 32 or more non-zero bytes leaves no room for the terminator within the 32-byte
		// limit, so it is rejected.
		int iNumberInfo1 = TdrTypeUtil.cstrlen(szRoundName);
		if (iNumberInfo1 >= 32) // Array Length
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString(szRoundName,(int)iNumberInfo1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The terminator is written explicitly, so the stored length counts it.
		iRet = destBuf.writeUInt8((byte)TdrTypeUtil.charToByte('\0'));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

        // Counts the bytes written since the reservation. For the name abc that is 3 characters
        // plus the zero byte, so 4 is stored at the reserved offset.
        int sizeInfo111 = destBuf.getUsedSize() - iCurUsedSize1;       
        iRet = destBuf.writeUInt32((uint)sizeInfo111,sizeInfo1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeInt32(
			iSignupStartTime);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = destBuf.writeInt32(
			iSignupEndTime);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = destBuf.writeInt32(
			iRoundStartTime);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = destBuf.writeInt32(
			iRoundEndTime);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Omitted for cut versions below 274; in that case unpack sets the field to 0 instead of
		// reading it.
		if (VERSION_iRoundSettleTime <= cutVer)
		{
			
		iRet = destBuf.writeInt32(
			iRoundSettleTime);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		}

		
		iRet = destBuf.writeInt32(
			iSignupCostType);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = destBuf.writeInt32(
			iSignupCostValue);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = destBuf.writeInt32(
			iSignoutRetValue);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = destBuf.writeInt32(
			iSignupNum);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// iDivideNum and the following iMinSignupNum both start at version 284, so they always
		// appear or vanish together.
		if (VERSION_iDivideNum <= cutVer)
		{
			
		iRet = destBuf.writeInt32(
			iDivideNum);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		}

		if (VERSION_iMinSignupNum <= cutVer)
		{
			
		iRet = destBuf.writeInt32(
			iMinSignupNum);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		}

		
		iRet = destBuf.writeInt32(
			iMaxSignupNum);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = destBuf.writeInt32(
			iAwardNum);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		// Array Length is signed
		if (0 > iAwardNum)
		{
			// A negative count is refused before it can drive the loop below.
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		// 12 is the fixed capacity of the award list.
		if (12 < iAwardNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

	
		// The array may have been replaced, by unpack or by a caller, with fewer entries than
		// iAwardNum; packing would then index past its end, so that case returns an error.
		if (astMttAwardList.Length < iAwardNum)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		// Only the first iAwardNum entries are written, each by its own pack with the same cut
		// version; entries beyond the count are ignored.
		for (int i = 0; i < (int)iAwardNum; ++i)
		{
			iRet = astMttAwardList[i].pack(ref destBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// chHasStarted is the last field and exists only from version 385.
		if (VERSION_chHasStarted <= cutVer)
		{
			
		iRet = destBuf.writeInt8(
			chHasStarted);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		}


		return iRet;
		}


		/// <summary>
		/// Validates the buffer as the pack wrapper does and reads from the first size bytes. It
		/// sets usedSize to the bytes consumed even when unpacking fails part way through.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			TdrError.ErrorType iRet =  unpack(ref srcBuf,cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		/// <summary>
		/// Reads the fields in the same order pack writes them. Any field the cut version predates
		/// is reset to 0 rather than left holding its previous value.
		/// </summary>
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


		iRet = srcBuf.readUInt64(
			ref ullRoundID);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = srcBuf.readInt32(
			ref iRoundType);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = srcBuf.readInt8(
			ref chRoundState);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

        // Reads the name's length prefix, which includes the terminator.
        uint size_Info1 = 0;
        iRet = srcBuf.readUInt32(ref size_Info1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		

		// The declared length must fit in the unread part of the buffer before any name bytes are
		// copied.
		if(size_Info1 > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}

		// The array only grows, and only up to LENGTH_szRoundName. A 32-byte array from the
		// constructor is never replaced, and a prefix above 32 is rejected.
		if(size_Info1 > szRoundName.GetLength(0))
		{
			if(size_Info1 <= LENGTH_szRoundName)
			{
				szRoundName = new byte[size_Info1];
			}
			else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}

		// A length of 0 cannot hold even the terminator.
		if (1 > size_Info1)
		{
		return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}

		iRet = srcBuf.readCString(ref szRoundName, (int)size_Info1);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The last declared byte must be the terminator.
		if ('\0' != szRoundName[size_Info1-1])
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		// cstrlen plus one must equal the declared length, so no zero byte may appear earlier.
		// With a length of 4, abc followed by a zero passes; a, zero, c, zero gives cstrlen 1,
		// hence 2, and is rejected.
		int actualSize_Info1 = TdrTypeUtil.cstrlen(szRoundName) + 1;
		if (size_Info1 != actualSize_Info1)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}

		iRet = srcBuf.readInt32(
			ref iSignupStartTime);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = srcBuf.readInt32(
			ref iSignupEndTime);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = srcBuf.readInt32(
			ref iRoundStartTime);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = srcBuf.readInt32(
			ref iRoundEndTime);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Absent below version 274, in which case the field is zeroed so that a value from an
		// earlier unpack does not survive.
		if (VERSION_iRoundSettleTime <= cutVer)
		{
			
		iRet = srcBuf.readInt32(
			ref iRoundSettleTime);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		}
		else
		{
			iRoundSettleTime = 0;
		}

		
		iRet = srcBuf.readInt32(
			ref iSignupCostType);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = srcBuf.readInt32(
			ref iSignupCostValue);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = srcBuf.readInt32(
			ref iSignoutRetValue);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = srcBuf.readInt32(
			ref iSignupNum);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (VERSION_iDivideNum <= cutVer)
		{
			
		iRet = srcBuf.readInt32(
			ref iDivideNum);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		}
		else
		{
			iDivideNum = 0;
		}

		if (VERSION_iMinSignupNum <= cutVer)
		{
			
		iRet = srcBuf.readInt32(
			ref iMinSignupNum);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		}
		else
		{
			iMinSignupNum = 0;
		}

		
		iRet = srcBuf.readInt32(
			ref iMaxSignupNum);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = srcBuf.readInt32(
			ref iAwardNum);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		// Array Length is signed
		if (0 > iAwardNum)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (12 < iAwardNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// The award array is rebuilt with exactly iAwardNum fresh entries, discarding the old
		// ones. After unpack the array length equals the count, which satisfies pack's length
		// check.
		astMttAwardList = new MttAwardInfo[iAwardNum];
		for (int i = 0; i < iAwardNum; ++i)
		{
			astMttAwardList[i] = new MttAwardInfo();
		}


		// Each entry reads itself with the same cut version; if one fails, the entries after it
		// stay default-constructed.
		for (int i = 0; i < (int)iAwardNum; ++i)
		{
			iRet = astMttAwardList[i].unpack(ref srcBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		if (VERSION_chHasStarted <= cutVer)
		{
			
		iRet = srcBuf.readInt8(
			ref chHasStarted);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		}
		else
		{
			chHasStarted = 0;
		}


		return iRet;
		}
	}


	/// <summary>
	/// Response carrying a server time and up to 50 CSMttRoundInfo records, counted by iRoundCnt.
	/// It has no version-gated fields of its own but shares CURRVERSION 385 with the round records.
	/// </summary>
	public class CSMttGetListRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Pre-creates all 50 round records so that packing a fresh instance never meets a null
		/// slot.
		/// </summary>
		public CSMttGetListRsp()
		{
			astMttRoundList = new CSMttRoundInfo[50];
			for (int i = 0; i < 50; ++i)
			{
				astMttRoundList[i] = new CSMttRoundInfo();
			}
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 385;
		public int iServerTime;
		public int iRoundCnt;
		public CSMttRoundInfo[] astMttRoundList;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		/// <summary>
		/// Same validation as the round record's byte-array pack, and buffer and usedSize are
		/// updated only on success.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType iRet =  pack(ref destBuf,cutVer); 
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		/// <summary>
		/// Writes the server time, then the count, then that many round records. The normalised cut
		/// version is handed to each record, which applies its own version gates, so cutVer 280
		/// omits the newer fields from every record.
		/// </summary>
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


		iRet = destBuf.writeInt32(
			iServerTime);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = destBuf.writeInt32(
			iRoundCnt);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		// Array Length is signed
		if (0 > iRoundCnt)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		// 50 is the fixed capacity of the round list.
		if (50 < iRoundCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

	
		// Guards against an array shorter than the count, such as one left by an unpack of fewer
		// records.
		if (astMttRoundList.Length < iRoundCnt)
		{
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}

		for (int i = 0; i < (int)iRoundCnt; ++i)
		{
			iRet = astMttRoundList[i].pack(ref destBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}


		return iRet;
		}


		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			TdrError.ErrorType iRet =  unpack(ref srcBuf,cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		/// <summary>
		/// Reads the same sequence. The count is range-checked before the list is reallocated, so a
		/// bad count leaves the existing list untouched.
		/// </summary>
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


		iRet = srcBuf.readInt32(
			ref iServerTime);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		
		iRet = srcBuf.readInt32(
			ref iRoundCnt);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}



		// Array Length is signed
		if (0 > iRoundCnt)
		{
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}

		if (50 < iRoundCnt)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}

		// The list is rebuilt with exactly iRoundCnt records, replacing any earlier list.
		astMttRoundList = new CSMttRoundInfo[iRoundCnt];
		for (int i = 0; i < iRoundCnt; ++i)
		{
			astMttRoundList[i] = new CSMttRoundInfo();
		}


		for (int i = 0; i < (int)iRoundCnt; ++i)
		{
			iRet = astMttRoundList[i].unpack(ref srcBuf,cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}


		return iRet;
		}
	}


	/// <summary>
	/// Request message holding only a round ID, packed as one unsigned 64-bit value. Both version
	/// constants are 1, so every cut version normalises to 1 and nothing is version-gated.
	/// </summary>
	public class CSMttSignupReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public CSMttSignupReq()
		{
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public ulong ullRoundID;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		/// <summary>
		/// Returns TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array or a size past its
		/// end. Otherwise it writes the eight-byte ID and reports usedSize only on success.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType iRet =  pack(ref destBuf,cutVer); 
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


		iRet = destBuf.writeUInt64(
			ullRoundID);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		return iRet;
		}


		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			TdrError.ErrorType iRet =  unpack(ref srcBuf,cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		/// <summary>
		/// Reads the ID back; since the cut version always normalises to 1, the BASEVERSION check
		/// here cannot fail.
		/// </summary>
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


		iRet = srcBuf.readUInt64(
			ref ullRoundID);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		return iRet;
		}
	}


	/// <summary>
	/// Response with the same single-field layout as CSMttSignupReq, so the two encode identically.
	/// </summary>
	public class CSMttSignupRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public CSMttSignupRsp()
		{
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public ulong ullRoundID;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType iRet =  pack(ref destBuf,cutVer); 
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


		iRet = destBuf.writeUInt64(
			ullRoundID);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		return iRet;
		}


		/// <summary>
		/// usedSize is set from the read buffer whether or not the read succeeded.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			TdrError.ErrorType iRet =  unpack(ref srcBuf,cutVer);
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


		iRet = srcBuf.readUInt64(
			ref ullRoundID);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		return iRet;
		}
	}


	/// <summary>
	/// Sign-out request, again just the round ID at version 1; nothing in its bytes distinguishes
	/// it from the sign-up messages.
	/// </summary>
	public class CSMttSignoutReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public CSMttSignoutReq()
		{
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public ulong ullRoundID;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType iRet =  pack(ref destBuf,cutVer); 
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}
		
		/// <summary>
		/// Writes only ullRoundID and returns the write buffer's result unchanged.
		/// </summary>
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


		iRet = destBuf.writeUInt64(
			ullRoundID);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		return iRet;
		}


		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			TdrError.ErrorType iRet =  unpack(ref srcBuf,cutVer);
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


		iRet = srcBuf.readUInt64(
			ref ullRoundID);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		return iRet;
		}
	}


	/// <summary>
	/// Sign-out response with the same single round-ID layout and version 1 as the other three
	/// messages.
	/// </summary>
	public class CSMttSignoutRsp : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public CSMttSignoutRsp()
		{
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public ulong ullRoundID;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
			TdrError.ErrorType iRet =  pack(ref destBuf,cutVer); 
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


		iRet = destBuf.writeUInt64(
			ullRoundID);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		return iRet;
		}


		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
			TdrError.ErrorType iRet =  unpack(ref srcBuf,cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}

		/// <summary>
		/// Any cut version becomes 1 here, then eight bytes are read into ullRoundID.
		/// </summary>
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


		iRet = srcBuf.readUInt64(
			ref ullRoundID);

		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}


		return iRet;
		}
	}


}
