/*
 * Writes a guild record into a byte stream through the TDR buffer classes and reads it back. Each
 * direction has a wrapper that takes a raw byte array and a worker that takes a TdrWriteBuf or
 * TdrReadBuf. The wrapper checks the array, builds the buffer and hands off to the worker. Fields
 * go out in declaration order: fixed-width numbers, C strings each led by a 4-byte byte count, and
 * three variable lists each led by a 16-bit count, with nested GuildLogNode records handled by
 * their own pack and unpack. A cut version decides which later fields are present, so both sides
 * must use the same one.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
	public class GuildDetail:tsf4g_csharp_interface, IPackable, IUnpackable
	{
		/// <summary>
		/// Oldest and newest cut version this record understands; pack and unpack treat a requested
		/// cut version of 0, or any value above CURRVERSION, as CURRVERSION.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 480;
		/// <summary>
		/// Each VERSION_ constant is the lowest cut version at which its field appears in the
		/// stream: with a cut version of 257 no rank is packed, and unpack sets dwRank to 0.
		/// </summary>
		public static readonly uint VERSION_dwRank = 258;
		public static readonly uint VERSION_dwUpdateLivenessDate = 259;
		public static readonly uint VERSION_dwDailyLiveness = 259;
		public static readonly uint VERSION_dwPayLivenessCostDate = 260;
		public static readonly uint VERSION_dwDailyLivenessCleanDate = 305;
		public static readonly uint VERSION_dwPayWeeklyLivenessDate = 305;
		public static readonly uint VERSION_iLastAddLivenessTime = 369;
		public static readonly uint VERSION_iGuildKey = 478;
		public static readonly uint VERSION_iResetLivenessTime = 480;
		/// <summary>
		/// Capacities of the string fields, terminator included; unpack rejects an incoming string
		/// whose byte count exceeds these.
		/// </summary>
		public static readonly uint LENGTH_szName = 32;
		public static readonly uint LENGTH_szSlogon = 255;
		public static readonly uint LENGTH_szAnnouncement = 255;
		public static readonly uint LENGTH_szCaptainName = 32;
		
		public ulong ullID;
		public byte[] szName;
		public ushort wLevel;
		public uint dwLiveness;
		public byte bBadge;
		public uint dwMaxMemberNum;
		public byte bJoinState;
		public ushort wLevelLimit;
		public byte[] szSlogon;
		public byte[] szAnnouncement;
		public ulong ullCaptainRoleID;
		public byte[] szCaptainName;
		/// <summary>
		/// Number of valid entries in MemberList; only that many IDs are packed, not the whole
		/// array.
		/// </summary>
		public ushort wMemberCount;
		public ulong[] MemberList;
		public ushort wGuildLogCount;
		/// <summary>
		/// Log nodes are serialized by GuildLogNode itself; only the first wGuildLogCount are
		/// packed.
		/// </summary>
		public GuildLogNode[] astGuildLogList;
		public ushort wApplyMemberCount;
		public ulong[] ApplyMemberList;
		/// <summary>
		/// A plain data field packed at every cut version; it plays no part in choosing which
		/// fields are written.
		/// </summary>
		public uint dwVersion;
		public uint dwRank;
		public uint dwUpdateLivenessDate;
		public uint dwDailyLiveness;
		public uint dwPayLivenessCostDate;
		/// <summary>
		/// Unlike its neighbours this field has no VERSION_ constant, so it is packed and unpacked
		/// at every cut version.
		/// </summary>
		public Int32 iLastRewardRankTime;
		public uint dwDailyLivenessCleanDate;
		public uint dwPayWeeklyLivenessDate;
		public Int32 iLastAddLivenessTime;
		public Int32 iGuildKey;
		public Int32 iResetLivenessTime;
		
		/// <summary>
		/// Allocates every array at full capacity, matching the limits pack enforces (200 members,
		/// 50 log entries, 30 applicants), and fills the log array with fresh nodes so the first
		/// wGuildLogCount entries are never null when pack calls them.
		/// </summary>
		public GuildDetail()
		{
			szName = new byte[32];
			szSlogon = new byte[255];
			szAnnouncement = new byte[255];
			szCaptainName = new byte[32];
			MemberList = new ulong[200];
			astGuildLogList = new GuildLogNode[50];
			for (int i = 0; i < 50; ++i)
			{
				astGuildLogList[i] = new GuildLogNode();
			}
			ApplyMemberList = new ulong[30];
		}
		
		/// <summary>
		/// Does no work and always reports TDR_NO_ERROR; field defaults come from the constructor.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		
		/// <summary>
		/// Rejects a null or empty array or a size larger than the array, then packs into at most
		/// size bytes; buffer and usedSize are updated only on success, so after a failure usedSize
		/// keeps its old value.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return  TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = this.pack(ref destBuf,cutVer);
			if(ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				// The array is taken back from destBuf instead of being assumed unchanged.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return ret;
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,  uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			// Clamps the cut version: 0 means newest, and any value above CURRVERSION becomes 480,
			// so every VERSION_ test below compares against a value from 1 to 480.
			if(cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if(BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			ret = destBuf.writeUInt64(ullID);
			if(ret !=  TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// Remembers where a 4-byte slot for the name's byte count sits, because that count is
			// only known after the string and its terminator are written.
			Int32 iRefBy0Pos = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			Int32 iRefBy0Len =  destBuf.getUsedSize();
			// A length of 32 or more is refused so the string plus the terminator written next
			// fits the 32-byte capacity that unpack accepts.
			int  strlen_szName=TdrTypeUtil.cstrlen(szName);
			if(strlen_szName >= 32)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			ret = destBuf.writeCString(szName,strlen_szName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = destBuf.writeUInt8(0);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// Back-fills the reserved slot with the bytes written since it: for the name Abc, 3
			// characters plus the terminator give iRefBy0 = 4, stored at iRefBy0Pos.
			int iRefBy0 = destBuf.getUsedSize() - iRefBy0Len;
			ret = destBuf.writeUInt32((uint)(iRefBy0), iRefBy0Pos);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = destBuf.writeUInt16(wLevel);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = destBuf.writeUInt32(dwLiveness);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = destBuf.writeUInt8(bBadge);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = destBuf.writeUInt32(dwMaxMemberNum);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = destBuf.writeUInt8(bJoinState);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = destBuf.writeUInt16(wLevelLimit);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// The slogan repeats the reserve, write, terminate and back-fill steps, with a limit
			// of 254 characters.
			Int32 iRefBy1Pos = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			Int32 iRefBy1Len =  destBuf.getUsedSize();
			int  strlen_szSlogon=TdrTypeUtil.cstrlen(szSlogon);
			if(strlen_szSlogon >= 255)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			ret = destBuf.writeCString(szSlogon,strlen_szSlogon);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = destBuf.writeUInt8(0);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			int iRefBy1 = destBuf.getUsedSize() - iRefBy1Len;
			ret = destBuf.writeUInt32((uint)(iRefBy1), iRefBy1Pos);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// Same steps for the announcement, also limited to 254 characters.
			Int32 iRefBy2Pos = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			Int32 iRefBy2Len =  destBuf.getUsedSize();
			int  strlen_szAnnouncement=TdrTypeUtil.cstrlen(szAnnouncement);
			if(strlen_szAnnouncement >= 255)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			ret = destBuf.writeCString(szAnnouncement,strlen_szAnnouncement);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = destBuf.writeUInt8(0);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			int iRefBy2 = destBuf.getUsedSize() - iRefBy2Len;
			ret = destBuf.writeUInt32((uint)(iRefBy2), iRefBy2Pos);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = destBuf.writeUInt64(ullCaptainRoleID);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// Same steps for the captain name, limited to 31 characters like the guild name.
			Int32 iRefBy3Pos = destBuf.getUsedSize();
			ret = destBuf.reserve(4);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			Int32 iRefBy3Len =  destBuf.getUsedSize();
			int  strlen_szCaptainName=TdrTypeUtil.cstrlen(szCaptainName);
			if(strlen_szCaptainName >= 32)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			ret = destBuf.writeCString(szCaptainName,strlen_szCaptainName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			ret = destBuf.writeUInt8(0);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			int iRefBy3 = destBuf.getUsedSize() - iRefBy3Len;
			ret = destBuf.writeUInt32((uint)(iRefBy3), iRefBy3Pos);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// The count is written ahead of the IDs so unpack knows how many 8-byte values follow.
			ret = destBuf.writeUInt16(wMemberCount);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// Besides the hard limit of 200, the array must hold wMemberCount entries; this
			// matters once unpack has replaced MemberList with a shorter array or a caller has
			// assigned one.
			if(200 < wMemberCount)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			if(MemberList.Length < wMemberCount)
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			for (int i0 = 0; i0 < wMemberCount; ++i0)
			{
				ret = destBuf.writeUInt64(MemberList[i0]);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			ret = destBuf.writeUInt16(wGuildLogCount);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			if(50 < wGuildLogCount)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			if(astGuildLogList.Length < wGuildLogCount)
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			// Each node is packed with the already clamped cut version, so nested records follow
			// the same version cut as this one.
			for (int i1 = 0; i1 < wGuildLogCount; ++i1)
			{
				ret = astGuildLogList[i1].pack(ref destBuf, cutVer);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			ret = destBuf.writeUInt16(wApplyMemberCount);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// Applicant IDs get the same checks as the member list, with a limit of 30.
			if(30 < wApplyMemberCount)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			if(ApplyMemberList.Length < wApplyMemberCount)
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			for (int i2 = 0; i2 < wApplyMemberCount; ++i2)
			{
				ret = destBuf.writeUInt64(ApplyMemberList[i2]);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			ret = destBuf.writeUInt32(dwVersion);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// From here most fields are version-gated: with cutVer 305, dwRank through
			// dwPayWeeklyLivenessDate are written, while iLastAddLivenessTime (369), iGuildKey
			// (478) and iResetLivenessTime (480) are left out.
			if(VERSION_dwRank <= cutVer)
			{
				ret = destBuf.writeUInt32(dwRank);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			if(VERSION_dwUpdateLivenessDate <= cutVer)
			{
				ret = destBuf.writeUInt32(dwUpdateLivenessDate);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			if(VERSION_dwDailyLiveness <= cutVer)
			{
				ret = destBuf.writeUInt32(dwDailyLiveness);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			if(VERSION_dwPayLivenessCostDate <= cutVer)
			{
				ret = destBuf.writeUInt32(dwPayLivenessCostDate);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			// Written at every cut version, between the gated fields, so the byte layout depends
			// on the cut version on both sides of it.
			ret = destBuf.writeInt32(iLastRewardRankTime);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			if(VERSION_dwDailyLivenessCleanDate <= cutVer)
			{
				ret = destBuf.writeUInt32(dwDailyLivenessCleanDate);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			if(VERSION_dwPayWeeklyLivenessDate <= cutVer)
			{
				ret = destBuf.writeUInt32(dwPayWeeklyLivenessDate);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			if(VERSION_iLastAddLivenessTime <= cutVer)
			{
				ret = destBuf.writeInt32(iLastAddLivenessTime);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			if(VERSION_iGuildKey <= cutVer)
			{
				ret = destBuf.writeInt32(iGuildKey);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			if(VERSION_iResetLivenessTime <= cutVer)
			{
				ret = destBuf.writeInt32(iResetLivenessTime);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;
			}
			return ret;
		}
		
		/// <summary>
		/// Checks the array as pack does and reads at most size bytes; usedSize is set to the bytes
		/// consumed even when the worker fails, showing how far decoding got.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer,int size, ref int usedSize, uint cutVer)
		{
			if(buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
				return  TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = this.unpack(ref srcBuf,cutVer);
			usedSize = srcBuf.getUsedSize();
			return ret;
		}
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			// Must clamp exactly as pack does; a different cut version on the reading side would
			// shift every field after the first gated one.
			if(cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if(BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			ret = srcBuf.readUInt64(ref ullID);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// Each string is read as a 4-byte byte count followed by that many bytes, the last of
			// which must be the terminator.
			uint NetUsed_szName=0;
			ret = srcBuf.readUInt32(ref NetUsed_szName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// A count larger than the bytes remaining is refused before any array is touched.
			if((int)NetUsed_szName > srcBuf.getLeftSize())
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			// A count larger than the current array grows it to exactly that count if it is within
			// LENGTH_szName, otherwise the string is refused; a smaller count reuses the existing
			// array.
			if((int)NetUsed_szName > szName.GetLength(0)){
				if((int)NetUsed_szName <= LENGTH_szName)
					szName = new byte[NetUsed_szName];
				else 
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			// A count of 0 leaves no room for the terminator and would make the index
			// NetUsed_szName - 1 wrap around.
			if(1 > NetUsed_szName)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			ret = srcBuf.readCString(ref szName,(int)NetUsed_szName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			// The last byte must be the terminator, and cstrlen must stop right at it: for Abc
			// with count 4, cstrlen gives 3 and 3 + 1 = 4; a count of 4 holding A, 0, c, 0 gives 1
			// + 1 = 2 and is refused.
			if(szName[NetUsed_szName - 1] != 0)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			int tmpStringLen_szName = TdrTypeUtil.cstrlen(szName) +1;
			if(NetUsed_szName != tmpStringLen_szName)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;			
		
			ret = srcBuf.readUInt16(ref wLevel);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;		
		
			ret = srcBuf.readUInt32(ref dwLiveness);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;		
		
			ret = srcBuf.readUInt8(ref bBadge);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;		
		
			ret = srcBuf.readUInt32(ref dwMaxMemberNum);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;		
		
			ret = srcBuf.readUInt8(ref bJoinState);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;		
		
			ret = srcBuf.readUInt16(ref wLevelLimit);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;		
			// Slogan, announcement and captain name go through the same read and checks against
			// their own capacities.
			uint NetUsed_szSlogon=0;
			ret = srcBuf.readUInt32(ref NetUsed_szSlogon);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			if((int)NetUsed_szSlogon > srcBuf.getLeftSize())
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			if((int)NetUsed_szSlogon > szSlogon.GetLength(0)){
				if((int)NetUsed_szSlogon <= LENGTH_szSlogon)
					szSlogon = new byte[NetUsed_szSlogon];
				else 
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			if(1 > NetUsed_szSlogon)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			ret = srcBuf.readCString(ref szSlogon,(int)NetUsed_szSlogon);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			if(szSlogon[NetUsed_szSlogon - 1] != 0)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			int tmpStringLen_szSlogon = TdrTypeUtil.cstrlen(szSlogon) +1;
			if(NetUsed_szSlogon != tmpStringLen_szSlogon)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;			
			uint NetUsed_szAnnouncement=0;
			ret = srcBuf.readUInt32(ref NetUsed_szAnnouncement);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			if((int)NetUsed_szAnnouncement > srcBuf.getLeftSize())
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			if((int)NetUsed_szAnnouncement > szAnnouncement.GetLength(0)){
				if((int)NetUsed_szAnnouncement <= LENGTH_szAnnouncement)
					szAnnouncement = new byte[NetUsed_szAnnouncement];
				else 
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			if(1 > NetUsed_szAnnouncement)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			ret = srcBuf.readCString(ref szAnnouncement,(int)NetUsed_szAnnouncement);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			if(szAnnouncement[NetUsed_szAnnouncement - 1] != 0)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			int tmpStringLen_szAnnouncement = TdrTypeUtil.cstrlen(szAnnouncement) +1;
			if(NetUsed_szAnnouncement != tmpStringLen_szAnnouncement)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;			
		
			ret = srcBuf.readUInt64(ref ullCaptainRoleID);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;		
			uint NetUsed_szCaptainName=0;
			ret = srcBuf.readUInt32(ref NetUsed_szCaptainName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			if((int)NetUsed_szCaptainName > srcBuf.getLeftSize())
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			if((int)NetUsed_szCaptainName > szCaptainName.GetLength(0)){
				if((int)NetUsed_szCaptainName <= LENGTH_szCaptainName)
					szCaptainName = new byte[NetUsed_szCaptainName];
				else 
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			if(1 > NetUsed_szCaptainName)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			ret = srcBuf.readCString(ref szCaptainName,(int)NetUsed_szCaptainName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;
			if(szCaptainName[NetUsed_szCaptainName - 1] != 0)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			int tmpStringLen_szCaptainName = TdrTypeUtil.cstrlen(szCaptainName) +1;
			if(NetUsed_szCaptainName != tmpStringLen_szCaptainName)
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;			
		
			ret = srcBuf.readUInt16(ref wMemberCount);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;		
			// The count is checked against 200 before allocating, and the list is replaced by one
			// of exactly wMemberCount entries instead of refilling the 200-entry array.
			if(200 < wMemberCount)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			MemberList = new ulong[wMemberCount];
			for (int i0 = 0; i0 < wMemberCount; ++i0)
			{
				ret = srcBuf.readUInt64(ref MemberList[i0]);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;			
			}		
			ret = srcBuf.readUInt16(ref wGuildLogCount);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;		
			if(50 < wGuildLogCount)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			// Nodes are created in one pass and unpacked in a second; if a node fails, earlier
			// ones keep their decoded data and later ones stay freshly constructed.
			astGuildLogList = new GuildLogNode[wGuildLogCount];
			for (int i1 = 0; i1 < wGuildLogCount; ++i1)
			{
				astGuildLogList[i1] = new GuildLogNode ();
			}
			for (int i1 = 0; i1 < wGuildLogCount; ++i1)
			{
				ret = astGuildLogList[i1].unpack(ref srcBuf, cutVer);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;			
			}		
			ret = srcBuf.readUInt16(ref wApplyMemberCount);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;		
			// Applicants follow the member list pattern with a limit of 30, again replacing the
			// array with an exact-size one.
			if(30 < wApplyMemberCount)
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			ApplyMemberList = new ulong[wApplyMemberCount];
			for (int i2 = 0; i2 < wApplyMemberCount; ++i2)
			{
				ret = srcBuf.readUInt64(ref ApplyMemberList[i2]);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;			
			}		
			ret = srcBuf.readUInt32(ref dwVersion);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;		
			// A field newer than cutVer is not in the stream, so it is zeroed instead of keeping a
			// value from an earlier unpack; with cutVer 258 only dwRank is read among these four
			// and the other three become 0.
			if(VERSION_dwRank <= cutVer)
			{
				ret = srcBuf.readUInt32(ref dwRank);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;			
			}
			else
			{
				dwRank	 = 0;
			}
			if(VERSION_dwUpdateLivenessDate <= cutVer)
			{
				ret = srcBuf.readUInt32(ref dwUpdateLivenessDate);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;			
			}
			else
			{
				dwUpdateLivenessDate	 = 0;
			}
			if(VERSION_dwDailyLiveness <= cutVer)
			{
				ret = srcBuf.readUInt32(ref dwDailyLiveness);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;			
			}
			else
			{
				dwDailyLiveness	 = 0;
			}
			if(VERSION_dwPayLivenessCostDate <= cutVer)
			{
				ret = srcBuf.readUInt32(ref dwPayLivenessCostDate);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;			
			}
			else
			{
				dwPayLivenessCostDate	 = 0;
			}
			// Read at every cut version, matching pack, so it always sits between
			// dwPayLivenessCostDate and dwDailyLivenessCleanDate when those are present.
			ret = srcBuf.readInt32(ref iLastRewardRankTime);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR)
				return ret;		
			if(VERSION_dwDailyLivenessCleanDate <= cutVer)
			{
				ret = srcBuf.readUInt32(ref dwDailyLivenessCleanDate);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;			
			}
			else
			{
				dwDailyLivenessCleanDate	 = 0;
			}
			if(VERSION_dwPayWeeklyLivenessDate <= cutVer)
			{
				ret = srcBuf.readUInt32(ref dwPayWeeklyLivenessDate);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;			
			}
			else
			{
				dwPayWeeklyLivenessDate	 = 0;
			}
			if(VERSION_iLastAddLivenessTime <= cutVer)
			{
				ret = srcBuf.readInt32(ref iLastAddLivenessTime);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;			
			}
			else
			{
				iLastAddLivenessTime	 = 0;
			}
			// With the default cut version of 480 every gated field down to iResetLivenessTime is
			// read.
			if(VERSION_iGuildKey <= cutVer)
			{
				ret = srcBuf.readInt32(ref iGuildKey);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;			
			}
			else
			{
				iGuildKey	 = 0;
			}
			if(VERSION_iResetLivenessTime <= cutVer)
			{
				ret = srcBuf.readInt32(ref iResetLivenessTime);
				if(ret != TdrError.ErrorType.TDR_NO_ERROR)
					return ret;			
			}
			else
			{
				iResetLivenessTime	 = 0;
			}
			return ret;
		}
	}
}
