/*
 * Serializes four record types to and from a binary buffer: a record with one id and one string, a
 * record with an id, two strings and several numbers, a record that holds two bounded lists of the
 * second kind, and a flat numeric record. In each type, the byte-array overloads check the
 * caller's buffer, wrap it in a TdrWriteBuf or TdrReadBuf, and hand off to the stream overloads.
 * The stream overloads write or read fields in a fixed order and stop at the first error code.
 * Strings travel as a 4-byte length, then the bytes, then a terminating zero, and the length
 * counts that zero. A cut version chooses which fields are present, and PvpSingleBattleInfo passes
 * its cut version down to every nested item.
 */
namespace protocol
{
	using System.Runtime.CompilerServices;
	using tsf4g_tdr_csharp;
	
	/// <summary>
	/// The wire layout is an 8-byte signed llFriendID followed by szFreindName as a
	/// length-prefixed, zero-terminated string. The string holds at most 31 bytes before its
	/// terminator.
	/// </summary>
	public class FriendBaseInfo : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// The name array starts at its full 32-byte capacity, so unpack can read any name up to
		/// that size into it without reallocating.
		/// </summary>
		public FriendBaseInfo(){
			szFreindName = new byte[LENGTH_szFreindName];
		}

	    /// <summary>
	    /// pack and unpack clamp the requested cut version into the range BASEVERSION to
	    /// CURRVERSION. With both set to 1, every cut version produces the same layout.
	    /// </summary>
	    public static readonly uint BASEVERSION = 1;
	    public static readonly uint CURRVERSION = 1;

		public long llFriendID;
		public byte[] szFreindName;
	    /// <summary>
	    /// This is the capacity of szFreindName in bytes, including the terminating zero. pack
	    /// refuses names of 32 or more bytes, and unpack grows the array only up to this size.
	    /// </summary>
	    public static readonly uint LENGTH_szFreindName = 32;
	
	    /// <summary>
	    /// Returns success without touching any field; the starting values come from the
	    /// constructor.
	    /// </summary>
	    public TdrError.ErrorType construct()
	    {
	        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
	        return ret;
	    }
	
		/// <summary>
		/// A null or empty buffer, or a size larger than the array, is refused before anything is
		/// written. usedSize changes only when packing succeeds.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize, uint cutVer) 
		{
	        if (buffer == null || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
	        {
	        	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	        }
	        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
	        TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
	        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
	        {
	            // The writer's start array is handed back through the ref parameter, so the caller
	            // should use it rather than assume its own array still holds the result.
	            buffer = destBuf.getBeginPtr();
	            usedSize = destBuf.getUsedSize();
	        }
	        return iRet;
		}
	
	    /// <summary>
	    /// Writes llFriendID and then the name. The first failing write returns its error at once,
	    /// and nothing after it is written.
	    /// </summary>
	    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	    {
	        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
	
	        // A cut version of 0, or one newer than this type knows, is treated as the current
	        // version.
	        if (cutVer == 0 || cutVer > FriendBaseInfo.CURRVERSION)
	        {
	            cutVer = FriendBaseInfo.CURRVERSION;
	        }
	
	        if (cutVer < FriendBaseInfo.BASEVERSION)
	        {
	            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	        }
 	
	
	        iRet = destBuf.writeInt64(llFriendID);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	        // The name's length is known only after the name is written. So a 4-byte prefix slot
	        // is reserved first, and its offset is kept for the back-patch below.
	        int iBeforeUsedSizeszFreindName = 0;
	        int iAfterUsedSizeszFreindName = 0;
	
	        iBeforeUsedSizeszFreindName = destBuf.getUsedSize();
	
	        iRet = destBuf.reserve(4);
	
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        int iBeginUsedSizeszFreindName = destBuf.getUsedSize();
	        // cstrlen counts bytes up to the first zero. A name of 32 bytes or more would leave no
	        // room for the terminator in the 32-byte field, so it is refused.
	        int strLensz_freind_name = TdrTypeUtil.cstrlen(szFreindName);
	        if (strLensz_freind_name >= 32)
	        {
	            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
	        }
	        iRet  = destBuf.writeCString(szFreindName,strLensz_freind_name);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	        // writeCString is given only the counted length, so the terminating zero is written
	        // separately and is counted in the prefix.
	        iRet = destBuf.writeUInt8(0); 
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        
	        // The length is measured from just after the reserved slot, so it covers the string
	        // bytes plus the terminator. For "Bob" it is 3 + 1 = 4, written into the slot at
	        // iBeforeUsedSizeszFreindName, and the whole field takes 8 bytes.
	        iAfterUsedSizeszFreindName = destBuf.getUsedSize() - iBeginUsedSizeszFreindName;
	        iRet = destBuf.writeUInt32((uint)iAfterUsedSizeszFreindName,iBeforeUsedSizeszFreindName);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	        return iRet;
	    }
	    /// <summary>
	    /// usedSize is set whether or not unpacking succeeds, so after a failure it shows how far
	    /// reading got.
	    /// </summary>
	    public TdrError.ErrorType unpack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
	    {
	        if (buffer == null || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
	        {
	        	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	        }
	        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
	        
	        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
	        usedSize = srcBuf.getUsedSize();	
	        
	        return iRet;
	    }
	
	    /// <summary>
	    /// Reads fields in the order pack writes them. If a read fails, fields already read keep
	    /// their new values and the rest keep their old ones.
	    /// </summary>
	    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	    {
	        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
	
	        if (cutVer == 0 || cutVer > FriendBaseInfo.CURRVERSION)
	        {
	            cutVer = FriendBaseInfo.CURRVERSION;
	        }
	
	        if ( cutVer < FriendBaseInfo.BASEVERSION)
	        {
	            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	        }
	
	        iRet = srcBuf.readInt64(ref llFriendID);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	        uint unSznFreindName=0;
	        iRet = srcBuf.readUInt32(ref unSznFreindName);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	        // The prefix must fit in what remains of the input. When it is larger than the current
	        // array, the array may grow only up to LENGTH_szFreindName; otherwise
	        // TDR_ERR_STR_LEN_TOO_BIG is returned.
	        if ((int)(unSznFreindName) > srcBuf.getLeftSize())
	        {
	            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
	        }
	        // The array is replaced only when it is too small. A shorter name is read into the
	        // front of the existing, larger array.
	        if ((int)(unSznFreindName) > szFreindName.GetLength(0))
	        {
	            if ((int)(unSznFreindName) <= FriendBaseInfo.LENGTH_szFreindName)
	            {
	                szFreindName = new byte[unSznFreindName];
	            }
	            else
	            {
	                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
	            }
	        }
	        // A prefix of 0 cannot hold even the terminator. It is refused here, before
	        // unSznFreindName - 1 is used as an index below.
	        if (unSznFreindName < 1)
	        {
	            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
	        }
	        iRet = srcBuf.readCString(ref szFreindName,(int)unSznFreindName);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        // Two checks tie the prefix to the bytes: the last byte must be zero, and it must be
	        // the first zero. For prefix 4 with bytes B,o,b,0, cstrlen gives 3 and 3 + 1 = 4
	        // passes. Bytes B,0,b,0 give 1 + 1 = 2 and fail with TDR_ERR_STR_LEN_CONFLICT.
	        if (szFreindName[unSznFreindName - 1] != 0)
	        {
	            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
	        }
	        int iStrLenszFreindName = TdrTypeUtil.cstrlen(szFreindName)+1;
	        if ((int)unSznFreindName != iStrLenszFreindName)
	        {
	            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
	        }
	        return iRet;
	    }
	}

	/// <summary>
	/// The wire layout, in order, is: ullRoleId (8 bytes), szPlatName and szHeadImgUrl as
	/// length-prefixed zero-terminated strings, chIsAI (1), iWeaponId (4), bWeaponQuality (1),
	/// iKillCnt (4) and iKilledCnt (4). With both strings empty it takes 8 + 5 + 5 + 1 + 4 + 1 + 4
	/// + 4 = 32 bytes.
	/// </summary>
	public class PvpSingleBattleItem : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Both string arrays start at full capacity, 32 and 256 bytes, so unpack needs no
		/// reallocation for legal lengths.
		/// </summary>
		public PvpSingleBattleItem(){
			szPlatName = new byte[LENGTH_szPlatName];
			szHeadImgUrl = new byte[LENGTH_szHeadImgUrl];
		}

	    /// <summary>
	    /// Only version 1 exists here, so every cut version is clamped to 1. This includes the 505
	    /// that PvpSingleBattleInfo passes down.
	    /// </summary>
	    public static readonly uint BASEVERSION = 1;
	    public static readonly uint CURRVERSION = 1;

		public ulong ullRoleId;
		public byte[] szPlatName;
	    public static readonly uint LENGTH_szPlatName = 32;
		public byte[] szHeadImgUrl;
	    /// <summary>
	    /// This is the capacity of szHeadImgUrl including its terminator; pack allows at most 255
	    /// bytes before the zero.
	    /// </summary>
	    public static readonly uint LENGTH_szHeadImgUrl = 256;
		public sbyte chIsAI;
		public int iWeaponId;
		public byte bWeaponQuality;
		public int iKillCnt;
		public int iKilledCnt;
	
	    public TdrError.ErrorType construct()
	    {
	        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
	        return ret;
	    }
	
		/// <summary>
		/// Uses the same buffer checks and result reporting as the other byte-array pack overloads.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize, uint cutVer) 
		{
	        if (buffer == null || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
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
	
	    /// <summary>
	    /// Fields are written strictly in declaration order, and unpack below must read them in
	    /// that same order.
	    /// </summary>
	    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	    {
	        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
	
	        if (cutVer == 0 || cutVer > PvpSingleBattleItem.CURRVERSION)
	        {
	            cutVer = PvpSingleBattleItem.CURRVERSION;
	        }
	
	        if (cutVer < PvpSingleBattleItem.BASEVERSION)
	        {
	            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	        }
 	
	
	        iRet = destBuf.writeUInt64(ullRoleId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	        // Each string reserves its 4-byte prefix, writes its bytes and a zero, then
	        // back-patches the prefix with the byte count including that zero.
	        int iBeforeUsedSizeszPlatName = 0;
	        int iAfterUsedSizeszPlatName = 0;
	
	        iBeforeUsedSizeszPlatName = destBuf.getUsedSize();
	
	        iRet = destBuf.reserve(4);
	
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        int iBeginUsedSizeszPlatName = destBuf.getUsedSize();
	        int strLensz_plat_name = TdrTypeUtil.cstrlen(szPlatName);
	        if (strLensz_plat_name >= 32)
	        {
	            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
	        }
	        iRet  = destBuf.writeCString(szPlatName,strLensz_plat_name);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	        iRet = destBuf.writeUInt8(0); 
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        
	        iAfterUsedSizeszPlatName = destBuf.getUsedSize() - iBeginUsedSizeszPlatName;
	        iRet = destBuf.writeUInt32((uint)iAfterUsedSizeszPlatName,iBeforeUsedSizeszPlatName);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	        int iBeforeUsedSizeszHeadImgUrl = 0;
	        int iAfterUsedSizeszHeadImgUrl = 0;
	
	        iBeforeUsedSizeszHeadImgUrl = destBuf.getUsedSize();
	
	        iRet = destBuf.reserve(4);
	
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        int iBeginUsedSizeszHeadImgUrl = destBuf.getUsedSize();
	        int strLensz_head_img_url = TdrTypeUtil.cstrlen(szHeadImgUrl);
	        // 255 bytes plus the terminator fill the 256-byte field exactly. Anything longer is
	        // refused before any of its bytes are written.
	        if (strLensz_head_img_url >= 256)
	        {
	            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
	        }
	        iRet  = destBuf.writeCString(szHeadImgUrl,strLensz_head_img_url);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	        iRet = destBuf.writeUInt8(0); 
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        
	        iAfterUsedSizeszHeadImgUrl = destBuf.getUsedSize() - iBeginUsedSizeszHeadImgUrl;
	        iRet = destBuf.writeUInt32((uint)iAfterUsedSizeszHeadImgUrl,iBeforeUsedSizeszHeadImgUrl);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        // After the two strings, every remaining field has a fixed size: one signed byte, a
	        // 32-bit int, one unsigned byte and two 32-bit ints.
	        iRet = destBuf.writeInt8(chIsAI);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeInt32(iWeaponId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeUInt8(bWeaponQuality);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeInt32(iKillCnt);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeInt32(iKilledCnt);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	        return iRet;
	    }
	    /// <summary>
	    /// usedSize is reported even when unpacking fails.
	    /// </summary>
	    public TdrError.ErrorType unpack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
	    {
	        if (buffer == null || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
	        {
	        	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	        }
	        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
	        
	        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
	        usedSize = srcBuf.getUsedSize();	
	        
	        return iRet;
	    }
	
	    /// <summary>
	    /// Mirrors pack field by field. A failure in the first string leaves the second string and
	    /// the numeric fields unchanged.
	    /// </summary>
	    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	    {
	        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
	
	        if (cutVer == 0 || cutVer > PvpSingleBattleItem.CURRVERSION)
	        {
	            cutVer = PvpSingleBattleItem.CURRVERSION;
	        }
	
	        if ( cutVer < PvpSingleBattleItem.BASEVERSION)
	        {
	            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	        }
	
	        iRet = srcBuf.readUInt64(ref ullRoleId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	        uint unSznPlatName=0;
	        iRet = srcBuf.readUInt32(ref unSznPlatName);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	        if ((int)(unSznPlatName) > srcBuf.getLeftSize())
	        {
	            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
	        }
	        // Grows szPlatName only up to 32 bytes. A prefix larger than both the current array
	        // and that limit fails with TDR_ERR_STR_LEN_TOO_BIG.
	        if ((int)(unSznPlatName) > szPlatName.GetLength(0))
	        {
	            if ((int)(unSznPlatName) <= PvpSingleBattleItem.LENGTH_szPlatName)
	            {
	                szPlatName = new byte[unSznPlatName];
	            }
	            else
	            {
	                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
	            }
	        }
	        if (unSznPlatName < 1)
	        {
	            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
	        }
	        iRet = srcBuf.readCString(ref szPlatName,(int)unSznPlatName);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        // Applies the same two checks as for a single string: a zero at position prefix - 1
	        // and no earlier zero.
	        if (szPlatName[unSznPlatName - 1] != 0)
	        {
	            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
	        }
	        int iStrLenszPlatName = TdrTypeUtil.cstrlen(szPlatName)+1;
	        if ((int)unSznPlatName != iStrLenszPlatName)
	        {
	            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
	        }
	        uint unSznHeadImgUrl=0;
	        iRet = srcBuf.readUInt32(ref unSznHeadImgUrl);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	        if ((int)(unSznHeadImgUrl) > srcBuf.getLeftSize())
	        {
	            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
	        }
	        // Same rule for the 256-byte field. For example, a 10-byte prefix is read into the
	        // front of the existing 256-byte array without reallocating.
	        if ((int)(unSznHeadImgUrl) > szHeadImgUrl.GetLength(0))
	        {
	            if ((int)(unSznHeadImgUrl) <= PvpSingleBattleItem.LENGTH_szHeadImgUrl)
	            {
	                szHeadImgUrl = new byte[unSznHeadImgUrl];
	            }
	            else
	            {
	                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
	            }
	        }
	        if (unSznHeadImgUrl < 1)
	        {
	            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
	        }
	        iRet = srcBuf.readCString(ref szHeadImgUrl,(int)unSznHeadImgUrl);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        if (szHeadImgUrl[unSznHeadImgUrl - 1] != 0)
	        {
	            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
	        }
	        int iStrLenszHeadImgUrl = TdrTypeUtil.cstrlen(szHeadImgUrl)+1;
	        if ((int)unSznHeadImgUrl != iStrLenszHeadImgUrl)
	        {
	            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
	        }
	        // The numeric fields are read without any range checks.
	        iRet = srcBuf.readInt8(ref chIsAI);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readInt32(ref iWeaponId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readUInt8(ref bWeaponQuality);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readInt32(ref iKillCnt);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readInt32(ref iKilledCnt);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	        return iRet;
	    }
	}

	/// <summary>
	/// Holds summary numbers plus two variable-length lists of PvpSingleBattleItem. Each list is
	/// sent as a 32-bit count followed by that many items, and the counts, not the array lengths,
	/// decide how many items go on the wire. The header before the first count is 1 + 4 + 1 + 4 + 4
	/// + 1 + 4 + 4 = 23 bytes, so with both teams empty, version 505 takes 23 + 4 + 4 + 4 = 35
	/// bytes.
	/// </summary>
	public class PvpSingleBattleInfo : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Fills both arrays with five fresh items, so pack can walk up to the largest allowed
		/// count without meeting a null entry.
		/// </summary>
		public PvpSingleBattleInfo(){
			astTeamA = new PvpSingleBattleItem[5];
			for(int i = 0; i < 5; ++ i)
			{
				astTeamA[i] = new PvpSingleBattleItem();
			}
			astTeamB = new PvpSingleBattleItem[5];
			for(int i = 0; i < 5; ++ i)
			{
				astTeamB[i] = new PvpSingleBattleItem();
			}
		}

	    public static readonly uint BASEVERSION = 1;
	    /// <summary>
	    /// Version 505 adds iWeaponSkinAvatarId at the end of the layout; cut versions 1 to 504
	    /// leave it off.
	    /// </summary>
	    public static readonly uint CURRVERSION = 505;
	    public static readonly uint VERSION_iWeaponSkinAvatarId = 505;

		public sbyte chRoomType;
		public int iBattleTime;
		public sbyte chReason;
		public int iAvatarResId;
		public int iWeaponId;
		public byte bWeaponQuality;
		public int iKillCnt;
		public int iKilledCnt;

		/// <summary>
		/// iCountA is the number of astTeamA entries that are packed, from 0 to 5. pack requires it
		/// not to exceed the array length, and unpack resizes the array to exactly this count.
		/// </summary>
		public int iCountA;
		public PvpSingleBattleItem[] astTeamA;

		/// <summary>
		/// Follows the same rules as iCountA, applied to astTeamB.
		/// </summary>
		public int iCountB;
		public PvpSingleBattleItem[] astTeamB;
		/// <summary>
		/// This field is on the wire only at cut version 505; unpacking at a lower cut version sets
		/// it to 0.
		/// </summary>
		public int iWeaponSkinAvatarId;
	
	    public TdrError.ErrorType construct()
	    {
	        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
	        return ret;
	    }
	
		/// <summary>
		/// Uses the same buffer checks and result reporting as the other byte-array pack overloads.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize, uint cutVer) 
		{
	        if (buffer == null || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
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
	
	    /// <summary>
	    /// Writes the header fields, then team A, then team B, then the versioned tail, returning
	    /// at the first error.
	    /// </summary>
	    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	    {
	        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
	
	        if (cutVer == 0 || cutVer > PvpSingleBattleInfo.CURRVERSION)
	        {
	            cutVer = PvpSingleBattleInfo.CURRVERSION;
	        }
	
	        if (cutVer < PvpSingleBattleInfo.BASEVERSION)
	        {
	            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	        }
 	
	
	        iRet = destBuf.writeInt8(chRoomType);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeInt32(iBattleTime);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeInt8(chReason);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeInt32(iAvatarResId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeInt32(iWeaponId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeUInt8(bWeaponQuality);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeInt32(iKillCnt);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeInt32(iKilledCnt);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        // The count is written before it is checked. A count below 0, above 5, or above the
	        // array length then returns an error.
	        iRet = destBuf.writeInt32(iCountA);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        if (iCountA < 0)
	        {
	            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
	        }
	
	        if (iCountA > 5)
	        {
	            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	        }
	
	        if (astTeamA.Length < iCountA)
	        {
	            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
	         }
	
	        // Each item receives this type's cut version, and the item clamps it to its own
	        // version 1. So 505 and 1 produce the same item bytes.
	        for(int i = 0;i<iCountA;i++)
	        {
	            iRet = astTeamA[i].pack(ref destBuf,cutVer);
	            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	            {
	                return iRet;
	            }
	        }
	
	
	
	        iRet = destBuf.writeInt32(iCountB);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        if (iCountB < 0)
	        {
	            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
	        }
	
	        if (iCountB > 5)
	        {
	            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	        }
	
	        if (astTeamB.Length < iCountB)
	        {
	            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
	         }
	
	        for(int i = 0;i<iCountB;i++)
	        {
	            iRet = astTeamB[i].pack(ref destBuf,cutVer);
	            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	            {
	                return iRet;
	            }
	        }
	
	
	        // For example, cut version 0 becomes 505 and adds 4 bytes here. Cut version 300 stays
	        // 300 and omits the field, so the reader must use the same cut version to stay
	        // aligned.
	        if(cutVer >= PvpSingleBattleInfo.VERSION_iWeaponSkinAvatarId){
		        iRet = destBuf.writeInt32(iWeaponSkinAvatarId);
		        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		        {
		            return iRet;
		        }
	
	        }
	        return iRet;
	    }
	    /// <summary>
	    /// usedSize is reported even when unpacking fails.
	    /// </summary>
	    public TdrError.ErrorType unpack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
	    {
	        if (buffer == null || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
	        {
	        	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	        }
	        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
	        
	        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
	        usedSize = srcBuf.getUsedSize();	
	        
	        return iRet;
	    }
	
	    /// <summary>
	    /// Reads in pack's order. Both arrays are rebuilt from the counts on the wire, so after a
	    /// successful unpack their lengths equal iCountA and iCountB, and the constructor's
	    /// five-slot arrays are gone.
	    /// </summary>
	    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	    {
	        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
	
	        if (cutVer == 0 || cutVer > PvpSingleBattleInfo.CURRVERSION)
	        {
	            cutVer = PvpSingleBattleInfo.CURRVERSION;
	        }
	
	        if ( cutVer < PvpSingleBattleInfo.BASEVERSION)
	        {
	            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	        }
	
	        iRet = srcBuf.readInt8(ref chRoomType);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readInt32(ref iBattleTime);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readInt8(ref chReason);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readInt32(ref iAvatarResId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readInt32(ref iWeaponId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readUInt8(ref bWeaponQuality);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readInt32(ref iKillCnt);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readInt32(ref iKilledCnt);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	        iRet = srcBuf.readInt32(ref iCountA);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        // Negative counts and counts above 5 are refused before allocation, which keeps the
	        // array to at most five items.
	        if ( iCountA< 0)
	        {
	            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
	        }
	
	        if (iCountA > 5)
	        {
	            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	        }
	
	        // The array is replaced before its items are read. So a failure partway leaves a team
	        // whose later entries hold only constructor defaults.
	        astTeamA = new PvpSingleBattleItem[iCountA];
			for(int i = 0; i < iCountA; ++ i)
			{
				astTeamA[i] = new PvpSingleBattleItem();
			}
	        for(int i = 0;i<iCountA;i++)
	        {
	            iRet = astTeamA[i].unpack(ref srcBuf,cutVer);
	            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	            {
	                return iRet;
	            }
	        }
	        iRet = srcBuf.readInt32(ref iCountB);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        if ( iCountB< 0)
	        {
	            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
	        }
	
	        if (iCountB > 5)
	        {
	            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	        }
	
	        astTeamB = new PvpSingleBattleItem[iCountB];
			for(int i = 0; i < iCountB; ++ i)
			{
				astTeamB[i] = new PvpSingleBattleItem();
			}
	        for(int i = 0;i<iCountB;i++)
	        {
	            iRet = astTeamB[i].unpack(ref srcBuf,cutVer);
	            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	            {
	                return iRet;
	            }
	        }
	
	        // At cut versions below 505 the field is absent. It is reset to 0 so no value from an
	        // earlier unpack survives.
	        if(cutVer >= PvpSingleBattleInfo.VERSION_iWeaponSkinAvatarId){
		        iRet = srcBuf.readInt32(ref iWeaponSkinAvatarId);
		        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		        {
		            return iRet;
		        }
	
	        }else{
				iWeaponSkinAvatarId = 0;
	        }
	        return iRet;
	    }
	}

	/// <summary>
	/// A flat record with no strings or lists: iAvatarResId (4), chRoomType (1), iBattleTime (4),
	/// chReason (1), iWeaponId (4), bWeaponQuality (1), and the two kill counts as single signed
	/// bytes, limited to -128 through 127. That is 17 bytes, plus 4 for iWeaponSkinAvatarId at cut
	/// version 505. Its field order differs from PvpSingleBattleInfo, which puts iAvatarResId after
	/// chReason.
	/// </summary>
	public class PvpOneBattleData : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Fields keep their default zero values; there are no arrays to preallocate.
		/// </summary>
		public PvpOneBattleData(){
		}

	    public static readonly uint BASEVERSION = 1;
	    public static readonly uint CURRVERSION = 505;
	    /// <summary>
	    /// Cut versions 1 through 504 give the 17-byte layout. 505, or 0, which maps to 505, gives
	    /// 21 bytes.
	    /// </summary>
	    public static readonly uint VERSION_iWeaponSkinAvatarId = 505;

		public int iAvatarResId;
		public sbyte chRoomType;
		public int iBattleTime;
		public sbyte chReason;
		public int iWeaponId;
		public byte bWeaponQuality;
		public sbyte chKillCnt;
		public sbyte chKilledCnt;
		public int iWeaponSkinAvatarId;
	
	    public TdrError.ErrorType construct()
	    {
	        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
	        return ret;
	    }
	
		/// <summary>
		/// Uses the same buffer checks and result reporting as the other byte-array pack overloads.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize, uint cutVer) 
		{
	        if (buffer == null || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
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
	
	    /// <summary>
	    /// Follows the same write-and-stop pattern as the other types, with no checks on the field
	    /// values.
	    /// </summary>
	    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,uint cutVer)
	    {
	        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
	
	        if (cutVer == 0 || cutVer > PvpOneBattleData.CURRVERSION)
	        {
	            cutVer = PvpOneBattleData.CURRVERSION;
	        }
	
	        if (cutVer < PvpOneBattleData.BASEVERSION)
	        {
	            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	        }
 	
	
	        iRet = destBuf.writeInt32(iAvatarResId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeInt8(chRoomType);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeInt32(iBattleTime);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeInt8(chReason);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeInt32(iWeaponId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeUInt8(bWeaponQuality);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        // The kill counts take one byte each here, unlike the 4-byte counts in
	        // PvpSingleBattleInfo.
	        iRet = destBuf.writeInt8(chKillCnt);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	
	        iRet = destBuf.writeInt8(chKilledCnt);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	
	        // This field is appended only at cut version 505; any lower cut version ends the
	        // record after chKilledCnt.
	        if(cutVer >= PvpOneBattleData.VERSION_iWeaponSkinAvatarId){
		        iRet = destBuf.writeInt32(iWeaponSkinAvatarId);
		        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		        {
		            return iRet;
		        }
	
	        }
	        return iRet;
	    }
	    /// <summary>
	    /// usedSize is reported even when unpacking fails.
	    /// </summary>
	    public TdrError.ErrorType unpack(ref byte[] buffer, int size,ref int usedSize, uint cutVer)
	    {
	        if (buffer == null || (buffer.GetLength(0) == 0) || size > buffer.GetLength(0))
	        {
	        	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
	        }
	        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
	        
	        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
	        usedSize = srcBuf.getUsedSize();	
	        
	        return iRet;
	    }
	
	    /// <summary>
	    /// Reads in the same order pack writes, with no checks on the values read.
	    /// </summary>
	    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,uint cutVer)
	    {
	        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
	
	        if (cutVer == 0 || cutVer > PvpOneBattleData.CURRVERSION)
	        {
	            cutVer = PvpOneBattleData.CURRVERSION;
	        }
	
	        if ( cutVer < PvpOneBattleData.BASEVERSION)
	        {
	            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	        }
	
	        iRet = srcBuf.readInt32(ref iAvatarResId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readInt8(ref chRoomType);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readInt32(ref iBattleTime);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readInt8(ref chReason);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readInt32(ref iWeaponId);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readUInt8(ref bWeaponQuality);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readInt8(ref chKillCnt);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        iRet = srcBuf.readInt8(ref chKilledCnt);
	        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	        {
	            return iRet;
	        }
	
	        // Below 505 the field is absent and is reset to 0, so a value from an earlier unpack
	        // does not remain.
	        if(cutVer >= PvpOneBattleData.VERSION_iWeaponSkinAvatarId){
		        iRet = srcBuf.readInt32(ref iWeaponSkinAvatarId);
		        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		        {
		            return iRet;
		        }
	
	        }else{
				iWeaponSkinAvatarId = 0;
	        }
	        return iRet;
	    }
	}
}
