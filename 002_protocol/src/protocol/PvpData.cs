/*
 * Converts guild ranking messages to and from a versioned binary form through the TDR write and
 * read buffers. Every class follows the same path: the byte-array pack or unpack wraps the
 * caller's array in a buffer and delegates to the buffer overload. That overload normalizes the
 * version cap, then writes or reads each field in declaration order, stopping at the first
 * non-success error code. Strings travel as a 4-byte length, then the bytes, then a zero
 * terminator, and fields tagged with a later version are skipped when the cap is lower. The list
 * response nests rank entries by calling their buffer overloads on the same buffer with the same
 * cap, so pack and unpack must agree on field order and cap.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
	/// <summary>
	/// One guild's ranking row; the pack and unpack bodies below fix its wire order, which must not
	/// be rearranged without changing both sides together.
	/// </summary>
	public class CSGuildRankInfo : tsf4g_csharp_interface 
	{
		/// <summary>
		/// Allocating every string at full capacity lets pack measure the text with cstrlen and
		/// lets unpack reuse the array whenever the incoming length fits.
		/// </summary>
		public CSGuildRankInfo()
		{
			szName = new byte[LENGTH_szName];
			szCaptainName = new byte[LENGTH_szCaptainName];
			szCaptainHeadImgUrl = new byte[LENGTH_szCaptainHeadImgUrl];
		}

		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// The highest version this type knows; a cutVer of 0 or anything larger is replaced by
		/// this value before packing or unpacking.
		/// </summary>
		public static readonly uint CURRVERSION = 513;
		/// <summary>
		/// The two score fields exist on the wire only when the effective cutVer is at least 513;
		/// below that, pack omits them and unpack zeroes them.
		/// </summary>
		public static readonly uint VERSION_iPvpScore = 513;
		public static readonly uint VERSION_iFreeMovePvpScore = 513;
		/// <summary>
		/// Capacity including the terminator, so pack accepts at most 31 text bytes and unpack
		/// accepts a length prefix of at most 32.
		/// </summary>
		public static readonly uint LENGTH_szName = 32;
		public static readonly uint LENGTH_szCaptainName = 32;
		public static readonly uint LENGTH_szCaptainHeadImgUrl = 256;
		public UInt64 ullId;	//	版本1 行会ID
		public UInt16 wLevel;	///<   版本1 行会等级
		public UInt32 dwLiveness;	///<   版本1 行会积分(行会排名分数)
		public byte[] szName;	///<   版本1 行会名字
		public byte bBadge;	///<   版本1 行会徽章
		public UInt16 wMemberCount;	///<   版本1 当前行会人数
		public UInt32 dwMaxMemberNum;	///<   版本1 行会可容纳人数上限
		public UInt64 ullCaptainID;	///<   版本1 此行会的队长ID
		public byte[] szCaptainName;	///<   版本1 此行会的队长名字
		public byte[] szCaptainHeadImgUrl;	///<   版本1 此行会的队长头像
		public Int32 iPvpScore;	///<   版本513 行会PVP总分
		public Int32 iFreeMovePvpScore;	///<   版本513 行会PVP总分

		/// <summary>
		/// Returns success without touching any field; defaults come from the constructor.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		/// <summary>
		/// Wraps the caller's array and packs into it; usedSize receives the byte count written.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			// Null or empty arrays are rejected, as is a size larger than the array; a size equal
			// to the array length passes.
			if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = pack(ref destBuf, cutVer);

			if(ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				// buffer and usedSize are assigned only on success, so on any error the caller's
				// usedSize keeps its old value.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer )
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			// Example: cutVer 0 or 600 becomes 513, while cutVer 400 stays 400 and later drops
			// both score fields.
			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			//pack ullId
			ret = destBuf.writeUInt64(ullId);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//pack wLevel
			ret = destBuf.writeUInt16(wLevel);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//pack dwLiveness
			ret = destBuf.writeUInt32(dwLiveness);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//pack szName
			int tpos__szName = destBuf.getUsedSize();
			ret = destBuf.reserve( (int)(4));
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			int originPos__szName = destBuf.getUsedSize();
			int actualLen__szName=TdrTypeUtil.cstrlen(szName);
			// The check is >=, leaving one byte of the 32 for the terminator; a 32-byte run with
			// no zero is rejected here rather than truncated.
			if (actualLen__szName >= LENGTH_szName) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			ret = destBuf.writeCString(szName, actualLen__szName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			ret = destBuf.writeUInt8( (byte)('\0' ));
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			// Example: "abc" writes 3 bytes plus the zero, so originPos to usedSize spans 4 and 4
			// is back-filled as the length.
			int tlv_length_szName = destBuf.getUsedSize() - originPos__szName;
			// This overload writes at the saved offset, so the length lands before the string
			// bytes rather than after them.
			ret = destBuf.writeUInt32((uint)(tlv_length_szName), tpos__szName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//pack bBadge
			ret = destBuf.writeUInt8(bBadge);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//pack wMemberCount
			ret = destBuf.writeUInt16(wMemberCount);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//pack dwMaxMemberNum
			ret = destBuf.writeUInt32(dwMaxMemberNum);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//pack ullCaptainID
			ret = destBuf.writeUInt64(ullCaptainID);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//pack szCaptainName
			int tpos__szCaptainName = destBuf.getUsedSize();
			ret = destBuf.reserve( (int)(4));
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			int originPos__szCaptainName = destBuf.getUsedSize();
			int actualLen__szCaptainName=TdrTypeUtil.cstrlen(szCaptainName);
			if (actualLen__szCaptainName >= LENGTH_szCaptainName) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			ret = destBuf.writeCString(szCaptainName, actualLen__szCaptainName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			ret = destBuf.writeUInt8( (byte)('\0' ));
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			int tlv_length_szCaptainName = destBuf.getUsedSize() - originPos__szCaptainName;
			ret = destBuf.writeUInt32((uint)(tlv_length_szCaptainName), tpos__szCaptainName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//pack szCaptainHeadImgUrl
			int tpos__szCaptainHeadImgUrl = destBuf.getUsedSize();
			ret = destBuf.reserve( (int)(4));
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			int originPos__szCaptainHeadImgUrl = destBuf.getUsedSize();
			int actualLen__szCaptainHeadImgUrl=TdrTypeUtil.cstrlen(szCaptainHeadImgUrl);
			if (actualLen__szCaptainHeadImgUrl >= LENGTH_szCaptainHeadImgUrl) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			ret = destBuf.writeCString(szCaptainHeadImgUrl, actualLen__szCaptainHeadImgUrl);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			ret = destBuf.writeUInt8( (byte)('\0' ));
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			int tlv_length_szCaptainHeadImgUrl = destBuf.getUsedSize() - originPos__szCaptainHeadImgUrl;
			ret = destBuf.writeUInt32((uint)(tlv_length_szCaptainHeadImgUrl), tpos__szCaptainHeadImgUrl);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//pack iPvpScore  hostVersion:513
			if(VERSION_iPvpScore <= cutVer)
			{
			ret = destBuf.writeInt32(iPvpScore);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			}

			//pack iFreeMovePvpScore  hostVersion:513
			if(VERSION_iFreeMovePvpScore <= cutVer)
			{
			ret = destBuf.writeInt32(iFreeMovePvpScore);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			}

			// Size example at cap 513 with name "abc", captain name "xy" and an empty URL: 14
			// fixed bytes, 8 for the name, 15 for badge, counts and captain id, 7 and 5 for the
			// two strings, 8 for the scores, 57 in total.
			return ret;
		}

		/// <summary>
		/// Unlike pack, usedSize is set even when unpack fails, showing how far reading got before
		/// the error.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer  )
		{
			if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
			// The read buffer tracks its own position, so usedSize reflects bytes consumed through
			// the nested unpack calls.
			usedSize = srcBuf.getUsedSize();

			return ret;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer  )
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			// Same normalization as pack; both sides must use the same cap, or the score fields
			// will be misaligned.
			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			//unpack ullId
			ret = srcBuf.readUInt64(ref ullId);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//unpack wLevel
			ret = srcBuf.readUInt16(ref wLevel);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//unpack dwLiveness
			ret = srcBuf.readUInt32(ref dwLiveness);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//unpack szName
			uint tlv_length_szName=0;
			// The 4-byte prefix gives the string's length including its terminator, as written by
			// pack.
			ret = srcBuf.readUInt32(ref tlv_length_szName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			//check leftLen
			if ((int)tlv_length_szName > (int)srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			//cap check
			if ((int)tlv_length_szName > szName.GetLength(0))
			{
				if ((int)tlv_length_szName <= LENGTH_szName)
				{
					szName = new byte[tlv_length_szName];
				} else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			//min length check
			if (1 > tlv_length_szName) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			ret = srcBuf.readCString(ref szName, (int)tlv_length_szName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			// The last byte the prefix covers must be the terminator written by pack.
			if (szName[tlv_length_szName-1] != 0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			// The prefix must also equal cstrlen plus one, rejecting data whose measured string
			// length disagrees with the stated length.
			if (tlv_length_szName != TdrTypeUtil.cstrlen(szName) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;

			//unpack bBadge
			ret = srcBuf.readUInt8(ref bBadge);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//unpack wMemberCount
			ret = srcBuf.readUInt16(ref wMemberCount);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//unpack dwMaxMemberNum
			ret = srcBuf.readUInt32(ref dwMaxMemberNum);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//unpack ullCaptainID
			ret = srcBuf.readUInt64(ref ullCaptainID);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//unpack szCaptainName
			uint tlv_length_szCaptainName=0;
			ret = srcBuf.readUInt32(ref tlv_length_szCaptainName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			//check leftLen
			if ((int)tlv_length_szCaptainName > (int)srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			//cap check
			if ((int)tlv_length_szCaptainName > szCaptainName.GetLength(0))
			{
				if ((int)tlv_length_szCaptainName <= LENGTH_szCaptainName)
				{
					szCaptainName = new byte[tlv_length_szCaptainName];
				} else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			//min length check
			if (1 > tlv_length_szCaptainName) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			ret = srcBuf.readCString(ref szCaptainName, (int)tlv_length_szCaptainName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			if (szCaptainName[tlv_length_szCaptainName-1] != 0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			if (tlv_length_szCaptainName != TdrTypeUtil.cstrlen(szCaptainName) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;

			//unpack szCaptainHeadImgUrl
			uint tlv_length_szCaptainHeadImgUrl=0;
			ret = srcBuf.readUInt32(ref tlv_length_szCaptainHeadImgUrl);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			//check leftLen
			if ((int)tlv_length_szCaptainHeadImgUrl > (int)srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			//cap check
			if ((int)tlv_length_szCaptainHeadImgUrl > szCaptainHeadImgUrl.GetLength(0))
			{
				if ((int)tlv_length_szCaptainHeadImgUrl <= LENGTH_szCaptainHeadImgUrl)
				{
					szCaptainHeadImgUrl = new byte[tlv_length_szCaptainHeadImgUrl];
				} else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			//min length check
			if (1 > tlv_length_szCaptainHeadImgUrl) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			ret = srcBuf.readCString(ref szCaptainHeadImgUrl, (int)tlv_length_szCaptainHeadImgUrl);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			if (szCaptainHeadImgUrl[tlv_length_szCaptainHeadImgUrl-1] != 0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			if (tlv_length_szCaptainHeadImgUrl != TdrTypeUtil.cstrlen(szCaptainHeadImgUrl) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;

			//unpack iPvpScore  version:513
			if(VERSION_iPvpScore <= cutVer)
			{
			ret = srcBuf.readInt32(ref iPvpScore);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			}
			else
			{
			  // Older senders never wrote this field, so it is zeroed to avoid keeping a value
			  // from an earlier unpack into this object.
			  iPvpScore=0;
			}

			//unpack iFreeMovePvpScore  version:513
			if(VERSION_iFreeMovePvpScore <= cutVer)
			{
			ret = srcBuf.readInt32(ref iFreeMovePvpScore);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			}
			else
			{
			  iFreeMovePvpScore=0;
			}


			// On an early error, the fields read before the failure already hold new values and
			// later ones keep old ones.
			return ret;
		}
	} //CSGuildRankInfo



	/// <summary>
	/// Ranking list reply: a header, then iNum entries written back to back with no per-entry
	/// length.
	/// </summary>
	public class CSQueryGuildRankListRsp : tsf4g_csharp_interface 
	{
		public CSQueryGuildRankListRsp()
		{
			// Fifty entries are preallocated so a caller can fill up to 50 rows and set iNum
			// without allocating; unpack later replaces this array.
			astGuildList = new CSGuildRankInfo[50];
			for(int i = 0; i<50; ++i)
			{
				astGuildList[i] = new CSGuildRankInfo();
			}
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 513;
		/// <summary>
		/// chNotSort is on the wire only when the effective cap is at least 407; lower caps skip it
		/// and unpack sets it to 0.
		/// </summary>
		public static readonly uint VERSION_chNotSort = 407;
		public Int32 iEno;	///<   版本1 当前错误码
		public sbyte chFlag;	///<   版本1 当前排名分数配置标识，隔几小时换一个分数了，所以排序字段需要有个标识区分 0:显示总分 1:显示当前赛季排名
		public sbyte chNotSort;	///<   版本407 当前切换左右菜单会刷新order by, 导致所有玩家会跳动排名显示, 客户端机灵点直接每次取出分数再自行排序，再存服务器中间会掉落会变化
		public Int32 iNum;	///<   版本1 rank数量
		public CSGuildRankInfo[] astGuildList;	///<   版本1 排行列表最大数量

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			// The nested entries are written through this same buffer, so one usedSize covers the
			// header and all rows.
			TdrError.ErrorType ret = pack(ref destBuf, cutVer);

			if(ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer )
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			//pack iEno
			ret = destBuf.writeInt32(iEno);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//pack chFlag
			ret = destBuf.writeInt8(chFlag);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//pack chNotSort  hostVersion:407
			if(VERSION_chNotSort <= cutVer)
			{
			ret = destBuf.writeInt8(chNotSort);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			}

			//pack iNum
			ret = destBuf.writeInt32(iNum);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			// Counts below 0 or above 50 return an error code; 0 is allowed and packs only the
			// header.
			if (0 > iNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (50 < iNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			//pack astGuildList
			if (astGuildList.Length < iNum)
			{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			//pack astGuildList var_array 变长数组
			for (int i0 = 0; i0 < iNum; ++i0)
			{
				// Each entry receives the caller's cutVer, not this type's normalized one; the
				// entry normalizes it again against its own versions.
				ret = astGuildList[i0].pack(ref destBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}

			return ret;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer  )
		{
			if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
			// usedSize counts the header plus every entry read, up to the point of any failure.
			usedSize = srcBuf.getUsedSize();

			return ret;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer  )
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			//unpack iEno
			ret = srcBuf.readInt32(ref iEno);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//unpack chFlag
			ret = srcBuf.readInt8(ref chFlag);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//unpack chNotSort  version:407
			if(VERSION_chNotSort <= cutVer)
			{
			ret = srcBuf.readInt8(ref chNotSort);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			}
			else
			{
			  chNotSort=0;
			}

			//unpack iNum
			ret = srcBuf.readInt32(ref iNum);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			// The count is range-checked before allocation, so a corrupt count cannot size the
			// array beyond 50.
			if (0 > iNum)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (50 < iNum)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// A fresh array of exactly iNum new entries replaces the old list, so no row from an
			// earlier message survives; iNum 0 gives an empty array.
			astGuildList = new CSGuildRankInfo[iNum];
			for(int i = 0; i<iNum; ++i)
			{
				astGuildList[i] = new CSGuildRankInfo();
			}

			//unpack astGuildList var_array 变长数组

			for (int i0 = 0; i0 < iNum; ++i0)
			{
				// Entries are read in order from the shared buffer; a failure leaves earlier rows
				// filled and later ones at constructor defaults.
				ret = astGuildList[i0].unpack(ref srcBuf, cutVer);
				if (ret != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return ret;
				}
			}


			return ret;
		}
	} //CSQueryGuildRankListRsp




	/// <summary>
	/// One member's name and score in a guild ranking; with CURRVERSION 1, every cutVer normalizes
	/// to 1 and no field is version-gated.
	/// </summary>
	public class CSGuildRankDetail : tsf4g_csharp_interface 
	{
		public CSGuildRankDetail()
		{
			// Full-capacity name buffer, reused by unpack when the incoming length fits in 32
			// bytes.
			szMemberName = new byte[LENGTH_szMemberName];
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public static readonly uint LENGTH_szMemberName = 32;
		public UInt64 ullMemberId;	//	版本1 玩家id
		public byte[] szMemberName;	///<   版本1 玩家昵称
		public Int32 iRankScore;	///<   版本1 玩家分数

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = pack(ref destBuf, cutVer);

			if(ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer )
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			//pack ullMemberId
			ret = destBuf.writeUInt64(ullMemberId);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//pack szMemberName
			int tpos__szMemberName = destBuf.getUsedSize();
			ret = destBuf.reserve( (int)(4));
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			int originPos__szMemberName = destBuf.getUsedSize();
			int actualLen__szMemberName=TdrTypeUtil.cstrlen(szMemberName);
			// At most 31 name bytes are accepted, leaving room for the terminator inside the
			// 32-byte capacity.
			if (actualLen__szMemberName >= LENGTH_szMemberName) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			ret = destBuf.writeCString(szMemberName, actualLen__szMemberName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			ret = destBuf.writeUInt8( (byte)('\0' ));
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			// Example: "bob" gives a prefix of 4, so the record is 8 + 4 + 4 + 4 = 20 bytes.
			int tlv_length_szMemberName = destBuf.getUsedSize() - originPos__szMemberName;
			ret = destBuf.writeUInt32((uint)(tlv_length_szMemberName), tpos__szMemberName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//pack iRankScore
			ret = destBuf.writeInt32(iRankScore);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			return ret;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer  )
		{
			if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return ret;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer  )
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			//unpack ullMemberId
			ret = srcBuf.readUInt64(ref ullMemberId);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//unpack szMemberName
			uint tlv_length_szMemberName=0;
			ret = srcBuf.readUInt32(ref tlv_length_szMemberName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			//check leftLen
			if ((int)tlv_length_szMemberName > (int)srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			//cap check
			if ((int)tlv_length_szMemberName > szMemberName.GetLength(0))
			{
				if ((int)tlv_length_szMemberName <= LENGTH_szMemberName)
				{
					szMemberName = new byte[tlv_length_szMemberName];
				} else
				{
					return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
				}
			}
			//min length check
			if (1 > tlv_length_szMemberName) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			ret = srcBuf.readCString(ref szMemberName, (int)tlv_length_szMemberName);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
			// Both terminator checks mirror the guild string rules, so a prefix that disagrees
			// with the stored text fails as a length conflict.
			if (szMemberName[tlv_length_szMemberName-1] != 0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			if (tlv_length_szMemberName != TdrTypeUtil.cstrlen(szMemberName) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;

			//unpack iRankScore
			ret = srcBuf.readInt32(ref iRankScore);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;


			return ret;
		}
	} //CSGuildRankDetail




	/// <summary>
	/// Fixed-size request naming a guild and a score mode; the constructor has nothing to allocate
	/// because there are no arrays.
	/// </summary>
	public class CSQueryGuildRankDetailReq : tsf4g_csharp_interface 
	{
		public CSQueryGuildRankDetailReq()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public UInt64 ullId;	//	版本1 行会Id
		public sbyte chFlag;	///<   版本1 当前排名分数配置标识，隔几小时换一个分数了，所以排序字段需要有个标识区分 0:显示总分 1:显示当前赛季排名

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = pack(ref destBuf, cutVer);

			if(ret == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return ret;
		}

		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer )
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			//pack ullId
			ret = destBuf.writeUInt64(ullId);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//pack chFlag
			ret = destBuf.writeInt8(chFlag);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			return ret;
		}

		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer  )
		{
			if(null == buffer || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();

			return ret;
		}

		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer  )
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if(cutVer == 0 || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if(BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			//unpack ullId
			ret = srcBuf.readUInt64(ref ullId);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;

			//unpack chFlag
			ret = srcBuf.readInt8(ref chFlag);
			if(ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;


			// On success the whole 9-byte record has been consumed; a read error after ullId
			// leaves chFlag with its old value.
			return ret;
		}
	} //CSQueryGuildRankDetailReq


} // namespace protocol
