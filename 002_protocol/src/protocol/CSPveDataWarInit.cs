/*
 * Serializes three record types to and from a sequential binary stream through TDR write and read
 * buffers, one field after another in a fixed order with no tags. Each type offers a byte-array
 * pack and unpack that wrap the array in a buffer and call the buffer-based overload. That
 * overload first normalizes the requested cut version, then writes or reads the fields. Fields
 * added after the base layout are written or read only when the cut version reaches their VERSION_
 * constant, and unpack resets the gated scalar fields to 0 when the stream predates them. The
 * response record nests PveItem lists whose lengths come from count fields written just before
 * them, and it passes its own cut version down to every nested record.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
	/// <summary>
	/// A pair of 32-bit values with a single layout version. Every cut version collapses to 1, so
	/// both fields are always on the wire.
	/// </summary>
	public class PveItem:tsf4g_csharp_interface, IPackable, IUnpackable 	
	{
		public int		iResId;	//战局中获得道具的ResID
		public int		iResNum;	//战局中获得道具的数量

		public PveItem()				{
		}

		/// <summary>
		/// BASEVERSION is the lowest cut version accepted and CURRVERSION the highest. With both at
		/// 1, a caller's version such as 447 is clamped down to 1 rather than rejected.
		/// </summary>
		public static readonly uint			BASEVERSION = 1;
		public static readonly uint			CURRVERSION = 1;

		/// <summary>
		/// Returns success without touching the fields. When the containing record unpacks a stream
		/// that lacks an item list, it calls this instead of reading.
		/// </summary>
		public TdrError.ErrorType construct()		{
			var iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
			return iRet;
		}
		/*量版序列化*/
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)		{
			// Rejects a null or empty array and a size larger than the array. A size equal to the
			// array length passes this check, and so does zero with a non-empty array.
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				// The caller's array reference and usedSize are updated only on success. On any
				// error both keep their previous values.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			
			// A cut version of 0 means the latest layout, and any version above CURRVERSION is
			// lowered to it, so a newer peer's version never reaches the field gates.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			// Fields go out in declaration order with no tags, so unpack must read them in exactly
			// this order. Swapping these two writes would swap the values on the receiving side.
			iRet = destBuf.writeInt32(iResId);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = destBuf.writeInt32(iResNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			return iRet;
		}
		/* 反序列化版本 */
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// Unlike pack, this sets usedSize even when unpack fails, giving the read buffer's
			// used size at the point it stopped.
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
			
			// Reads overwrite the fields in place. If the second read fails, iResId already holds
			// the newly read value while iResNum keeps its old one.
			iRet = srcBuf.readInt32(ref iResId);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iResNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			return iRet;
		}
		
		
	}

	/// <summary>
	/// The layout grew over versions. The first six scalars and the team list exist from version 1;
	/// the item counts, both item lists and the blessing info from 211; and the speed rate from
	/// 290.
	/// </summary>
	public class CSMultiPveRelayRsp:tsf4g_csharp_interface, IPackable, IUnpackable 	
	{
		public int		iMapID;	//地图Id
		public int		iLevel;	//npc关卡等级
		public ushort		wCharacterId;	//职业Id
		public int		iTeamNum;	//所在队伍
		public int		iCountDownTime;	//倒计时
		public int		iPlayerCount;	//玩家数量	
		
		/// <summary>
		/// Only the first iPlayerCount entries are packed, and unpack replaces the array with one
		/// of exactly iPlayerCount entries.
		/// </summary>
		public TeamCoverInfo[] 		astTeamCoverInfoList;	//队伍员出场列表
		
		/// <summary>
		/// Count prefix for astUsedItemList, which must be 0 to 3 when packed at cut version 211 or
		/// later.
		/// </summary>
		public int		iUsedItemCnt = 0;	//已使用的道具个数
		
		public PveItem[] 		astUsedItemList;	/* iUsedItemCnt:  已使用的道具个数 */	//已使用的道具
		
		/// <summary>
		/// Count prefix for astPickupItemList, with range 0 to 20.
		/// </summary>
		public int		iPickupCnt = 0;	//已拾取的道具
		
		public PveItem[] 		astPickupItemList;	/* iPickupCnt:  已拾取的道具个数 */	//已拾取的道具
		
		public WarBlessingInfo		stWarBlessingInfo;
		
		public ushort		wPlayerSpeedRate;
		
		/// <summary>
		/// Preallocates every list to its maximum length with non-null elements. A fresh instance
		/// can therefore be packed with any count up to the limit without indexing a null slot.
		/// </summary>
		public CSMultiPveRelayRsp()	{
			astTeamCoverInfoList = new TeamCoverInfo[5];
			for (int i = 0; i < 5; i++)
			{
				astTeamCoverInfoList[i] = new TeamCoverInfo();
			}
			astUsedItemList = new PveItem[3];
			for (int i = 0; i < 3; i++)
			{
				astUsedItemList[i] = new PveItem();
			}
			astPickupItemList = new PveItem[20];
			for (int i = 0; i < 20; i++)
			{
				astPickupItemList[i] = new PveItem();
			}
			stWarBlessingInfo = new WarBlessingInfo();
		}

		public static readonly uint			BASEVERSION = 1;
		/// <summary>
		/// No field here is gated above 290, so cut versions 290 and 447 give the same layout for
		/// this record itself. Nested records still receive the full cut version.
		/// </summary>
		public static readonly uint			CURRVERSION = 447;

		public static readonly uint			VERSION_iUsedItemCnt = 211;
		public static readonly uint			VERSION_astUsedItemList = 211;
		public static readonly uint			VERSION_iPickupCnt = 211;
		public static readonly uint			VERSION_astPickupItemList = 211;
		public static readonly uint			VERSION_stWarBlessingInfo = 211;
		public static readonly uint			VERSION_wPlayerSpeedRate = 290;
		
		public TdrError.ErrorType construct()		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			
			return iRet;
		}
		/*量版序列化*/
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			// Example: cutVer 100 stays 100 and skips every field gated at 211 or later. cutVer 0
			// becomes 447 and writes them all.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = destBuf.writeInt32(iMapID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(iLevel);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(wCharacterId);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeInt32(iTeamNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = destBuf.writeInt32(iCountDownTime);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// The count is written before it is validated. A bad count therefore fails after the
			// prefix is already in the buffer, and the wrapper then leaves usedSize unchanged.
			iRet = destBuf.writeInt32(iPlayerCount);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// The count must lie in 0..5 and must not exceed the array length. A count of 0 writes
			// only the zero prefix and no team entries.
			if (0 > iPlayerCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if (5 < iPlayerCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			// This matters after an unpack, which shrinks the array to the received count. Raising
			// iPlayerCount afterwards without reallocating the array yields
			// TDR_ERR_VAR_ARRAY_CONFLICT.
			if (astTeamCoverInfoList.Length < iPlayerCount)
			{
				return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
			}
			for (int i = 0; i < iPlayerCount; i++)
			{
				// Each entry is packed with the already normalized outer cutVer, into the same
				// buffer, right after the count.
				iRet = astTeamCoverInfoList[i].pack(ref destBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			
			// The count and its list are gated separately, but both at 211. At cut version 211 or
			// above the count precedes the list; below it neither is written, even when
			// iUsedItemCnt is non-zero.
			if (VERSION_iUsedItemCnt <= cutVer)
			{
				iRet = destBuf.writeInt32(iUsedItemCnt);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			
			if (VERSION_astUsedItemList <= cutVer)
			{
				if (0 > iUsedItemCnt)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				
				// At most three used items are allowed. For example, iUsedItemCnt 4 fails here
				// even though the count was already written above.
				if (3 < iUsedItemCnt)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				
				if (astUsedItemList.Length < iUsedItemCnt)
				{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}
				
				for (int i = 0; i < iUsedItemCnt; i++)
				{
					iRet = astUsedItemList[i].pack(ref destBuf, cutVer);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
			}
			
			if (VERSION_iPickupCnt <= cutVer)
			{
				iRet = destBuf.writeInt32(iPickupCnt);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			
			if (VERSION_astPickupItemList <= cutVer)
			{
				if (0 > iPickupCnt)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				
				// The pickup list allows up to twenty entries, matching the constructor's
				// preallocation.
				if (20 < iPickupCnt)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				
				if (astPickupItemList.Length < iPickupCnt)
				{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}
				
				for (int i = 0; i < iPickupCnt; i++)
				{
					iRet = astPickupItemList[i].pack(ref destBuf, cutVer);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
			}
			
			// stWarBlessingInfo is a single nested record rather than a counted list, so it has no
			// count prefix.
			if (VERSION_stWarBlessingInfo <= cutVer)
			{
				iRet = stWarBlessingInfo.pack(ref destBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			
			// The speed rate is the newest field. A cutVer between 211 and 289 ends the record
			// after the blessing info.
			if (VERSION_wPlayerSpeedRate <= cutVer)
			{
				iRet = destBuf.writeUInt16(wPlayerSpeedRate);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			
			return iRet;
		}
		/* 反序列化版本 */
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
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
			
			iRet = srcBuf.readInt32(ref iMapID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iLevel);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readUInt16(ref wCharacterId);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref iTeamNum);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readInt32(ref iCountDownTime);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// The received count is checked against 0..5 before allocation, so a stream cannot
			// make this array longer than five entries.
			iRet = srcBuf.readInt32(ref iPlayerCount);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			if (0 > iPlayerCount)
			{
				return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
			}
			
			if (5 < iPlayerCount)
			{
				return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
			}
			
			// The array is replaced, not reused, so after unpack its length equals iPlayerCount.
			// Entries are created first so that each unpack call has an object to fill.
			astTeamCoverInfoList = new TeamCoverInfo[iPlayerCount];
			for (int i = 0; i < iPlayerCount; i++)
			{
				astTeamCoverInfoList[i] = new TeamCoverInfo();
			}
			for (int i = 0; i < iPlayerCount; i++)
			{
				iRet = astTeamCoverInfoList[i].unpack(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			
			// Streams older than 211 carry no count, and it is forced to 0. The else branch below
			// then loops zero times and leaves the existing list object untouched.
			if (VERSION_iUsedItemCnt <= cutVer)
			{
				iRet = srcBuf.readInt32(ref iUsedItemCnt);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
			  iUsedItemCnt = 0;
			}
			if (VERSION_astUsedItemList <= cutVer)
			{
				if (0 > iUsedItemCnt)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				
				if (3 < iUsedItemCnt)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				
				astUsedItemList = new PveItem[iUsedItemCnt];
				for (int i = 0; i < iUsedItemCnt; i++)
				{
					astUsedItemList[i] = new PveItem();
				}
				for (int i = 0; i < iUsedItemCnt; i++)
				{
					iRet = astUsedItemList[i].unpack(ref srcBuf, cutVer);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
			}
			else
			{
				// This branch is reached only when cutVer is below 211, where iUsedItemCnt was
				// just set to 0. These checks therefore pass and no construct call runs.
				if (0 > iUsedItemCnt)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				
				if (3 < iUsedItemCnt)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				
				for (int i = 0; i < iUsedItemCnt; i++)
				{
					iRet = astUsedItemList[i].construct();
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
			}
			// Same pattern as the used-item count. Streams before 211 get iPickupCnt 0, and the
			// pickup list is neither read nor reallocated.
			if (VERSION_iPickupCnt <= cutVer)
			{
				iRet = srcBuf.readInt32(ref iPickupCnt);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
			  iPickupCnt = 0;
			}
			if (VERSION_astPickupItemList <= cutVer)
			{
				if (0 > iPickupCnt)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				
				if (20 < iPickupCnt)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				
				// As with the other lists, the pickup array shrinks to the received count. A later
				// pack with a larger iPickupCnt needs a new array first.
				astPickupItemList = new PveItem[iPickupCnt];
				for (int i = 0; i < iPickupCnt; i++)
				{
					astPickupItemList[i] = new PveItem();
				}
				for (int i = 0; i < iPickupCnt; i++)
				{
					iRet = astPickupItemList[i].unpack(ref srcBuf, cutVer);
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
			}
			else
			{
				if (0 > iPickupCnt)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				
				if (20 < iPickupCnt)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				
				for (int i = 0; i < iPickupCnt; i++)
				{
					iRet = astPickupItemList[i].construct();
					if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
					{
						return iRet;
					}
				}
			}
			// For streams without blessing info, the existing object stays in place and has its
			// construct called instead of being read.
			if (VERSION_stWarBlessingInfo <= cutVer)
			{
				iRet = stWarBlessingInfo.unpack(ref srcBuf, cutVer);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
				iRet = stWarBlessingInfo.construct();
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			// For streams older than 290, the speed rate is reset to 0 instead of keeping a value
			// from an earlier unpack into the same instance.
			if (VERSION_wPlayerSpeedRate <= cutVer)
			{
				iRet = srcBuf.readUInt16(ref wPlayerSpeedRate);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
			  wPlayerSpeedRate = 0;
			}
			
			return iRet;
		}
		
		
	}

	/// <summary>
	/// Fixed fields run from version 1 through iSkillSN, followed by five trailing fields gated at
	/// 367, 367, 369, 479 and 524. The last gate equals CURRVERSION, so only the latest layout
	/// carries wReliveCnt.
	/// </summary>
	public class SyncNpcData:tsf4g_csharp_interface, IPackable, IUnpackable 	
	{
		public int		iNpcID;	//NPC ID
		public ushort		wObjectID;	//NPC的ObjectID
		
		public int		iHP;	//血量增加updatetype删除
		
		public int		iLevel;	//NPC等级
		
		public ushort		wStatus;	//范围0到65535
		
		public int		iRouteIndex;	//巡逻路线的index,-1的时候表示当前没有路线
		
		public int		iNodeIndex;	//所在的路点的Index
		public CSVector3f		stSrcPosition;	//当前的坐标
		public CSVector3f		stDestPosition;	//移动目的地的坐标
		public ushort		wTargetObjectID;	//预备攻击的目标objectId，无效的objectId为0，有效的范围是1到65535
		
		public int		iSkillID;	//技能ID
		
		public ushort		wCDTime;	//技能cd时间
		
		public ushort		wCastSkillTime;	//技能持续时间
		
		public int		iSkillSN;	//技能流水号
		/// <summary>
		/// The trailing fields start at 0, so a locally built instance packs zeros for them. Unpack
		/// also resets them to 0 when the stream predates them.
		/// </summary>
		public ushort		wSwitchAPIndex = 0;	//切换巡逻路线对应的Index
		public byte		bMoveFire = 0;	//是否走火中，0为不是，1为是
		public ushort		wBeAttackedId = 0;	//被攻击ID
		
		public short		nSpawnPointID = 0;	//NPC的SpawnPoint ID
		
		public ushort		wReliveCnt = 0;	//复活次数
		
		/// <summary>
		/// Both positions are created here because pack and unpack call into them directly.
		/// </summary>
		public SyncNpcData()	{
			stSrcPosition = new CSVector3f();
			stDestPosition = new CSVector3f();
		}

		public static readonly uint			BASEVERSION = 1;
		public static readonly uint			CURRVERSION = 524;

		public static readonly uint			VERSION_wSwitchAPIndex = 367;
		public static readonly uint			VERSION_bMoveFire = 367;
		public static readonly uint			VERSION_wBeAttackedId = 369;
		public static readonly uint			VERSION_nSpawnPointID = 479;
		public static readonly uint			VERSION_wReliveCnt = 524;

		public TdrError.ErrorType construct()		{
			var iRet = TdrError.ErrorType.TDR_NO_ERROR;
		
			return iRet;
		}
		/*量版序列化*/
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
			if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
			{
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}

			return iRet;
		}
		
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			
			// Example: cutVer 400 writes wSwitchAPIndex, bMoveFire and wBeAttackedId, then stops
			// before nSpawnPointID (479) and wReliveCnt (524).
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			iRet = destBuf.writeInt32(iNpcID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = destBuf.writeUInt16(wObjectID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = destBuf.writeInt32(iHP);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = destBuf.writeInt32(iLevel);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = destBuf.writeUInt16(wStatus);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = destBuf.writeInt32(iRouteIndex);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = destBuf.writeInt32(iNodeIndex);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// The nested position records write into the same buffer with the same cutVer, so
			// their encoding sits between iNodeIndex and wTargetObjectID.
			iRet = stSrcPosition.pack(ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = stDestPosition.pack(ref destBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = destBuf.writeUInt16(wTargetObjectID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = destBuf.writeInt32(iSkillID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = destBuf.writeUInt16(wCDTime);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = destBuf.writeUInt16(wCastSkillTime);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = destBuf.writeInt32(iSkillSN);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// The gates are checked in field order, and each is independent. Raising one VERSION_
			// constant drops only that field, and the fields after it move up in the stream.
			if (VERSION_wSwitchAPIndex <= cutVer)
			{
				iRet = destBuf.writeUInt16(wSwitchAPIndex);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			if (VERSION_bMoveFire <= cutVer)
			{
				// bMoveFire goes out as a single unsigned byte, and its value is written as is,
				// with no check that it is 0 or 1.
				iRet = destBuf.writeUInt8(bMoveFire);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			if (VERSION_wBeAttackedId <= cutVer)
			{
				iRet = destBuf.writeUInt16(wBeAttackedId);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			if (VERSION_nSpawnPointID <= cutVer)
			{
				// nSpawnPointID is the only signed 16-bit field. It is written with writeInt16 and
				// read back with readInt16, and the two calls must stay matched.
				iRet = destBuf.writeInt16(nSpawnPointID);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			if (VERSION_wReliveCnt <= cutVer)
			{
				iRet = destBuf.writeUInt16(wReliveCnt);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			
			return iRet;
		}
		/* 反序列化版本 */
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			
			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			// As in the other records, usedSize is reported even when the buffer-based unpack
			// returns an error.
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		/// <summary>
		/// Reads mirror pack's order exactly. On an error part-way through, fields before the
		/// failure already hold new values and later ones keep their old ones.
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
			
			iRet = srcBuf.readInt32(ref iNpcID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readUInt16(ref wObjectID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iHP);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iLevel);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readUInt16(ref wStatus);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iRouteIndex);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iNodeIndex);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			// The positions are unpacked into the objects made by the constructor rather than into
			// new ones.
			iRet = stSrcPosition.unpack(ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = stDestPosition.unpack(ref srcBuf, cutVer);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			iRet = srcBuf.readUInt16(ref wTargetObjectID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iSkillID);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readUInt16(ref wCDTime);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readUInt16(ref wCastSkillTime);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			iRet = srcBuf.readInt32(ref iSkillSN);
			if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}
			
			if (VERSION_wSwitchAPIndex <= cutVer)
			{
				iRet = srcBuf.readUInt16(ref wSwitchAPIndex);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
			  // Example: in a cutVer 368 stream, wSwitchAPIndex and bMoveFire are read, while
			  // wBeAttackedId (369), nSpawnPointID and wReliveCnt are reset to 0 by their else
			  // branches.
			  wSwitchAPIndex = 0;
			}
			if (VERSION_bMoveFire <= cutVer)
			{
				iRet = srcBuf.readUInt8(ref bMoveFire);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
			  bMoveFire = 0;
			}
			if (VERSION_wBeAttackedId <= cutVer)
			{
				iRet = srcBuf.readUInt16(ref wBeAttackedId);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
			  wBeAttackedId = 0;
			}
			if (VERSION_nSpawnPointID <= cutVer)
			{
				iRet = srcBuf.readInt16(ref nSpawnPointID);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
			  nSpawnPointID = 0;
			}
			// wReliveCnt is read only from streams at the current version 524. Any older stream
			// leaves it at 0.
			if (VERSION_wReliveCnt <= cutVer)
			{
				iRet = srcBuf.readUInt16(ref wReliveCnt);
				if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}
			else
			{
			  wReliveCnt = 0;
			}
			
			return iRet;
		}
		
		
	}
}
