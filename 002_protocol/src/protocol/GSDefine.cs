/*
 * Serializes a group of request and response messages to and from byte buffers in a versioned
 * binary layout. For each type, the byte-array pack and unpack wrap the array in a TdrWriteBuf or
 * TdrReadBuf and call the buffer overload. That overload clamps cutVer into
 * BASEVERSION..CURRVERSION, then handles the fields in declaration order and stops at the first
 * error. Fields tagged with a VERSION_ constant are on the wire only once cutVer reaches that
 * value, so both sides must agree on cutVer. CSLbsReq sends an op byte that makes CSLbsReqData
 * pick which of its three members follows.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	/// <summary>
	/// Holds one member per selector value; only the member chosen by the caller's selector is
	/// constructed, packed or unpacked, and the other fields are left as they are.
	/// </summary>
	public class CSLbsReqData
	{
	public CSLbsReportReq stLbsReportReq;
	public CSLbsSwitchReq stLbsSwitchReq;
	public CSLbsSearchReq stLbsSearchReq;
		/// <summary>
		/// Maps selector 1, 2 and 3 to the report, switch and search members, creating each on
		/// first use so that unpack has an object to fill. Any other selector returns null, which
		/// the callers below treat as nothing to do and report as TDR_NO_ERROR.
		/// </summary>
		public tsf4g_csharp_interface select(long selector)
		{
			switch (selector)
			{
				case 1:
					if (null == stLbsReportReq)
					{
						stLbsReportReq = new CSLbsReportReq();
					}
					return stLbsReportReq;
				case 2:
					if (null == stLbsSwitchReq)
					{
						stLbsSwitchReq = new CSLbsSwitchReq();
					}
					return stLbsSwitchReq;
				case 3:
					if (null == stLbsSearchReq)
					{
						stLbsSearchReq = new CSLbsSearchReq();
					}
					return stLbsSearchReq;
			}
			return null;
		}
		
		/// <summary>
		/// With an unknown selector nothing is constructed and TDR_NO_ERROR is returned.
		/// </summary>
		public TdrError.ErrorType construct(long selector)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface o = select(selector);
			if(o != null)
			{
				return(o.construct());
			}
			return iRet;
		}
		/// <summary>
		/// Rejects an empty array or a size larger than the array, then packs into at most size
		/// bytes. buffer and usedSize are only updated on success, so after a failure usedSize
		/// keeps the caller's value.
		/// </summary>
		public TdrError.ErrorType pack(long selector, 
		ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( 0 == buffer.GetLength(0) || size > (buffer.GetLength(0)))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrWriteBuf srcBuf = new TdrWriteBuf( ref buffer, size);
			TdrError.ErrorType iRet = pack(selector, ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = srcBuf.getBeginPtr();
				usedSize = srcBuf.getUsedSize();
			}
			return iRet;
		}

		/// <summary>
		/// Example: cutVer 0 or 500 becomes CURRVERSION 357, while 200 stays 200 and is passed
		/// unchanged to the selected member.
		/// </summary>
		public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
		{
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface o = select(selector);
			if(o != null)
			{
				// If the selector matches no member, no bytes are written and the call still
				// succeeds.
				return(o.pack(ref destBuf, cutVer));
			}
			return  iRet;
		}

		/// <summary>
		/// Unlike pack, usedSize is set even when unpacking fails, so it tells how many bytes were
		/// consumed before the error.
		/// </summary>
		public TdrError.ErrorType unpack(long selector,
 		 	ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( 0 == buffer.GetLength(0) || size > (buffer.GetLength(0)))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrReadBuf destBuf = new TdrReadBuf( ref buffer, size);
			TdrError.ErrorType iRet = unpack(selector,ref destBuf, cutVer);
			usedSize = destBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// Clamps cutVer the same way pack does; the selected member is filled in place, so a later
		/// select with the same selector returns the unpacked data.
		/// </summary>
		public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
		{
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			tsf4g_csharp_interface o = select(selector);
			if(o != null)
			{
				return(o.unpack(ref srcBuf, cutVer));
			}
			return  iRet;
		}
		/// <summary>
		/// Version bounds used by the cutVer clamp in pack and unpack.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 357;
	}
	/// <summary>
	/// The wire form is one signed byte chOp, followed by the stData member that chOp selects. The
	/// constructor creates stData, so pack and unpack can call it without a null check.
	/// </summary>
	public class CSLbsReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public sbyte chOp;
		public CSLbsReqData stData;
		public CSLbsReq()
		{
			stData = new CSLbsReqData();
		}

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		/// <summary>
		/// Same wrapper pattern as the other types: the buffer is replaced and usedSize is set only
		/// when packing succeeds.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > (buffer.GetLength(0)))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrWriteBuf srcBuf = new TdrWriteBuf( ref buffer, size);
			TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = srcBuf.getBeginPtr();
				usedSize = srcBuf.getUsedSize();
			}
			return iRet;
		}

		/// <summary>
		/// cutVer is clamped to this type's range before it is handed to stData, which clamps it
		/// again against its own constants.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			do
			{
				// The op byte must be written before the data so that the reader knows which
				// member to decode next.
				iRet = destBuf.writeInt8(chOp);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				// chOp is widened to long and used as the selector. For a value outside 1..3, for
				// example -1, only the op byte is written.
				long stTdrSelectValue4begin = chOp;
				iRet = stData.pack(stTdrSelectValue4begin, ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
			}
			while(false);
			return iRet;
		}
		/// <summary>
		/// usedSize reports the bytes consumed even after a failed read.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > (buffer.GetLength(0)))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrReadBuf destBuf = new TdrReadBuf( ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref destBuf, cutVer);
			usedSize = destBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			do
			{
				// Reading chOp first fixes which stData member is filled. An op outside 1..3 ends
				// the message after this single byte.
				iRet = srcBuf.readInt8(ref chOp);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				long stTdrSelectValue4begin = chOp;
				iRet = stData.unpack(stTdrSelectValue4begin, ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
			}
			while(false);
			return iRet;
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 357;
	}
	/// <summary>
	/// A single 8-byte field. With CURRVERSION 1, any cutVer is clamped to 1, so the layout never
	/// varies.
	/// </summary>
	public class CSLbsDailyTimesReq : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public ulong ullReserve;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > (buffer.GetLength(0)))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrWriteBuf srcBuf = new TdrWriteBuf( ref buffer, size);
			TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = srcBuf.getBeginPtr();
				usedSize = srcBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			do
			{
				iRet = destBuf.writeUInt64(ullReserve);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
			}
			while(false);
			return iRet;
		}
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > (buffer.GetLength(0)))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrReadBuf destBuf = new TdrReadBuf( ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref destBuf, cutVer);
			usedSize = destBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			do
			{
				iRet = srcBuf.readUInt64(ref ullReserve);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
			}
			while(false);
			return iRet;
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
	}
	/// <summary>
	/// An error code (4 bytes) and two signed bytes are always present; the last three signed bytes
	/// exist only from version 375 on.
	/// </summary>
	public class CSLbsDailyTimesRes : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public int iEno;
		public sbyte chUsedTimes;
		public sbyte chTotalTimes;
		public sbyte chPlayerLevelCfg;
		public sbyte chPlayerTasksCfg;
		public sbyte chFinishedTasksNums;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > (buffer.GetLength(0)))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrWriteBuf srcBuf = new TdrWriteBuf( ref buffer, size);
			TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = srcBuf.getBeginPtr();
				usedSize = srcBuf.getUsedSize();
			}
			return iRet;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			do
			{
				iRet = destBuf.writeInt32(iEno);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				iRet = destBuf.writeInt8(chUsedTimes);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				iRet = destBuf.writeInt8(chTotalTimes);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				// Example: with cutVer 360 the message is 4+1+1 = 6 bytes; with cutVer 0 (clamped
				// to 375) all three gated bytes are added, giving 9 bytes.
				if (VERSION_chPlayerLevelCfg <= cutVer)
				{
					iRet = destBuf.writeInt8(chPlayerLevelCfg);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						break;
					}
				}
				if (VERSION_chPlayerTasksCfg <= cutVer)
				{
					iRet = destBuf.writeInt8(chPlayerTasksCfg);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						break;
					}
				}
				if (VERSION_chFinishedTasksNums <= cutVer)
				{
					iRet = destBuf.writeInt8(chFinishedTasksNums);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						break;
					}
				}
			}
			while(false);
			return iRet;
		}
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > (buffer.GetLength(0)))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrReadBuf destBuf = new TdrReadBuf( ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref destBuf, cutVer);
			usedSize = destBuf.getUsedSize();
			return iRet;
		}
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			do
			{
				iRet = srcBuf.readInt32(ref iEno);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				iRet = srcBuf.readInt8(ref chUsedTimes);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				iRet = srcBuf.readInt8(ref chTotalTimes);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				if (VERSION_chPlayerLevelCfg <= cutVer)
				{
					iRet = srcBuf.readInt8(ref chPlayerLevelCfg);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						break;
					}
				}
				else
				{
					// A field that is absent at this cutVer is reset to 0, so a reused instance
					// does not keep a value from an earlier, newer message.
					chPlayerLevelCfg = 0;
				}
				if (VERSION_chPlayerTasksCfg <= cutVer)
				{
					iRet = srcBuf.readInt8(ref chPlayerTasksCfg);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						break;
					}
				}
				else
				{
					chPlayerTasksCfg = 0;
				}
				if (VERSION_chFinishedTasksNums <= cutVer)
				{
					iRet = srcBuf.readInt8(ref chFinishedTasksNums);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						break;
					}
				}
				else
				{
					chFinishedTasksNums = 0;
				}
			}
			while(false);
			return iRet;
		}
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 375;
		public static readonly uint VERSION_chPlayerLevelCfg = 375;
		public static readonly uint VERSION_chPlayerTasksCfg = 375;
		public static readonly uint VERSION_chFinishedTasksNums = 375;
	}
	/// <summary>
	/// The constructor preallocates both string arrays at their LENGTH_ sizes, the weapon view and
	/// three item entries, so pack has every field available even if it was never filled.
	/// </summary>
	public class CSLbsRole : tsf4g_csharp_interface, IPackable, IUnpackable
	{
		public ulong ullRoleId;
		public byte[] szName;
		public byte[] szHeadImgUrl;
		public byte bPlatVip;
		public byte bGameVip;
		public int iLevel;
		public sbyte chGender;
		public uint dwCombatPower;
		public WeaponView stMainHand;
		public int iDistance;
		public byte bShakeFlag;
		public byte bChatFlag;
		public int iCount;
		public ItemNode[] astItemList;
		public CSLbsRole()
		{
			// 32 and 256 match LENGTH_szName and LENGTH_szHeadImgUrl, the largest string sizes
			// including the terminating zero.
			szName = new byte[32];
			szHeadImgUrl = new byte[256];
			stMainHand = new WeaponView();
			astItemList = new ItemNode[3];
			for(int i = 0;i < 3;++i)
			{
				astItemList[i] = new ItemNode();
			}
		}


		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > (buffer.GetLength(0)))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrWriteBuf srcBuf = new TdrWriteBuf( ref buffer, size);
			TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = srcBuf.getBeginPtr();
				usedSize = srcBuf.getUsedSize();
			}
			return iRet;
		}

		/// <summary>
		/// After the clamp, cutVer is also passed to stMainHand and the item entries, so nested
		/// types are written for the same version.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			do
			{
				iRet = destBuf.writeUInt64(ullRoleId);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				// Length-prefixed string: the current position is saved and 4 bytes are reserved,
				// then the string and a zero byte are written, and the byte count is filled in at
				// the saved position. Example: "abc" gives length 3, writes 4 bytes and stores
				// prefix 4.
				int stTdrWritePos4szName = (int)destBuf.getUsedSize();
				iRet = destBuf.reserve(4);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				int stTdrWriteBegin4szName = (int)destBuf.getUsedSize();
				int stTdrWriteLen4szName = (int)TdrTypeUtil.cstrlen(szName);
				// The string length must stay below 32, so that the string and its zero fit the
				// 32-byte limit that unpack enforces. This error returns at once instead of
				// breaking out.
				if ( stTdrWriteLen4szName >= (int)LENGTH_szName )
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; 
				}
				iRet = destBuf.writeCString(szName, stTdrWriteLen4szName);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				// The terminating zero is counted in the prefix, which is why unpack requires
				// count = cstrlen + 1.
				iRet = destBuf.writeUInt8((byte)0);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				uint stTdrCount4szName = (uint)(destBuf.getUsedSize()-stTdrWriteBegin4szName);
				iRet = destBuf.writeUInt32(stTdrCount4szName, stTdrWritePos4szName);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				int stTdrWritePos4szHeadImgUrl = (int)destBuf.getUsedSize();
				iRet = destBuf.reserve(4);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				int stTdrWriteBegin4szHeadImgUrl = (int)destBuf.getUsedSize();
				// Same prefix scheme as szName, with a limit of 255 bytes plus the zero.
				int stTdrWriteLen4szHeadImgUrl = (int)TdrTypeUtil.cstrlen(szHeadImgUrl);
				if ( stTdrWriteLen4szHeadImgUrl >= (int)LENGTH_szHeadImgUrl )
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; 
				}
				iRet = destBuf.writeCString(szHeadImgUrl, stTdrWriteLen4szHeadImgUrl);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				iRet = destBuf.writeUInt8((byte)0);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				uint stTdrCount4szHeadImgUrl = (uint)(destBuf.getUsedSize()-stTdrWriteBegin4szHeadImgUrl);
				iRet = destBuf.writeUInt32(stTdrCount4szHeadImgUrl, stTdrWritePos4szHeadImgUrl);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				iRet = destBuf.writeUInt8(bPlatVip);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				iRet = destBuf.writeUInt8(bGameVip);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				iRet = destBuf.writeInt32(iLevel);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				iRet = destBuf.writeInt8(chGender);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				iRet = destBuf.writeUInt32(dwCombatPower);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				// The nested weapon view is written inline with no length prefix, so the reader
				// must decode it with the same cutVer to stay aligned.
				iRet = stMainHand.pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				iRet = destBuf.writeInt32(iDistance);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				// Wire order follows the declarations, not the version numbers. At cutVer 358 only
				// iCount and the items are added; at 360 bChatFlag also appears; at 364 and later
				// bShakeFlag comes before it.
				if (VERSION_bShakeFlag <= cutVer)
				{
					iRet = destBuf.writeUInt8(bShakeFlag);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						break;
					}
				}
				if (VERSION_bChatFlag <= cutVer)
				{
					iRet = destBuf.writeUInt8(bChatFlag);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						break;
					}
				}
				if (VERSION_iCount <= cutVer)
				{
					iRet = destBuf.writeInt32(iCount);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						break;
					}
				}
				if (VERSION_astItemList <= cutVer)
				{
					// iCount must be 0..3 and no larger than the array. Only the first iCount
					// entries are written, with no per-item prefix, so the reader learns the item
					// count from iCount alone.
					if ( 0 > iCount )
					{
						return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE; 
					}
					if ( 3 < iCount )
					{
						return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT; 
					}
					if ( astItemList.Length < iCount )
					{
						return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT; 
					}
					// A break here only leaves the for loop; the check that follows carries the
					// error out of the do-while.
					for (int stTdrI = 0; stTdrI < (int)iCount; ++stTdrI)
					{
						iRet = astItemList[stTdrI].pack(ref destBuf, cutVer);
						if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
						{
							break;
						}
					}
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						break;
					}
				}
			}
			while(false);
			return iRet;
		}
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if ( null == buffer || 0 == buffer.GetLength(0) || size > (buffer.GetLength(0)))
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			TdrReadBuf destBuf = new TdrReadBuf( ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref destBuf, cutVer);
			usedSize = destBuf.getUsedSize();
			return iRet;
		}
		/// <summary>
		/// Reads in the same order pack writes. Each string goes through the checks described at
		/// its read, and each gated field is either read or reset.
		/// </summary>
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (cutVer == 0 || CURRVERSION < cutVer)
				cutVer = CURRVERSION;
			if (BASEVERSION > cutVer)
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			do
			{
				iRet = srcBuf.readUInt64(ref ullRoleId);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				// The 4-byte count must fit in the bytes left and lie between 1 and LENGTH_szName.
				// The last byte read must be zero, and cstrlen must equal count - 1. Example:
				// count 4 with bytes "abc" and a zero passes; "a", zero, "c", zero fails with
				// TDR_ERR_STR_LEN_CONFLICT.
				uint stTdrCurrentLen4szName = 0;
				iRet = srcBuf.readUInt32(ref stTdrCurrentLen4szName);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				if ( (int)stTdrCurrentLen4szName > srcBuf.getLeftSize() )
				{
					return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
				}
				// The array is only replaced when the incoming count exceeds its current length,
				// and then with exactly count bytes. After a short name, the next longer one
				// reallocates again.
				if ( (int)stTdrCurrentLen4szName > szName.GetLength(0) )
				{
					if ( stTdrCurrentLen4szName <= LENGTH_szName )
					{
						szName = new byte[stTdrCurrentLen4szName];
					}	
					else
					{
						return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; 
					}
				}
				if ( 1 > stTdrCurrentLen4szName )
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL; 
				}
				iRet = srcBuf.readCString(ref szName, (int)stTdrCurrentLen4szName);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				if (szName[stTdrCurrentLen4szName-1] != 0)
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
				}
				int stTdrstrLen4szName = (int)TdrTypeUtil.cstrlen(szName);
				if (stTdrCurrentLen4szName != stTdrstrLen4szName + 1 )
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; 
				}
				// Same validation as szName, with LENGTH_szHeadImgUrl as the upper bound.
				uint stTdrCurrentLen4szHeadImgUrl = 0;
				iRet = srcBuf.readUInt32(ref stTdrCurrentLen4szHeadImgUrl);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				if ( (int)stTdrCurrentLen4szHeadImgUrl > srcBuf.getLeftSize() )
				{
					return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
				}
				if ( (int)stTdrCurrentLen4szHeadImgUrl > szHeadImgUrl.GetLength(0) )
				{
					if ( stTdrCurrentLen4szHeadImgUrl <= LENGTH_szHeadImgUrl )
					{
						szHeadImgUrl = new byte[stTdrCurrentLen4szHeadImgUrl];
					}	
					else
					{
						return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; 
					}
				}
				if ( 1 > stTdrCurrentLen4szHeadImgUrl )
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL; 
				}
				iRet = srcBuf.readCString(ref szHeadImgUrl, (int)stTdrCurrentLen4szHeadImgUrl);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				if (szHeadImgUrl[stTdrCurrentLen4szHeadImgUrl-1] != 0)
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
				}
				int stTdrstrLen4szHeadImgUrl = (int)TdrTypeUtil.cstrlen(szHeadImgUrl);
				if (stTdrCurrentLen4szHeadImgUrl != stTdrstrLen4szHeadImgUrl + 1 )
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; 
				}
				iRet = srcBuf.readUInt8(ref bPlatVip);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				iRet = srcBuf.readUInt8(ref bGameVip);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				iRet = srcBuf.readInt32(ref iLevel);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				iRet = srcBuf.readInt8(ref chGender);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				iRet = srcBuf.readUInt32(ref dwCombatPower);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				// The weapon view is decoded in place into the existing stMainHand object.
				iRet = stMainHand.unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				iRet = srcBuf.readInt32(ref iDistance);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					break;
				}
				if (VERSION_bShakeFlag <= cutVer)
				{
					iRet = srcBuf.readUInt8(ref bShakeFlag);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						break;
					}
				}
				else
				{
					bShakeFlag = 0;
				}
				if (VERSION_bChatFlag <= cutVer)
				{
					iRet = srcBuf.readUInt8(ref bChatFlag);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						break;
					}
				}
				else
				{
					bChatFlag = 0;
				}
				// When cutVer is below VERSION_iCount, iCount is set to 0 so that the count checks
				// below see a defined value.
				if (VERSION_iCount <= cutVer)
				{
					iRet = srcBuf.readInt32(ref iCount);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						break;
					}
				}
				else
				{
					iCount = 0;
				}
				if (VERSION_astItemList <= cutVer)
				{
					if ( 0 > iCount )
					{
						return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE; 
					}
					if ( 3 < iCount )
					{
						return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT; 
					}
					// The item array is rebuilt with exactly iCount fresh entries, so after unpack
					// astItemList.Length equals iCount. The pack check against astItemList.Length
					// relies on this when the object is packed again.
					astItemList = new ItemNode[iCount];
					for(int i = 0;i < iCount;++i)
					{
						astItemList[i] = new ItemNode();
					}

					for (int stTdrI = 0; stTdrI < iCount; ++stTdrI)
					{
						iRet = astItemList[stTdrI].unpack(ref srcBuf, cutVer);
						if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
						{
							break;
						}
					}
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						break;
					}
				}
				else
				{
					if ( 0 > this.iCount )
					{
						return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE; 
					}
					if ( 3 < this.iCount )
					{
						return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT; 
					}
					for (int stTdrI = 0; stTdrI < this.iCount; ++stTdrI)
					{
						iRet = this.astItemList[stTdrI].construct();
						if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
						{
							break;
						}
					}
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						break;
					}
				}
			}
			while(false);
			return iRet;
		}
		/// <summary>
		/// CURRVERSION 510 is the clamp target for cutVer 0. The LENGTH_ values bound the string
		/// byte counts, terminator included, on both pack and unpack.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 510;
		public static readonly uint VERSION_bShakeFlag = 364;
		public static readonly uint VERSION_bChatFlag = 359;
		public static readonly uint VERSION_iCount = 357;
		public static readonly uint VERSION_astItemList = 357;
		public static readonly uint LENGTH_szName = 32;
		public static readonly uint LENGTH_szHeadImgUrl = 256;
	}
}
