/*
 * Serializes a versioned record whose fields were added over time, using cutVer to decide which
 * fields appear in the byte stream. The buffer overloads clamp cutVer into 254..673 and then walk
 * the fields in declaration order. Nested lists and unit records call their own pack or unpack
 * with the same cutVer, while scalars go straight through the TdrWriteBuf and TdrReadBuf methods.
 * A field tagged with a VERSION_ constant is included only when cutVer is at least that value. On
 * unpack, gated fields missing from older data are set to 0 or, for nested records, reset through
 * construct. The byte-array overloads wrap a caller's array and delegate.
 */
namespace protocol
{
	public class CrusadeState : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
	{
		public CSItemList stItemList;
		public CSItemList stDropItemList;
		public CrusadeUnitInfo stUnitInfo;
		/// <summary>
		/// This count decides how many astPlayList entries go on the wire. It must be between 0 and
		/// 10 and no larger than the array, or pack fails with the matching error.
		/// </summary>
		public int iPlayListCount;
		public PlayListDetail[] astPlayList;
		public CrusadeLevelInfoList stLevelList;
		public ulong ullGameID;
		public ulong ullFriendGid;
		public int iProgress;
		public int iStartTime;
		public int iTodayTotalCnt;
		public int iTodayUsedCnt;
		public int iRefreshTime;
		public int iRebornCnt;
		public int iScore;
		public int iMaxScore;
		public int iMultiKill;
		public int iHeadShot;
		public int iItemUseNum;
		public int iKillCount;
		public CrusadeUnitInfo stUnitFullHpRec;
		public byte bPlayerBloodAddRadio;
		public byte bLansBloodAddRadio;
		public byte bFriendPlayOption;

		public CrusadeState ()
		{
			this.stItemList = new CSItemList();
			this.stDropItemList = new CSItemList();
			this.stUnitInfo = new CrusadeUnitInfo();
			// Ten PlayListDetail slots are preallocated. Unpack at cutVer 257 or later replaces
			// them with exactly iPlayListCount new entries.
			this.astPlayList = new PlayListDetail[10];
			for (int i=0; i<10; ++i)
				astPlayList[i] = new PlayListDetail();
			this.stLevelList = new CrusadeLevelInfoList();
			this.stUnitFullHpRec = new CrusadeUnitInfo();
		}
	
		/// <summary>
		/// Fields without a VERSION_ constant are present at every supported version; the others
		/// appear only from their listed version onward. For example, cutVer 260 includes all the
		/// 257 fields but leaves out iRefreshTime (266), stUnitFullHpRec (625) and the three byte
		/// fields (651 and 652).
		/// </summary>
		public static  readonly uint BASEVERSION = 254;
		public static  readonly uint CURRVERSION = 673;
		public static  readonly uint VERSION_stUnitInfo = 257;
		public static  readonly uint VERSION_iPlayListCount = 257;
		public static  readonly uint VERSION_astPlayList = 257;
		public static  readonly uint VERSION_ullFriendGid = 257;
		public static  readonly uint VERSION_iTodayTotalCnt = 257;
		public static  readonly uint VERSION_iTodayUsedCnt = 257;
		public static  readonly uint VERSION_iRefreshTime = 266;
		public static  readonly uint VERSION_stUnitFullHpRec = 625;
		public static  readonly uint VERSION_bPlayerBloodAddRadio = 651;
		public static  readonly uint VERSION_bLansBloodAddRadio = 651;
		public static  readonly uint VERSION_bFriendPlayOption = 652;
		
		public tsf4g_tdr_csharp.TdrError.ErrorType construct()
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrWriteBuf srcBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref srcBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				buffer = srcBuf.getBeginPtr();
				usedSize = srcBuf.getUsedSize();
			}
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType pack( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer )
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			// A cutVer of 0, or any value above 673, selects the newest layout. After this, a
			// value below 254, such as 200, returns TDR_ERR_CUTVER_TOO_SMALL before a byte is
			// written.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			// The clamped cutVer is passed to every nested record, so the whole tree is packed
			// with one version value.
			iRet = stItemList.pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = stDropItemList.pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			// The version gates must stay identical in pack and unpack. If one side includes a
			// field the other skips, every following value is read from the wrong position.
			if (VERSION_stUnitInfo <= cutVer)
			{
				iRet = stUnitInfo.pack(ref destBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			
			
			if (VERSION_iPlayListCount <= cutVer)
			{
				iRet = destBuf.writeInt32(iPlayListCount);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			
			
			if (VERSION_astPlayList <= cutVer)
			{
				// iPlayListCount is signed, so a negative count is rejected before the upper bound
				// and array-length checks.
				if (0 > iPlayListCount)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (10 < iPlayListCount)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				if (astPlayList.Length < iPlayListCount)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}
				for (int i=0; i<iPlayListCount; ++i)
				{
					iRet = astPlayList[i].pack(ref destBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}
				}
			}
			
			
			// stLevelList and ullGameID are written at every version, right after the play list.
			// Their position in the stream therefore depends on whether the 257 fields were
			// included.
			iRet = stLevelList.pack(ref destBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = destBuf.writeUInt64(ullGameID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			if (VERSION_ullFriendGid <= cutVer)
			{
				iRet = destBuf.writeUInt64(ullFriendGid);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			
			
			iRet = destBuf.writeInt32(iProgress);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = destBuf.writeInt32(iStartTime);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			if (VERSION_iTodayTotalCnt <= cutVer)
			{
				iRet = destBuf.writeInt32(iTodayTotalCnt);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			
			
			if (VERSION_iTodayUsedCnt <= cutVer)
			{
				iRet = destBuf.writeInt32(iTodayUsedCnt);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			
			
			if (VERSION_iRefreshTime <= cutVer)
			{
				iRet = destBuf.writeInt32(iRefreshTime);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			
			
			iRet = destBuf.writeInt32(iRebornCnt);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = destBuf.writeInt32(iScore);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = destBuf.writeInt32(iMaxScore);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = destBuf.writeInt32(iMultiKill);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = destBuf.writeInt32(iHeadShot);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = destBuf.writeInt32(iItemUseNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = destBuf.writeInt32(iKillCount);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			// The last four fields are the latest additions. For example, cutVer 651 writes
			// stUnitFullHpRec and both blood bytes, but not bFriendPlayOption, which needs 652.
			if (VERSION_stUnitFullHpRec <= cutVer)
			{
				iRet = stUnitFullHpRec.pack(ref destBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			
			
			if (VERSION_bPlayerBloodAddRadio <= cutVer)
			{
				iRet = destBuf.writeUInt8(bPlayerBloodAddRadio);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			
			
			if (VERSION_bLansBloodAddRadio <= cutVer)
			{
				iRet = destBuf.writeUInt8(bLansBloodAddRadio);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			
			
			if (VERSION_bFriendPlayOption <= cutVer)
			{
				iRet = destBuf.writeUInt8(bFriendPlayOption);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			
			return iRet;
		}
		
		/// <summary>
		/// usedSize is updated whether or not unpack succeeds, unlike pack, which changes buffer
		/// and usedSize only on success.
		/// </summary>
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}
		
		public tsf4g_tdr_csharp.TdrError.ErrorType unpack( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer )
		{
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			
			
			// Nested records are read into the existing objects rather than new ones, so they must
			// be non-null before unpack; the constructor creates all of them.
			iRet = stItemList.unpack(ref srcBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = stDropItemList.unpack(ref srcBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			if (VERSION_stUnitInfo <= cutVer)
			{
				iRet = stUnitInfo.unpack(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				// Data older than 257 carries no bytes for stUnitInfo, so construct is called on
				// the existing object instead of reading it.
				iRet = stUnitInfo.construct();
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			
			
			if (VERSION_iPlayListCount <= cutVer)
			{
				iRet = srcBuf.readInt32(ref iPlayListCount);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				// Older data carries no count, so the count is taken as 0.
				iPlayListCount = 0;
			}
			
			
			// VERSION_astPlayList and VERSION_iPlayListCount are both 257, so the count and the
			// array are either both present or both absent.
			if (VERSION_astPlayList <= cutVer)
			{
				if (0 > iPlayListCount)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (10 < iPlayListCount)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				// The array is rebuilt with exactly iPlayListCount fresh entries before reading.
				// For example, a count of 3 leaves a three-element array and discards the earlier
				// entries.
				astPlayList = new PlayListDetail[iPlayListCount];
				for (int i=0; i<iPlayListCount; ++i)
				{
					astPlayList[i] = new PlayListDetail();
				}
				
				for (int i=0; i<iPlayListCount; ++i)
				{
					iRet = astPlayList[i].unpack(ref srcBuf, cutVer);
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}
				}
			}
			else
			{
				// This branch is reached only below version 257, where iPlayListCount was just set
				// to 0. The checks therefore pass, no entry is constructed, and astPlayList keeps
				// whatever it held.
				if (0 > iPlayListCount)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (10 < iPlayListCount)
				{
					return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				for (int i=0; i<iPlayListCount; ++i)
				{
					iRet = astPlayList[i].construct();
					if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}
				}
			}
			
			
			iRet = stLevelList.unpack(ref srcBuf, cutVer);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = srcBuf.readUInt64(ref ullGameID);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			if (VERSION_ullFriendGid <= cutVer)
			{
				iRet = srcBuf.readUInt64(ref ullFriendGid);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				// Gated scalars absent from older data are set to 0 so they do not keep values
				// from an earlier unpack into the same object.
				ullFriendGid = 0;
			}
			
			
			iRet = srcBuf.readInt32(ref iProgress);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = srcBuf.readInt32(ref iStartTime);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			if (VERSION_iTodayTotalCnt <= cutVer)
			{
				iRet = srcBuf.readInt32(ref iTodayTotalCnt);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iTodayTotalCnt = 0;
			}
			
			
			if (VERSION_iTodayUsedCnt <= cutVer)
			{
				iRet = srcBuf.readInt32(ref iTodayUsedCnt);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iTodayUsedCnt = 0;
			}
			
			
			if (VERSION_iRefreshTime <= cutVer)
			{
				iRet = srcBuf.readInt32(ref iRefreshTime);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iRefreshTime = 0;
			}
			
			
			iRet = srcBuf.readInt32(ref iRebornCnt);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = srcBuf.readInt32(ref iScore);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = srcBuf.readInt32(ref iMaxScore);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = srcBuf.readInt32(ref iMultiKill);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = srcBuf.readInt32(ref iHeadShot);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = srcBuf.readInt32(ref iItemUseNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			iRet = srcBuf.readInt32(ref iKillCount);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			
			
			if (VERSION_stUnitFullHpRec <= cutVer)
			{
				iRet = stUnitFullHpRec.unpack(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				// Below version 625 there are no bytes for the full-HP record, so it is reset
				// through construct instead of being read.
				iRet = stUnitFullHpRec.construct();
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			
			
			if (VERSION_bPlayerBloodAddRadio <= cutVer)
			{
				iRet = srcBuf.readUInt8(ref bPlayerBloodAddRadio);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				bPlayerBloodAddRadio = 0;
			}
			
			
			if (VERSION_bLansBloodAddRadio <= cutVer)
			{
				iRet = srcBuf.readUInt8(ref bLansBloodAddRadio);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				bLansBloodAddRadio = 0;
			}
			
			
			if (VERSION_bFriendPlayOption <= cutVer)
			{
				iRet = srcBuf.readUInt8(ref bFriendPlayOption);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				bFriendPlayOption = 0;
			}
			
			// TDR_NO_ERROR here means every field present at this cutVer was read. An earlier
			// return leaves only the fields before the failure updated.
			return iRet;
		}
	}
}
