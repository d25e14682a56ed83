/*
 * Defines five message records for multiplayer PvE results: the mail list, the end-of-match notify
 * and its nested NPC kill list, plus per-weapon and per-skill stats. Each class writes its fields
 * in a fixed order to a TdrWriteBuf and reads them back in the same order from a TdrReadBuf. The
 * byte-array overloads only wrap a raw buffer around the buffer-based overloads. Nested records
 * are packed by handing them the same buffer and the caller's cutVer, and each one clamps that
 * version against its own limits. Fields with a VERSION_ constant are written and read only when
 * cutVer reaches that version, and nothing in the stream records which were included. Pack and
 * unpack must therefore be called with the same cutVer.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	/// <summary>
	/// Count-prefixed list of up to 32 MultiPveSysDataItem entries; the wire form is an int32 count
	/// followed by that many items, each packed in turn.
	/// </summary>
	public class MultiPveMailData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
	{
		/// <summary>
		/// Number of leading entries of astPveSysMailList that are serialized; pack and unpack both
		/// require 0..32, and pack also requires it not to exceed the array's current length.
		/// </summary>
		public int  iItemCnt;
		public MultiPveSysDataItem[]  astPveSysMailList;
		
		public MultiPveMailData()
		{
			// Preallocates all 32 slots so a caller can fill entries and set iItemCnt without
			// allocating; unpack later replaces this array with one sized exactly to the received
			// count.
			astPveSysMailList = new MultiPveSysDataItem[32];
			for (int i = 0;i<32; ++i)
			{
				astPveSysMailList[i] = new MultiPveSysDataItem();
			}
		}
		/// <summary>
		/// Both versions are 1, so after clamping every cutVer passed in becomes 1 for this type.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		
		
		/// <summary>
		/// Rejects a null or empty buffer or a size larger than the array; buffer and usedSize are
		/// written back only on success, so after an error usedSize keeps the caller's value.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrWriteBuf writeBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = pack(ref writeBuf, cutVer);
		
			if(TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = writeBuf.getBeginPtr();
				usedSize = writeBuf.getUsedSize();
			}
		
			return ret;
		}
		
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			
			// A cutVer of 0 means "latest", and anything above CURRVERSION is capped: passing 0 or
			// 5 here both give 1.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			
			// The count is written before it is range-checked, so a failing check still leaves
			// these bytes in destBuf; callers must treat the buffer as unusable after any error.
			ret = destBuf.writeInt32((int)(iItemCnt));
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			

			if (0 > iItemCnt)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (32 < iItemCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Catches a count larger than the array, e.g. after unpacking 3 items the array has
			// length 3, and then setting iItemCnt to 5 makes pack fail here.
			if (astPveSysMailList.Length < iItemCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			
			// Only the first iItemCnt entries are written; later slots are ignored even if filled.
			for (int i = 0;i < iItemCnt; ++i)
			{
				ret = astPveSysMailList[i].pack(ref destBuf, cutVer);
				if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
				{	
					return ret;
				}
			}
			

			
			return ret;
		}
		
		
		/// <summary>
		/// Unlike pack, usedSize is set even when unpacking fails, so it reports how far reading
		/// got.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrReadBuf readBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = unpack(ref readBuf, cutVer);
			usedSize = readBuf.getUsedSize();
			
			return ret;
		}
		
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			
			// The count is read straight into the field, so on a later error the object is left
			// half-updated.
			ret = srcBuf.readInt32(ref iItemCnt);
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			

			if (0 > iItemCnt)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (32 < iItemCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Allocates exactly iItemCnt fresh items before reading them; a count of 0 leaves an
			// empty array.
			astPveSysMailList = new MultiPveSysDataItem[iItemCnt];
			for (int i = 0;i < iItemCnt; ++i)
			{
				astPveSysMailList[i] = new MultiPveSysDataItem();
			}

			
			for (int i = 0;i < iItemCnt; ++i)
			{
				ret = astPveSysMailList[i].unpack(ref srcBuf, cutVer);
				if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
				{	
					return ret;
				}
			}
			

			
			return ret;
		}
	}

	/// <summary>
	/// Count-prefixed list of up to 150 KeyValueWord pairs, with the same layout and checks as the
	/// mail list: an int32 count, then that many packed pairs.
	/// </summary>
	public class PlayerKillNpcList : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
	{
		public int  iCnt;
		public KeyValueWord[]  astKeyValue;
		
		public PlayerKillNpcList()
		{
			// Preallocates all 150 slots; unpack replaces the array with one of exactly iCnt
			// entries.
			astKeyValue = new KeyValueWord[150];
			for (int i = 0;i<150; ++i)
			{
				astKeyValue[i] = new KeyValueWord();
			}
		}
		/// <summary>
		/// Fixed at version 1, so even the cutVer of 604 handed down from MultiPveEndNotify clamps
		/// to 1 here.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		
		
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrWriteBuf writeBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = pack(ref writeBuf, cutVer);
		
			if(TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = writeBuf.getBeginPtr();
				usedSize = writeBuf.getUsedSize();
			}
		
			return ret;
		}
		
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			
			// As with the mail list, the count goes into the buffer before the 0..150 and
			// array-length checks run.
			ret = destBuf.writeInt32((int)(iCnt));
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			

			if (0 > iCnt)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (150 < iCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			if (astKeyValue.Length < iCnt)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}

			
			for (int i = 0;i < iCnt; ++i)
			{
				ret = astKeyValue[i].pack(ref destBuf, cutVer);
				if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
				{	
					return ret;
				}
			}
			

			
			return ret;
		}
		
		
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrReadBuf readBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = unpack(ref readBuf, cutVer);
			usedSize = readBuf.getUsedSize();
			
			return ret;
		}
		
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			
			ret = srcBuf.readInt32(ref iCnt);
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			

			if (0 > iCnt)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}

			if (150 < iCnt)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}

			// Replaces the preallocated array, so after unpacking, astKeyValue.Length equals iCnt
			// and a later pack with a larger iCnt returns TDR_ERR_VAR_ARRAY_CONFLICT.
			astKeyValue = new KeyValueWord[iCnt];
			for (int i = 0;i < iCnt; ++i)
			{
				astKeyValue[i] = new KeyValueWord();
			}

			
			for (int i = 0;i < iCnt; ++i)
			{
				ret = astKeyValue[i].unpack(ref srcBuf, cutVer);
				if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
				{	
					return ret;
				}
			}
			

			
			return ret;
		}
	}

	/// <summary>
	/// End-of-match notification: eight fixed fields (a uint64 role id and seven int32 values),
	/// then version-gated extras: a team member count and that many uint64 role ids from version
	/// 259, a byte from 451, and a uint32 plus the nested kill list from 604.
	/// </summary>
	public class MultiPveEndNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
	{
		public ulong  ullRoleId;
		public int  iMapID;
		public int  iResult;
		public int  iNo;
		public int  iMode;
		public int  iScore;
		public int  iTotalScore;
		public int  iKillBossCount;
		public int  iTeamMemberNum;
		/// <summary>
		/// Only the first iTeamMemberNum entries are serialized, and that count must stay within
		/// 0..10.
		/// </summary>
		public ulong[]  TeamMemberRoleIDs;
		public byte  bNegativeBattleTimes;
		public uint  dwTotalDamage;
		public PlayerKillNpcList stPlayerKillNpcList;
		
		public MultiPveEndNotify()
		{
			// Preallocates the ten role-id slots; unpack replaces the array with one of exactly
			// iTeamMemberNum entries when version 259 fields are present.
			TeamMemberRoleIDs = new ulong[10];
			stPlayerKillNpcList = new PlayerKillNpcList();
		}
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Worked example: cutVer 300 writes the fixed fields plus the count and role ids; 451 adds
		/// bNegativeBattleTimes; 604 or 0 adds dwTotalDamage and the kill list.
		/// </summary>
		public static readonly uint CURRVERSION = 604;
		public static readonly uint VERSION_iTeamMemberNum = 259; 
		public static readonly uint VERSION_TeamMemberRoleIDs = 259; 
		public static readonly uint VERSION_bNegativeBattleTimes = 451; 
		public static readonly uint VERSION_dwTotalDamage = 604; 
		public static readonly uint VERSION_stPlayerKillNpcList = 604; 
		
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			
			return ret;
		}
		
		
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrWriteBuf writeBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = pack(ref writeBuf, cutVer);
		
			if(TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = writeBuf.getBeginPtr();
				usedSize = writeBuf.getUsedSize();
			}
		
			return ret;
		}
		
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;;
			}
			
			
			ret = destBuf.writeUInt64((ulong)(ullRoleId));
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt32((int)(iMapID));
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt32((int)(iResult));
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt32((int)(iNo));
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt32((int)(iMode));
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt32((int)(iScore));
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt32((int)(iTotalScore));
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt32((int)(iKillBossCount));
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			

			// The count and the role ids share version 259, so the count is always in the stream
			// whenever the ids are.
			if (VERSION_iTeamMemberNum <= cutVer)
			{
				ret = destBuf.writeInt32((int)(iTeamMemberNum));
				if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			

			if (VERSION_TeamMemberRoleIDs <= cutVer)
			{
				// These checks follow the count write, so a bad count still leaves its four bytes
				// in destBuf before the error returns.
				if (0 > iTeamMemberNum)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}

				if (10 < iTeamMemberNum)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

				if (TeamMemberRoleIDs.Length < iTeamMemberNum)
				{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}

				
				for (int i = 0;i < iTeamMemberNum; ++i)
				{
					ret = destBuf.writeUInt64((ulong)(TeamMemberRoleIDs[i]));
					if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
					{	
						return ret;
					}
				}
			}
			

			if (VERSION_bNegativeBattleTimes <= cutVer)
			{
				ret = destBuf.writeUInt8((byte)(bNegativeBattleTimes));
				if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			

			if (VERSION_dwTotalDamage <= cutVer)
			{
				ret = destBuf.writeUInt32((uint)(dwTotalDamage));
				if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			

			if (VERSION_stPlayerKillNpcList <= cutVer)
			{
				// The nested list gets this cutVer unchanged and clamps it to its own CURRVERSION
				// of 1.
				ret = stPlayerKillNpcList.pack(ref destBuf, cutVer);
				if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			return ret;
		}
		
		
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrReadBuf readBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = unpack(ref readBuf, cutVer);
			usedSize = readBuf.getUsedSize();
			
			return ret;
		}
		
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;;
			}
			
			
			// Reads mirror the pack order exactly; any change to the write sequence must be made
			// here too or every later field shifts.
			ret = srcBuf.readUInt64(ref ullRoleId);
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iMapID);
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iResult);
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iNo);
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iMode);
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iScore);
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iTotalScore);
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iKillBossCount);
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			

			if (VERSION_iTeamMemberNum <= cutVer)
			{
				ret = srcBuf.readInt32(ref iTeamMemberNum);
				if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				// For streams older than 259 the count is forced to 0, so the range checks in the
				// else branch below always pass.
				iTeamMemberNum = 0;
			}
			

			if (VERSION_TeamMemberRoleIDs <= cutVer)
			{
				if (0 > iTeamMemberNum)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}

				if (10 < iTeamMemberNum)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

				// Reallocated to the exact count, so a 0 count leaves an empty array; the
				// older-version branch leaves the previous array in place.
				TeamMemberRoleIDs = new ulong[iTeamMemberNum];

				for (int i = 0;i < iTeamMemberNum; ++i)
				{
					ret = srcBuf.readUInt64(ref TeamMemberRoleIDs[i]);
					if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
					{	
						return ret;
					}
				}
			}
			else
			{
				if (0 > iTeamMemberNum)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}

				if (10 < iTeamMemberNum)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
			}
			
			if (VERSION_bNegativeBattleTimes <= cutVer)
			{
				ret = srcBuf.readUInt8(ref bNegativeBattleTimes);
				if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				// Fields absent at the negotiated version are reset to zero rather than keeping
				// values from an earlier unpack.
				bNegativeBattleTimes  =  0;
			}
			

			if (VERSION_dwTotalDamage <= cutVer)
			{
				ret = srcBuf.readUInt32(ref dwTotalDamage);
				if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				dwTotalDamage  =  0;
			}
			

			if (VERSION_stPlayerKillNpcList <= cutVer)
			{
				ret = stPlayerKillNpcList.unpack(ref srcBuf, cutVer);
				if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				// When the list is absent its construct() is called, which only returns success,
				// so stPlayerKillNpcList keeps whatever it held before.
				ret = stPlayerKillNpcList.construct();
				if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			return ret;
		}
	}

	/// <summary>
	/// Per-weapon stats: three int32 values, then a signed byte flag from version 608 onward.
	/// </summary>
	public class WeaponBattleInfo : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
	{
		public int  iWeaponID;
		public int  iKillCnt;
		public int  iHeadShotCnt;
		public sbyte  chUsed;
		
		public WeaponBattleInfo()
		{
		}
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Because CURRVERSION is 608, a cutVer of 0 includes chUsed, while 604 writes only the
		/// three int32 values.
		/// </summary>
		public static readonly uint CURRVERSION = 608;
		public static readonly uint VERSION_chUsed = 608; 
		
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		
		
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrWriteBuf writeBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = pack(ref writeBuf, cutVer);
		
			if(TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = writeBuf.getBeginPtr();
				usedSize = writeBuf.getUsedSize();
			}
		
			return ret;
		}
		
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			
			ret = destBuf.writeInt32((int)(iWeaponID));
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt32((int)(iKillCnt));
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt32((int)(iHeadShotCnt));
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			

			// With cutVer 600 this block is skipped and the record is just the three int32 values;
			// unpack then sets chUsed to 0.
			if (VERSION_chUsed <= cutVer)
			{
				// Written as a signed 8-bit value to match sbyte; the reader uses readInt8, so
				// both sides must keep the same signedness.
				ret = destBuf.writeInt8((sbyte)(chUsed));
				if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			
			return ret;
		}
		
		
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrReadBuf readBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = unpack(ref readBuf, cutVer);
			usedSize = readBuf.getUsedSize();
			
			return ret;
		}
		
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			
			ret = srcBuf.readInt32(ref iWeaponID);
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iKillCnt);
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iHeadShotCnt);
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			

			if (VERSION_chUsed <= cutVer)
			{
				// Must stay gated on the same version as the write above, or a reader at a lower
				// cutVer would consume a byte that belongs to the next record.
				ret = srcBuf.readInt8(ref chUsed);
				if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}
			else
			{
				chUsed  =  0;
			}
			
			return ret;
		}
	}

	/// <summary>
	/// Per-skill usage record with three int32 fields in fixed order and no version-gated members,
	/// so every cutVer produces the same layout.
	/// </summary>
	public class SkillData : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable 
	{
		public int  iSkillId;
		public int  iResId;
		public int  iUsedCnt;
		
		public SkillData()
		{
		}
		public static readonly uint BASEVERSION = 1;
		/// <summary>
		/// Only version 1 exists, so the clamp always yields 1 and there are no optional fields to
		/// gate.
		/// </summary>
		public static readonly uint CURRVERSION = 1;
		
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			return ret;
		}
		
		
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrWriteBuf writeBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType ret = pack(ref writeBuf, cutVer);
		
			if(TdrError.ErrorType.TDR_NO_ERROR == ret)
			{
				buffer = writeBuf.getBeginPtr();
				usedSize = writeBuf.getUsedSize();
			}
		
			return ret;
		}
		
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			
			ret = destBuf.writeInt32((int)(iSkillId));
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt32((int)(iResId));
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = destBuf.writeInt32((int)(iUsedCnt));
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			return ret;
		}
		
		
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0)) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
		
			TdrReadBuf readBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType ret = unpack(ref readBuf, cutVer);
			usedSize = readBuf.getUsedSize();
			
			return ret;
		}
		
		
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
			
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			
			// Read order must match the pack order above (skill id, resource id, use count), since
			// the stream carries no field tags.
			ret = srcBuf.readInt32(ref iSkillId);
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iResId);
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			ret = srcBuf.readInt32(ref iUsedCnt);
			if ( TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}
			
			return ret;
		}
	}

}
