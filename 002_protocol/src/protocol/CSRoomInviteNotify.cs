/*
 * Serializes a room-invite notification to and from a byte stream through the TDR write and read
 * buffers, in one fixed field order that pack and unpack must keep in step. The byte-array
 * overloads check the caller's buffer and hand off to the buffer-based overloads, which do the
 * work. Each string goes on the wire as a 32-bit length that counts its terminating zero byte,
 * followed by the bytes and that zero. A cut version picked by the caller decides whether the
 * fields from chSource onward are present, and the stream carries no version, so both sides must
 * use the same one.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSRoomInviteNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// Zero-terminated byte string; pack accepts at most 127 bytes before the first zero, so the
	/// written entry, terminator included, fits the 128-byte limit.
	/// </summary>
	public byte[] szPvpSvrUrl;
	public int iPvpSvrId;
	public ulong ullRoomID;
	public ulong ullInviter;
	public ulong ullInvitee;
	public int iRoomType;
	public byte bRoomMode;
	public sbyte chSource;
	public byte[] szName;
	public byte[] szHeadImgUrl;
	public byte bPlatVip;
	public byte bGameVip;
	public uint dwCombatPower;
	public uint dwFirePower;
	/// <summary>
	/// Each string array starts at its full limit length, so unpack only needs a new array when a
	/// caller has put a shorter one in its place.
	/// </summary>
	public CSRoomInviteNotify(){
		szPvpSvrUrl=new byte[128];
		szName=new byte[32];
		szHeadImgUrl=new byte[256];
	}
	/// <summary>
	/// pack and unpack both treat a cut version of 0, or any value above CURRVERSION, as
	/// CURRVERSION.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 377;
	/// <summary>
	/// All optional fields share threshold 377, so a cut version from 1 to 376 drops every one of
	/// them together and 377 keeps them all.
	/// </summary>
	public static readonly uint VERSION_chSource = 377;
	public static readonly uint VERSION_szName = 377;
	public static readonly uint VERSION_szHeadImgUrl = 377;
	public static readonly uint VERSION_bPlatVip = 377;
	public static readonly uint VERSION_bGameVip = 377;
	public static readonly uint VERSION_dwCombatPower = 377;
	public static readonly uint VERSION_dwFirePower = 377;
	/// <summary>
	/// These limits include the terminating zero byte; pack and unpack both reject a string that
	/// needs more.
	/// </summary>
	public static readonly uint LENGTH_szPvpSvrUrl = 128;
	public static readonly uint LENGTH_szName = 32;
	public static readonly uint LENGTH_szHeadImgUrl = 256;

	/// <summary>
	/// There is no setup to do here, and the result is always success.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}


	/// <summary>
	/// Fails unless the buffer exists, is not empty and is at least size bytes long; buffer and
	/// usedSize are updated only when packing succeeds, and usedSize then holds the bytes written.
	/// </summary>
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


	/// <summary>
	/// Writes fields in wire order and returns at the first failing write, leaving whatever was
	/// already written in destBuf.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{	
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// For example, cutVer 0 or 500 becomes 377 and every field is written, while cutVer 100
		// stays 100 and output stops after bRoomMode.
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// The length prefix is unknown until the string is written, so four bytes are reserved now
		// and filled in afterwards at offset iBegin.
		int iBegin = destBuf.getUsedSize();
		iRet = destBuf.reserve(sizeof(uint));	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		int iEntryStart = destBuf.getUsedSize();
		// cstrlen counts bytes up to the first zero; a count of 128 or more leaves no room for the
		// terminator within the limit.
		int iStrLen = TdrTypeUtil.cstrlen(szPvpSvrUrl);	
		if (iStrLen >= LENGTH_szPvpSvrUrl)	
		{	
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;	
		}	
		iRet = destBuf.writeCString(szPvpSvrUrl, iStrLen);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}	
		// writeCString is handed only the counted bytes, so the terminator is written on its own.
		iRet = destBuf.writeUInt8(0);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}	
		// With szPvpSvrUrl holding "abc" and then a zero, iStrLen is 3 and four bytes follow
		// iEntryStart, so the prefix at iBegin becomes 4 and the whole block takes eight bytes.
		int iEntrySize = destBuf.getUsedSize() - iEntryStart;
		iRet = destBuf.writeUInt32((uint)iEntrySize, iBegin);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}	
		// Fixed-width fields follow in the exact order unpack reads them; moving one on a single
		// side shifts every later field.
		iRet = destBuf.writeInt32(iPvpSvrId);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}	
		iRet = destBuf.writeUInt64(ullRoomID);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}	
		iRet = destBuf.writeUInt64(ullInviter);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}	
		iRet = destBuf.writeUInt64(ullInvitee);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}	
		iRet = destBuf.writeInt32(iRoomType);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}	
		iRet = destBuf.writeUInt8(bRoomMode);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}	
		// From here on each field is written only when cutVer reaches its threshold, and unpack
		// repeats each check, which is why the same cutVer must be used on both ends.
		if (VERSION_chSource <= cutVer)
		{		
			iRet = destBuf.writeInt8(chSource);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}	
		}
		if (VERSION_szName <= cutVer)
		{		
			// Uses the same reserve-then-backfill prefix as the first string, with at most 31
			// bytes before the terminator.
			int iBegin_szName = destBuf.getUsedSize();		
			iRet = destBuf.reserve(sizeof(uint));		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}		
			int iEntryStart_szName = destBuf.getUsedSize();		
			int iStrLen_szName = TdrTypeUtil.cstrlen(szName);		
			if (iStrLen_szName >= LENGTH_szName)		
			{			
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;		
			}		
			iRet = destBuf.writeCString(szName, iStrLen_szName);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}		
			iRet = destBuf.writeUInt8(0);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}		
			int iEntrySize_szName = destBuf.getUsedSize() - iEntryStart_szName;		
			iRet = destBuf.writeUInt32((uint)iEntrySize_szName, iBegin_szName);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}	
		}
		if (VERSION_szHeadImgUrl <= cutVer)
		{		
			// Here up to 255 bytes are allowed before the terminator.
			int iBegin_szHeadImgUrl = destBuf.getUsedSize();		
			iRet = destBuf.reserve(sizeof(uint));		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}		
			int iEntryStart_szHeadImgUrl = destBuf.getUsedSize();		
			int iStrLen_szHeadImgUrl = TdrTypeUtil.cstrlen(szHeadImgUrl);		
			if (iStrLen_szHeadImgUrl >= LENGTH_szHeadImgUrl)		
			{			
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;		
			}		
			iRet = destBuf.writeCString(szHeadImgUrl, iStrLen_szHeadImgUrl);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}		
			iRet = destBuf.writeUInt8(0);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}		
			int iEntrySize_szHeadImgUrl = destBuf.getUsedSize() - iEntryStart_szHeadImgUrl;		
			iRet = destBuf.writeUInt32((uint)iEntrySize_szHeadImgUrl, iBegin_szHeadImgUrl);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}	
		}
		if (VERSION_bPlatVip <= cutVer)
		{		
			iRet = destBuf.writeUInt8(bPlatVip);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}	
		}
		if (VERSION_bGameVip <= cutVer)
		{		
			iRet = destBuf.writeUInt8(bGameVip);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}	
		}
		if (VERSION_dwCombatPower <= cutVer)
		{		
			iRet = destBuf.writeUInt32(dwCombatPower);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}	
		}
		if (VERSION_dwFirePower <= cutVer)
		{		
			iRet = destBuf.writeUInt32(dwFirePower);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}	
		}
		// iRet can only be TDR_NO_ERROR here, because every failure has already returned.
		return iRet;
	}


	/// <summary>
	/// Checks the buffer the same way pack does; unlike pack, usedSize takes the read buffer's used
	/// size even when unpacking fails.
	/// </summary>
	public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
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


	/// <summary>
	/// Reads fields in the order pack writes them; on failure it returns at once, so fields already
	/// read hold new values and later ones keep their old ones.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{	
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		// The first four bytes give the string entry size, terminator included.
		uint iEntrySize = 0;
		iRet = srcBuf.readUInt32(ref iEntrySize);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The whole entry must already be in the buffer before any of it is copied.
		if ((int)iEntrySize > srcBuf.getLeftSize())
		{			
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		// The array is replaced only when it is shorter than the entry, and then by one of exactly
		// the entry's size; entries over 128 bytes are rejected.
		if ((int)iEntrySize > szPvpSvrUrl.GetLength(0))
		{
			if ((int)iEntrySize <= LENGTH_szPvpSvrUrl)
			{
				szPvpSvrUrl = new byte[iEntrySize];
			}
			else
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
		}
		// A size of zero cannot hold even the terminator, and would push the iEntrySize-1 index
		// below out of range.
		if ((uint)1 > iEntrySize)	
		{	
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;	
		}	
		iRet = srcBuf.readCString(ref szPvpSvrUrl, (int)iEntrySize);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}	
		// The last byte of the entry must be the terminator.
		if (szPvpSvrUrl[iEntrySize-1] != 0)	
		{	
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;	
		}	
		// An earlier zero makes the real length shorter than the prefix claims: entry size 4 with
		// bytes a,0,c,0 gives cstrlen 1, and 2 differs from 4, so it fails, while a,b,c,0 gives 4
		// and passes.
		int iRealUsedSize = TdrTypeUtil.cstrlen(szPvpSvrUrl) + 1;	
		if (iEntrySize != iRealUsedSize)	
		{	
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;	
		}	
		iRet = srcBuf.readInt32(ref iPvpSvrId);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}	
		iRet = srcBuf.readUInt64(ref ullRoomID);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}	
		iRet = srcBuf.readUInt64(ref ullInviter);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}	
		iRet = srcBuf.readUInt64(ref ullInvitee);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}	
		iRet = srcBuf.readInt32(ref iRoomType);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}	
		iRet = srcBuf.readUInt8(ref bRoomMode);	
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}	
		// Below the threshold the field is absent from the stream, so it is reset to zero rather
		// than keeping an older value.
		if (VERSION_chSource <= cutVer)
		{		
			iRet = srcBuf.readInt8(ref chSource);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}	
		}else
		{
			chSource = 0;
		}
		// The name entry is checked like the first string, with a 32-byte limit; when it is absent
		// the array keeps whatever it held before.
		if (VERSION_szName <= cutVer)
		{		
			uint iEntrySize_szName = 0;		
			iRet = srcBuf.readUInt32(ref iEntrySize_szName);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}		
			if ((int)iEntrySize_szName > srcBuf.getLeftSize())		
			{			
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;		
			}		
			if ((int)iEntrySize_szName > szName.GetLength(0))		
			{			
				if ((int)iEntrySize_szName <= LENGTH_szName)			
				{				
					szName = new byte[iEntrySize_szName];			
				}			
				else			
				{				
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;			
				}		
			}		
			if ((uint)1 > iEntrySize_szName)		
			{		
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;		
			}		
			iRet = srcBuf.readCString(ref szName, (int)iEntrySize_szName);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}		
			if (szName[iEntrySize_szName-1] != 0)		
			{		
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;		
			}		
			int iRealUsedSize_szName = TdrTypeUtil.cstrlen(szName) + 1;		
			if (iEntrySize_szName != iRealUsedSize_szName)		
			{		
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;		
			}	
		}else
		{
		}
		// Accepts head-image entries up to 256 bytes, and like the name it is left untouched when
		// absent.
		if (VERSION_szHeadImgUrl <= cutVer)
		{		
			uint iEntrySize_szHeadImgUrl = 0;		
			iRet = srcBuf.readUInt32(ref iEntrySize_szHeadImgUrl);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}		
			if ((int)iEntrySize_szHeadImgUrl > srcBuf.getLeftSize())		
			{			
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;		
			}		
			if ((int)iEntrySize_szHeadImgUrl > szHeadImgUrl.GetLength(0))		
			{			
				if ((int)iEntrySize_szHeadImgUrl <= LENGTH_szHeadImgUrl)			
				{				
					szHeadImgUrl = new byte[iEntrySize_szHeadImgUrl];			
				}			
				else			
				{				
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;			
				}		
			}		
			if ((uint)1 > iEntrySize_szHeadImgUrl)		
			{		
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;		
			}		
			iRet = srcBuf.readCString(ref szHeadImgUrl, (int)iEntrySize_szHeadImgUrl);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}		
			if (szHeadImgUrl[iEntrySize_szHeadImgUrl-1] != 0)		
			{		
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;		
			}		
			int iRealUsedSize_szHeadImgUrl = TdrTypeUtil.cstrlen(szHeadImgUrl) + 1;		
			if (iEntrySize_szHeadImgUrl != iRealUsedSize_szHeadImgUrl)		
			{		
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;		
			}	
		}else
		{
		}
		// The remaining numeric fields are likewise each read or set to zero on their own.
		if (VERSION_bPlatVip <= cutVer)
		{		
			iRet = srcBuf.readUInt8(ref bPlatVip);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}	
		}else
		{
			bPlatVip = 0;
		}
		if (VERSION_bGameVip <= cutVer)
		{		
			iRet = srcBuf.readUInt8(ref bGameVip);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}	
		}else
		{
			bGameVip = 0;
		}
		if (VERSION_dwCombatPower <= cutVer)
		{		
			iRet = srcBuf.readUInt32(ref dwCombatPower);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}	
		}else
		{
			dwCombatPower = 0;
		}
		if (VERSION_dwFirePower <= cutVer)
		{		
			iRet = srcBuf.readUInt32(ref dwFirePower);		
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)		
			{			
				return iRet;		
			}	
		}else
		{
			dwFirePower = 0;
		}
		// Reaching this point means every field the cut version calls for was read and passed its
		// checks.
		return iRet;
	}
}
}
