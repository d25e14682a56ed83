/*
 * Converts one activity configuration record to bytes and back, one field at a time, in a fixed
 * order that pack and unpack must keep in step. Each byte-array string travels as a four-byte
 * length prefix, then its content bytes, then a zero terminator. The argument list travels as a
 * count followed by that many ActivityArgInfo records. Fields added later travel only when the
 * requested cut version reaches their VERSION_ constant. Both directions first clamp cutVer to
 * CURRVERSION, and they stop at the first buffer or validation error and return its code.
 */
using tsf4g_tdr_csharp;

namespace protocol {
/// <summary>
/// Callers fill these public fields before pack and read them after unpack. Each byte array holds
/// zero-terminated text within the capacity given by its LENGTH_ constant.
/// </summary>
public class ActivityCfg : tsf4g_csharp_interface, IPackable, IUnpackable {
	public int iActivityID;
	public sbyte chType;
	public sbyte chStatus;
	/// <summary>
	/// Pack sends only the bytes that cstrlen counts, plus one zero. A capacity of 32 therefore
	/// allows at most 31 content bytes; the other string fields follow the same rule with their own
	/// capacities.
	/// </summary>
	public byte[] szBeginTime;
	public byte[] szEndTime;
	public int iCycleType;
	/// <summary>
	/// Sets how many astArgList entries go on the wire. Pack and unpack both reject a value below 0
	/// or above 10, and pack also requires astArgList to hold at least this many entries.
	/// </summary>
	public int iArgListCount;
	/// <summary>
	/// The constructor creates 10 entries, but unpack replaces the array with one of exactly
	/// iArgListCount entries. After a read, Length can therefore be anywhere from 0 to 10.
	/// </summary>
	public ActivityArgInfo[]  astArgList;
	public uint dwBeginTimeStamp;
	public uint dwEndTimeStamp;
	public byte[] szComment;
	public byte[] szMailTitle;
	public byte[] szMailContent;
	/// <summary>
	/// These eight sbyte fields are on the wire only from version 504. Below that, pack omits them
	/// and unpack sets them to 0.
	/// </summary>
	public sbyte chVisableMinLevel;
	public sbyte chVisableMaxLevel;
	public sbyte chCompassableMinLevel;
	public sbyte chCompassableMaxLevel;
	public sbyte chVisableMinVIPLevel;
	public sbyte chVisableMaxVIPLevel;
	public sbyte chCompassableMinVIPLevel;
	public sbyte chCompassableMaxVIPLevel;
	public byte[] szUrl;
	public byte[] szDesc;
	public int iImageIndex;
	public byte[] szName;
	public byte[] szImageUrl;
	/// <summary>
	/// Allocates every string array at its LENGTH_ capacity and fills all ten argument slots. A
	/// fresh instance can then be packed with any iArgListCount from 0 to 10 without meeting a null
	/// entry.
	/// </summary>
	public ActivityCfg() {
		szBeginTime = new byte[32];
		szEndTime = new byte[32];
		astArgList = new ActivityArgInfo[10];
		for( int i = 0; i < 10; i++){
			astArgList[i] = new ActivityArgInfo();
		}
		szComment = new byte[64];
		szMailTitle = new byte[64];
		szMailContent = new byte[128];
		szUrl = new byte[1024];
		szDesc = new byte[512];
		szName = new byte[64];
		szImageUrl = new byte[1024];
	}
	/// <summary>
	/// BASEVERSION and CURRVERSION bound the cut version. CURRVERSION serves both as the value used
	/// for cutVer 0 and as the cap for anything larger.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 506;
	/// <summary>
	/// Each VERSION_ constant is the lowest cutVer at which its field is packed or unpacked. For
	/// example, cutVer 505 includes the eight level bytes, szUrl, szDesc and iImageIndex, but
	/// leaves out szName and szImageUrl.
	/// </summary>
	public static readonly uint VERSION_chVisableMinLevel = 504;
	public static readonly uint VERSION_chVisableMaxLevel = 504;
	public static readonly uint VERSION_chCompassableMinLevel = 504;
	public static readonly uint VERSION_chCompassableMaxLevel = 504;
	public static readonly uint VERSION_chVisableMinVIPLevel = 504;
	public static readonly uint VERSION_chVisableMaxVIPLevel = 504;
	public static readonly uint VERSION_chCompassableMinVIPLevel = 504;
	public static readonly uint VERSION_chCompassableMaxVIPLevel = 504;
	public static readonly uint VERSION_szUrl = 505;
	public static readonly uint VERSION_szDesc = 505;
	public static readonly uint VERSION_iImageIndex = 505;
	public static readonly uint VERSION_szName = 506;
	public static readonly uint VERSION_szImageUrl = 506;
	/// <summary>
	/// These match the constructor's allocations. Unpack uses them as the upper bound when it has
	/// to grow an array, while pack uses the same numbers written out in its cstrlen checks.
	/// </summary>
	public static readonly uint LENGTH_szBeginTime = 32;
	public static readonly uint LENGTH_szEndTime = 32;
	public static readonly uint LENGTH_szComment = 64;
	public static readonly uint LENGTH_szMailTitle = 64;
	public static readonly uint LENGTH_szMailContent = 128;
	public static readonly uint LENGTH_szUrl = 1024;
	public static readonly uint LENGTH_szDesc = 512;
	public static readonly uint LENGTH_szName = 64;
	public static readonly uint LENGTH_szImageUrl = 1024;
	/// <summary>
	/// Does no work and reports success; the field defaults come from the constructor instead.
	/// </summary>
	public TdrError.ErrorType construct() {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}
	/// <summary>
	/// Rejects a null or empty array, or a size larger than the array, and otherwise packs into the
	/// first size bytes. buffer and usedSize are assigned only when packing succeeds; after an
	/// error they keep the caller's values.
	/// </summary>
	public TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer ) {
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
		TdrError.ErrorType ret = pack(ref destBuf,cutVer);
		if (ret == TdrError.ErrorType.TDR_NO_ERROR) {
			// The caller's array reference is replaced by the one the write buffer returns, and
			// usedSize becomes the total bytes written for this record.
			buffer = destBuf.getBeginPtr();
			usedSize = destBuf.getUsedSize();	
 		}
		return ret;
	}
	
	/// <summary>
	/// Writes the fields in declaration order. Any change to the order, to a length limit or to a
	/// version gate must be mirrored in unpack(ref TdrReadBuf, uint), or records will be read back
	/// misaligned.
	/// </summary>
	public TdrError.ErrorType pack( ref TdrWriteBuf destBuf, uint cutVer ) {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// A cutVer of 0 and any cutVer above 506 both become 506, so every field is written.
		if (cutVer == 0|| CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// Every write returns an error code, and the first failure ends the pack. Bytes already
		// placed in destBuf stay there.
		ret = destBuf.writeInt32(iActivityID);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		ret = destBuf.writeInt8(chType);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		ret = destBuf.writeInt8(chStatus);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		// pack szBeginTime
		{
			// Saves the offset where the length prefix belongs and reserves four bytes for it,
			// then records where the content starts. The prefix is filled in last because its
			// value is known only after the string has been written.
			int prepackSztBeginTime = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int postpackSztBeginTime = destBuf.getUsedSize();
			int lenSztBeginTime = TdrTypeUtil.cstrlen(szBeginTime);
			// The limit is one below capacity so the terminator still fits. A 31-byte string
			// packs, while a 32-byte one fails after only the prefix slot has been reserved.
			if (lenSztBeginTime >= 32) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szBeginTime, lenSztBeginTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			// Writes the terminator explicitly, because writeCString is given only the content
			// length.
			ret = destBuf.writeUInt8(0);	
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			// The prefix counts content plus terminator. For "abc" it is 3 + 1 = 4, and the whole
			// field takes 4 + 4 = 8 bytes.
			int szBeginTimeLen = destBuf.getUsedSize() - postpackSztBeginTime;
			// The two-argument writeUInt32 writes at the saved offset, into the slot reserved
			// before the content.
			ret = destBuf.writeUInt32((uint)szBeginTimeLen,prepackSztBeginTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
		}
		// pack szEndTime
		{
			int prepackSztEndTime = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int postpackSztEndTime = destBuf.getUsedSize();
			int lenSztEndTime = TdrTypeUtil.cstrlen(szEndTime);
			if (lenSztEndTime >= 32) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szEndTime, lenSztEndTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			ret = destBuf.writeUInt8(0);	
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int szEndTimeLen = destBuf.getUsedSize() - postpackSztEndTime;
			ret = destBuf.writeUInt32((uint)szEndTimeLen,prepackSztEndTime);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
		}
		ret = destBuf.writeInt32(iCycleType);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		// Only the first iArgListCount entries are written, each through ActivityArgInfo.pack with
		// the same cutVer; entries beyond the count are ignored.
		ret = destBuf.writeInt32(iArgListCount);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		// These checks mirror unpack. The Length check matters once unpack has resized astArgList
		// to the count it read and a caller then raises iArgListCount.
		if( 0 > iArgListCount) {
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (10 < iArgListCount) {
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		if (astArgList.Length < iArgListCount) {
			return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
		}
		for( int i = 0; i < iArgListCount; i++){
			ret = astArgList[i].pack(ref destBuf,cutVer);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) { 
				return ret;
			}
		}
		// The two timestamps and the three strings after them belong to the base record and are
		// written at every cut version.
		ret = destBuf.writeUInt32(dwBeginTimeStamp);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		ret = destBuf.writeUInt32(dwEndTimeStamp);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		// pack szComment
		{
			int prepackSztComment = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int postpackSztComment = destBuf.getUsedSize();
			int lenSztComment = TdrTypeUtil.cstrlen(szComment);
			if (lenSztComment >= 64) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szComment, lenSztComment);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			ret = destBuf.writeUInt8(0);	
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int szCommentLen = destBuf.getUsedSize() - postpackSztComment;
			ret = destBuf.writeUInt32((uint)szCommentLen,prepackSztComment);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
		}
		// pack szMailTitle
		{
			int prepackSztMailTitle = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int postpackSztMailTitle = destBuf.getUsedSize();
			int lenSztMailTitle = TdrTypeUtil.cstrlen(szMailTitle);
			if (lenSztMailTitle >= 64) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szMailTitle, lenSztMailTitle);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			ret = destBuf.writeUInt8(0);	
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int szMailTitleLen = destBuf.getUsedSize() - postpackSztMailTitle;
			ret = destBuf.writeUInt32((uint)szMailTitleLen,prepackSztMailTitle);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
		}
		// pack szMailContent
		{
			int prepackSztMailContent = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int postpackSztMailContent = destBuf.getUsedSize();
			int lenSztMailContent = TdrTypeUtil.cstrlen(szMailContent);
			if (lenSztMailContent >= 128) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szMailContent, lenSztMailContent);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			ret = destBuf.writeUInt8(0);	
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int szMailContentLen = destBuf.getUsedSize() - postpackSztMailContent;
			ret = destBuf.writeUInt32((uint)szMailContentLen,prepackSztMailContent);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
		}
		// Every field from here on is version-gated. With cutVer 503, for example, pack stops
		// after szMailContent, and the record can only be read back by an unpack that uses the
		// same cutVer.
		if(VERSION_chVisableMinLevel <= cutVer) {
		ret = destBuf.writeInt8(chVisableMinLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}
		if(VERSION_chVisableMaxLevel <= cutVer) {
		ret = destBuf.writeInt8(chVisableMaxLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}
		if(VERSION_chCompassableMinLevel <= cutVer) {
		ret = destBuf.writeInt8(chCompassableMinLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}
		if(VERSION_chCompassableMaxLevel <= cutVer) {
		ret = destBuf.writeInt8(chCompassableMaxLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}
		if(VERSION_chVisableMinVIPLevel <= cutVer) {
		ret = destBuf.writeInt8(chVisableMinVIPLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}
		if(VERSION_chVisableMaxVIPLevel <= cutVer) {
		ret = destBuf.writeInt8(chVisableMaxVIPLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}
		if(VERSION_chCompassableMinVIPLevel <= cutVer) {
		ret = destBuf.writeInt8(chCompassableMinVIPLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}
		if(VERSION_chCompassableMaxVIPLevel <= cutVer) {
		ret = destBuf.writeInt8(chCompassableMaxVIPLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}
		// Uses the same prefix, content and terminator layout as the earlier strings, but only
		// when cutVer is 505 or above. Up to 1023 content bytes are allowed.
		if(VERSION_szUrl <= cutVer) {
		// pack szUrl
		{
			int prepackSztUrl = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int postpackSztUrl = destBuf.getUsedSize();
			int lenSztUrl = TdrTypeUtil.cstrlen(szUrl);
			if (lenSztUrl >= 1024) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szUrl, lenSztUrl);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			ret = destBuf.writeUInt8(0);	
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int szUrlLen = destBuf.getUsedSize() - postpackSztUrl;
			ret = destBuf.writeUInt32((uint)szUrlLen,prepackSztUrl);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
		}
		}
		if(VERSION_szDesc <= cutVer) {
		// pack szDesc
		{
			int prepackSztDesc = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int postpackSztDesc = destBuf.getUsedSize();
			int lenSztDesc = TdrTypeUtil.cstrlen(szDesc);
			if (lenSztDesc >= 512) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szDesc, lenSztDesc);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			ret = destBuf.writeUInt8(0);	
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int szDescLen = destBuf.getUsedSize() - postpackSztDesc;
			ret = destBuf.writeUInt32((uint)szDescLen,prepackSztDesc);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
		}
		}
		// iImageIndex is a plain four-byte value, written only when cutVer is at least 505.
		if(VERSION_iImageIndex <= cutVer) {
		ret = destBuf.writeInt32(iImageIndex);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}
		// szName and szImageUrl exist on the wire only at cutVer 506, the current version.
		if(VERSION_szName <= cutVer) {
		// pack szName
		{
			int prepackSztName = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int postpackSztName = destBuf.getUsedSize();
			int lenSztName = TdrTypeUtil.cstrlen(szName);
			if (lenSztName >= 64) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szName, lenSztName);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			ret = destBuf.writeUInt8(0);	
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int szNameLen = destBuf.getUsedSize() - postpackSztName;
			ret = destBuf.writeUInt32((uint)szNameLen,prepackSztName);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
		}
		}
		if(VERSION_szImageUrl <= cutVer) {
		// pack szImageUrl
		{
			int prepackSztImageUrl = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int postpackSztImageUrl = destBuf.getUsedSize();
			int lenSztImageUrl = TdrTypeUtil.cstrlen(szImageUrl);
			if (lenSztImageUrl >= 1024) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			ret = destBuf.writeCString(szImageUrl, lenSztImageUrl);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			ret = destBuf.writeUInt8(0);	
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			int szImageUrlLen = destBuf.getUsedSize() - postpackSztImageUrl;
			ret = destBuf.writeUInt32((uint)szImageUrlLen,prepackSztImageUrl);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
		}
		}
		// ret is TDR_NO_ERROR here, because every failing step has already returned.
		return ret;
	}
	
	/// <summary>
	/// Makes the same buffer checks as the pack wrapper and reads from the first size bytes. Unlike
	/// pack, it sets usedSize even when unpacking fails, to the bytes consumed before the failure.
	/// </summary>
	public  TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize,uint cutVer ) { 
		if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) {
			return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
		}
		TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType ret = unpack(ref srcBuf,cutVer);
		usedSize = srcBuf.getUsedSize();
		return ret;
	}
	
	/// <summary>
	/// Reads fields in the exact order pack writes them and overwrites this object's fields as it
	/// goes. A failure therefore leaves the fields read so far updated and the rest as they were.
	/// </summary>
	public TdrError.ErrorType unpack( ref TdrReadBuf srcBuf ,uint cutVer) {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// Clamps cutVer the same way pack does. Passing a cutVer different from the one used for
		// packing shifts every gated field.
		if (cutVer == 0|| CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		ret = srcBuf.readInt32(ref iActivityID);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		ret = srcBuf.readInt8(ref chType);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		ret = srcBuf.readInt8(ref chStatus);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		// unpack szBeginTime
		{
			uint szSztBeginTimeLen=0;
			// The four-byte prefix counts content bytes plus the terminator.
			ret = srcBuf.readUInt32(ref szSztBeginTimeLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			// A prefix longer than the bytes remaining in srcBuf stops the read before any string
			// bytes are taken.
			if ((int)szSztBeginTimeLen > srcBuf.getLeftSize()) {
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			// Reuses the existing array when it is long enough. A longer array is allocated only
			// up to LENGTH_szBeginTime, so a prefix of 33 returns TDR_ERR_STR_LEN_TOO_BIG.
			if ((int)szSztBeginTimeLen > szBeginTime.GetLength(0)) {
				if ((int)szSztBeginTimeLen <= LENGTH_szBeginTime) {
					szBeginTime = new byte[szSztBeginTimeLen];
				} else {
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			// A prefix of 0 passes the checks above and is rejected here, because even an empty
			// string carries its terminator byte.
			if (1 > szSztBeginTimeLen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			// Reads exactly the prefix's number of bytes into the start of the array. Any bytes
			// beyond that position keep their earlier values.
			ret = srcBuf.readCString(ref szBeginTime,(int)szSztBeginTimeLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			// The last byte read must be the terminator.
			if (0 != szBeginTime[(int)szSztBeginTimeLen-1]) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			// In addition, cstrlen plus one must equal the prefix. A prefix of 4 with content "ab"
			// followed by two zeros gives 2 + 1 = 3, which is not 4, so the read fails.
			int szstrSztBeginTimelen = TdrTypeUtil.cstrlen(szBeginTime) + 1;
			if (szSztBeginTimeLen != szstrSztBeginTimelen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
		// unpack szEndTime
		{
			uint szSztEndTimeLen=0;
			ret = srcBuf.readUInt32(ref szSztEndTimeLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			if ((int)szSztEndTimeLen > srcBuf.getLeftSize()) {
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if ((int)szSztEndTimeLen > szEndTime.GetLength(0)) {
				if ((int)szSztEndTimeLen <= LENGTH_szEndTime) {
					szEndTime = new byte[szSztEndTimeLen];
				} else {
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			if (1 > szSztEndTimeLen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szEndTime,(int)szSztEndTimeLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			if (0 != szEndTime[(int)szSztEndTimeLen-1]) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int szstrSztEndTimelen = TdrTypeUtil.cstrlen(szEndTime) + 1;
			if (szSztEndTimeLen != szstrSztEndTimelen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
		ret = srcBuf.readInt32(ref iCycleType);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		// The count is range-checked before it is used to size the array.
		ret = srcBuf.readInt32(ref iArgListCount);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		if( 0 > iArgListCount) {
			return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
		}
		if (10 < iArgListCount) {
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Replaces astArgList with a fresh array of exactly this many new entries and discards the
		// previous contents. A count of 0 leaves an empty array.
		astArgList = new ActivityArgInfo[iArgListCount];
		for( int i = 0; i < iArgListCount; i++){
			astArgList[i] = new ActivityArgInfo();
		}
		// Each entry reads itself with the same cutVer. A failing entry stops the read, and the
		// entries after it stay freshly constructed.
		for( int i = 0; i < iArgListCount; i++){
			ret = astArgList[i].unpack(ref srcBuf,cutVer);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) { 
				return ret;
			}
		}
		// The timestamps and the next three strings are read at every cut version, matching pack.
		ret = srcBuf.readUInt32(ref dwBeginTimeStamp);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		ret = srcBuf.readUInt32(ref dwEndTimeStamp);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		// unpack szComment
		{
			uint szSztCommentLen=0;
			ret = srcBuf.readUInt32(ref szSztCommentLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			if ((int)szSztCommentLen > srcBuf.getLeftSize()) {
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if ((int)szSztCommentLen > szComment.GetLength(0)) {
				if ((int)szSztCommentLen <= LENGTH_szComment) {
					szComment = new byte[szSztCommentLen];
				} else {
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			if (1 > szSztCommentLen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szComment,(int)szSztCommentLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			if (0 != szComment[(int)szSztCommentLen-1]) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int szstrSztCommentlen = TdrTypeUtil.cstrlen(szComment) + 1;
			if (szSztCommentLen != szstrSztCommentlen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
		// unpack szMailTitle
		{
			uint szSztMailTitleLen=0;
			ret = srcBuf.readUInt32(ref szSztMailTitleLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			if ((int)szSztMailTitleLen > srcBuf.getLeftSize()) {
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if ((int)szSztMailTitleLen > szMailTitle.GetLength(0)) {
				if ((int)szSztMailTitleLen <= LENGTH_szMailTitle) {
					szMailTitle = new byte[szSztMailTitleLen];
				} else {
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			if (1 > szSztMailTitleLen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szMailTitle,(int)szSztMailTitleLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			if (0 != szMailTitle[(int)szSztMailTitleLen-1]) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int szstrSztMailTitlelen = TdrTypeUtil.cstrlen(szMailTitle) + 1;
			if (szSztMailTitleLen != szstrSztMailTitlelen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
		// unpack szMailContent
		{
			uint szSztMailContentLen=0;
			ret = srcBuf.readUInt32(ref szSztMailContentLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			if ((int)szSztMailContentLen > srcBuf.getLeftSize()) {
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if ((int)szSztMailContentLen > szMailContent.GetLength(0)) {
				if ((int)szSztMailContentLen <= LENGTH_szMailContent) {
					szMailContent = new byte[szSztMailContentLen];
				} else {
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			if (1 > szSztMailContentLen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szMailContent,(int)szSztMailContentLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			if (0 != szMailContent[(int)szSztMailContentLen-1]) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int szstrSztMailContentlen = TdrTypeUtil.cstrlen(szMailContent) + 1;
			if (szSztMailContentLen != szstrSztMailContentlen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
		// When cutVer is below 504 these bytes are absent. Each level field is then reset to 0
		// rather than kept from an earlier unpack.
		if(VERSION_chVisableMinLevel <= cutVer) {
		ret = srcBuf.readInt8(ref chVisableMinLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}else{
		chVisableMinLevel = 0;
		}
		if(VERSION_chVisableMaxLevel <= cutVer) {
		ret = srcBuf.readInt8(ref chVisableMaxLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}else{
		chVisableMaxLevel = 0;
		}
		if(VERSION_chCompassableMinLevel <= cutVer) {
		ret = srcBuf.readInt8(ref chCompassableMinLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}else{
		chCompassableMinLevel = 0;
		}
		if(VERSION_chCompassableMaxLevel <= cutVer) {
		ret = srcBuf.readInt8(ref chCompassableMaxLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}else{
		chCompassableMaxLevel = 0;
		}
		if(VERSION_chVisableMinVIPLevel <= cutVer) {
		ret = srcBuf.readInt8(ref chVisableMinVIPLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}else{
		chVisableMinVIPLevel = 0;
		}
		if(VERSION_chVisableMaxVIPLevel <= cutVer) {
		ret = srcBuf.readInt8(ref chVisableMaxVIPLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}else{
		chVisableMaxVIPLevel = 0;
		}
		if(VERSION_chCompassableMinVIPLevel <= cutVer) {
		ret = srcBuf.readInt8(ref chCompassableMinVIPLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}else{
		chCompassableMinVIPLevel = 0;
		}
		if(VERSION_chCompassableMaxVIPLevel <= cutVer) {
		ret = srcBuf.readInt8(ref chCompassableMaxVIPLevel);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}else{
		chCompassableMaxVIPLevel = 0;
		}
		// szUrl is read only when cutVer is 505 or above. A string skipped for version reasons
		// keeps its previous contents instead of being cleared like the numeric fields.
		if(VERSION_szUrl <= cutVer) {
		// unpack szUrl
		{
			uint szSztUrlLen=0;
			ret = srcBuf.readUInt32(ref szSztUrlLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			if ((int)szSztUrlLen > srcBuf.getLeftSize()) {
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if ((int)szSztUrlLen > szUrl.GetLength(0)) {
				if ((int)szSztUrlLen <= LENGTH_szUrl) {
					szUrl = new byte[szSztUrlLen];
				} else {
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			if (1 > szSztUrlLen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szUrl,(int)szSztUrlLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			if (0 != szUrl[(int)szSztUrlLen-1]) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int szstrSztUrllen = TdrTypeUtil.cstrlen(szUrl) + 1;
			if (szSztUrlLen != szstrSztUrllen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
		}
		if(VERSION_szDesc <= cutVer) {
		// unpack szDesc
		{
			uint szSztDescLen=0;
			ret = srcBuf.readUInt32(ref szSztDescLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			if ((int)szSztDescLen > srcBuf.getLeftSize()) {
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if ((int)szSztDescLen > szDesc.GetLength(0)) {
				if ((int)szSztDescLen <= LENGTH_szDesc) {
					szDesc = new byte[szSztDescLen];
				} else {
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			if (1 > szSztDescLen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szDesc,(int)szSztDescLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			if (0 != szDesc[(int)szSztDescLen-1]) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int szstrSztDesclen = TdrTypeUtil.cstrlen(szDesc) + 1;
			if (szSztDescLen != szstrSztDesclen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
		}
		// Below version 505, iImageIndex falls back to 0, like the level bytes.
		if(VERSION_iImageIndex <= cutVer) {
		ret = srcBuf.readInt32(ref iImageIndex);
		if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			return ret;
		}
		}else{
		iImageIndex = 0;
		}
		// Reading szName and szImageUrl needs cutVer 506; with cutVer 505 the read ends after
		// iImageIndex.
		if(VERSION_szName <= cutVer) {
		// unpack szName
		{
			uint szSztNameLen=0;
			ret = srcBuf.readUInt32(ref szSztNameLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			if ((int)szSztNameLen > srcBuf.getLeftSize()) {
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if ((int)szSztNameLen > szName.GetLength(0)) {
				if ((int)szSztNameLen <= LENGTH_szName) {
					szName = new byte[szSztNameLen];
				} else {
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			if (1 > szSztNameLen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szName,(int)szSztNameLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			if (0 != szName[(int)szSztNameLen-1]) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int szstrSztNamelen = TdrTypeUtil.cstrlen(szName) + 1;
			if (szSztNameLen != szstrSztNamelen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
		}
		if(VERSION_szImageUrl <= cutVer) {
		// unpack szImageUrl
		{
			uint szSztImageUrlLen=0;
			ret = srcBuf.readUInt32(ref szSztImageUrlLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			if ((int)szSztImageUrlLen > srcBuf.getLeftSize()) {
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if ((int)szSztImageUrlLen > szImageUrl.GetLength(0)) {
				if ((int)szSztImageUrlLen <= LENGTH_szImageUrl) {
					szImageUrl = new byte[szSztImageUrlLen];
				} else {
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			if (1 > szSztImageUrlLen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			ret = srcBuf.readCString(ref szImageUrl,(int)szSztImageUrlLen);
			if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				return ret;
			}
			if (0 != szImageUrl[(int)szSztImageUrlLen-1]) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			int szstrSztImageUrllen = TdrTypeUtil.cstrlen(szImageUrl) + 1;
			if (szSztImageUrlLen != szstrSztImageUrllen) {
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
		}
		// Reaching this point means every field present at this cut version was read and
		// validated. Bytes left in srcBuf after the record are not examined here.
		return ret;
	}
};
}
