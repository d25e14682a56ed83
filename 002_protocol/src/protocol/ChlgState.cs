/*
 * Converts a challenge-state record to and from a binary buffer using the TDR read and write
 * buffers, with most fields controlled by the schema version at which they first appear. The
 * byte-array pack and unpack overloads check the caller's array, wrap it in a TdrWriteBuf or
 * TdrReadBuf, and pass it to the buffer-based overloads. Those overloads walk the fields in one
 * fixed order and stop at the first error. Nested structures are packed and unpacked by their own
 * methods with the same cutVer. Pack and unpack must keep the same field order and version gates,
 * or data written at one cutVer cannot be read back.
 */
namespace protocol
{
	using System;
	using tsf4g_tdr_csharp;
	public class ChlgState :
		tsf4g_csharp_interface, IPackable
		, IUnpackable
	{
		/// <summary>
		/// Creates every nested object and fills astItems with 8 PropItem instances, so pack can
		/// call pack on any used entry without a null check. Scalar fields keep their C# default of
		/// zero.
		/// </summary>
		public ChlgState()
		{
			stItemList = new CSItemList();
			stDropItemList = new CSItemList();
			stUnitInfo = new ChlgUnitInfo();
			stAwardItemInfo = new ChlgAwardItemList();
			// The 8 here matches the upper bound that pack and unpack enforce on iItemUseTypeCnt.
			astItems = new PropItem[8];
			for (int i=0; i<8; ++i)
			{
				astItems[i] = new PropItem();
			}
		}
		public CSItemList stItemList;
		public CSItemList stDropItemList;
		public ChlgUnitInfo stUnitInfo;
		public Int32 iProgress;
		public Int32 iRebornCnt;
		public Int32 iScore;
		public Int32 iGoldNum;
		public Int32 iChlgMoney;
		public Int32 iMaxScore;
		public Int32 iBeginTime;
		public Int32 iMaxScoreNo;
		public Int32 iMaxScoreSubLv;
		public Int32 iMaxNo;
		public Int32 iMaxNoSubLv;
		public Int32 iNewChlgMaxNo;
		public ChlgAwardItemList stAwardItemInfo;
		public Int32 iMultiKill;
		public Int32 iHeadShot;
		public Int32 iItemUseNum;
		public Int32 iKillCount;
		public Int32 iChlgCurWkScore;
		public Int32 iChlgLastWkScore;
		public Int32 iChlgLongAgoScore;
		public Int32 iChlgScoreFreshTime;
		public Int32 iTodayGold;
		public Int32 iTodayGoldTime;
		public Int32 iTodayChlgMoney;
		public Int32 iTodayChlgMoneyTime;
		public Int32 iTodayMaxScore;
		public Int32 iTodayMaxLevel;
		public Int32 iTodayFreshTime;
		public UInt64 ullCurMttRoundID;
		public Int32 iStartMttTime;
		public SByte chMttRoundType;
		public SByte chMttCostType;
		public Int32 iTimeCost;
		/// <summary>
		/// Number of astItems entries on the wire. Pack and unpack both reject a value below 0 or
		/// above 8.
		/// </summary>
		public Int32 iItemUseTypeCnt;
		/// <summary>
		/// The constructor sizes this array to 8. Unpack replaces it with an array of exactly
		/// iItemUseTypeCnt entries when cutVer is at least VERSION_astItems.
		/// </summary>
		public PropItem[] astItems;
		public Int32 iTodayFirstTime;
		/// <summary>
		/// BASEVERSION and CURRVERSION bound cutVer. Pack and unpack turn 0, or any value above
		/// CURRVERSION, into CURRVERSION.
		/// </summary>
		public static readonly UInt32 BASEVERSION = 1;
		public static readonly UInt32 CURRVERSION = 673;
		/// <summary>
		/// Each VERSION_ constant is the lowest cutVer at which its field is written or read.
		/// Fields without a constant (stItemList, iProgress, iRebornCnt, iScore) are always
		/// present. The constants do not rise with field position: iChlgMoney at 41 sits between
		/// iGoldNum and iMaxScore, both at 8. A low cutVer can therefore drop a field from the
		/// middle of the layout, not only from the end.
		/// </summary>
		public static readonly UInt32 VERSION_stDropItemList = 19;
		public static readonly UInt32 VERSION_stUnitInfo = 21;
		public static readonly UInt32 VERSION_iGoldNum = 8;
		public static readonly UInt32 VERSION_iChlgMoney = 41;
		public static readonly UInt32 VERSION_iMaxScore = 8;
		public static readonly UInt32 VERSION_iBeginTime = 8;
		public static readonly UInt32 VERSION_iMaxScoreNo = 15;
		public static readonly UInt32 VERSION_iMaxScoreSubLv = 66;
		public static readonly UInt32 VERSION_iMaxNo = 17;
		public static readonly UInt32 VERSION_iMaxNoSubLv = 66;
		public static readonly UInt32 VERSION_iNewChlgMaxNo = 631;
		public static readonly UInt32 VERSION_stAwardItemInfo = 46;
		public static readonly UInt32 VERSION_iMultiKill = 54;
		public static readonly UInt32 VERSION_iHeadShot = 54;
		public static readonly UInt32 VERSION_iItemUseNum = 54;
		public static readonly UInt32 VERSION_iKillCount = 78;
		public static readonly UInt32 VERSION_iChlgCurWkScore = 37;
		public static readonly UInt32 VERSION_iChlgLastWkScore = 37;
		public static readonly UInt32 VERSION_iChlgLongAgoScore = 59;
		public static readonly UInt32 VERSION_iChlgScoreFreshTime = 37;
		public static readonly UInt32 VERSION_iTodayGold = 76;
		public static readonly UInt32 VERSION_iTodayGoldTime = 76;
		public static readonly UInt32 VERSION_iTodayChlgMoney = 78;
		public static readonly UInt32 VERSION_iTodayChlgMoneyTime = 78;
		public static readonly UInt32 VERSION_iTodayMaxScore = 121;
		public static readonly UInt32 VERSION_iTodayMaxLevel = 121;
		public static readonly UInt32 VERSION_iTodayFreshTime = 121;
		public static readonly UInt32 VERSION_ullCurMttRoundID = 258;
		public static readonly UInt32 VERSION_iStartMttTime = 258;
		public static readonly UInt32 VERSION_chMttRoundType = 291;
		public static readonly UInt32 VERSION_chMttCostType = 291;
		public static readonly UInt32 VERSION_iTimeCost = 600;
		public static readonly UInt32 VERSION_iItemUseTypeCnt = 600;
		public static readonly UInt32 VERSION_astItems = 600;
		public static readonly UInt32 VERSION_iTodayFirstTime = 642;

		/// <summary>
		/// Returns success and resets no field. Unpack calls construct on nested objects in place
		/// of reading a structure that is absent at the given cutVer.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		/// <summary>
		/// Rejects a null or empty array, or a size larger than the array, before any writing. The
		/// write buffer is limited to size bytes. Buffer and usedSize change only on success; on
		/// failure usedSize keeps the caller's value.
		/// </summary>
		public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
		{
			if ( (buffer == null) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)) )
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
			TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
			{
				// Returns the write buffer's array to the caller, along with the count of bytes
				// written.
				buffer = destBuf.getBeginPtr();
				usedSize = destBuf.getUsedSize();
			}
			return iRet;
		}

		/// <summary>
		/// Writes each field in declaration order, skipping any whose VERSION_ constant exceeds
		/// cutVer. Returns the first error from a scalar write or a nested pack.
		/// </summary>
		public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			// Example: cutVer 0 or 1000 becomes 673 and every field is written. With cutVer 100,
			// iTodayGold (76) and iKillCount (78) are written, but iTodayMaxScore (121),
			// ullCurMttRoundID (258) and everything gated at 600 or later are skipped.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}


			// The item list has no version gate and always leads the layout.
			iRet = this.stItemList.pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}


			// The drop list is written only from version 19 on, so at a lower cutVer the unit info
			// or iProgress follows stItemList directly.
			if (VERSION_stDropItemList <= cutVer)
			{
				iRet = this.stDropItemList.pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			if (VERSION_stUnitInfo <= cutVer)
			{
				iRet = this.stUnitInfo.pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			// iProgress, iRebornCnt and iScore have no version constant and are written at every
			// cutVer.
			iRet = destBuf.writeInt32((Int32)(this.iProgress));
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}


			iRet = destBuf.writeInt32((Int32)(this.iRebornCnt));
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}


			iRet = destBuf.writeInt32((Int32)(this.iScore));
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}


			if (VERSION_iGoldNum <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iGoldNum));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iChlgMoney <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iChlgMoney));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iMaxScore <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iMaxScore));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iBeginTime <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iBeginTime));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iMaxScoreNo <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iMaxScoreNo));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iMaxScoreSubLv <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iMaxScoreSubLv));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iMaxNo <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iMaxNo));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iMaxNoSubLv <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iMaxNoSubLv));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			// Gated at 631. For cutVer 600 to 630 this field is absent, while iTimeCost,
			// iItemUseTypeCnt and astItems, further along the layout, are still written.
			if (VERSION_iNewChlgMaxNo <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iNewChlgMaxNo));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			// A nested structure within the scalar run. Its own pack decides how many bytes it
			// adds.
			if (VERSION_stAwardItemInfo <= cutVer)
			{
				iRet = this.stAwardItemInfo.pack(ref destBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iMultiKill <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iMultiKill));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iHeadShot <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iHeadShot));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iItemUseNum <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iItemUseNum));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iKillCount <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iKillCount));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iChlgCurWkScore <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iChlgCurWkScore));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iChlgLastWkScore <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iChlgLastWkScore));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iChlgLongAgoScore <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iChlgLongAgoScore));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iChlgScoreFreshTime <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iChlgScoreFreshTime));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iTodayGold <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iTodayGold));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iTodayGoldTime <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iTodayGoldTime));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iTodayChlgMoney <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iTodayChlgMoney));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iTodayChlgMoneyTime <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iTodayChlgMoneyTime));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iTodayMaxScore <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iTodayMaxScore));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iTodayMaxLevel <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iTodayMaxLevel));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iTodayFreshTime <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iTodayFreshTime));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			// The only 64-bit field in the record.
			if (VERSION_ullCurMttRoundID <= cutVer)
			{
				iRet = destBuf.writeUInt64((UInt64)(this.ullCurMttRoundID));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iStartMttTime <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iStartMttTime));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			// Both MTT type fields are written as single signed bytes.
			if (VERSION_chMttRoundType <= cutVer)
			{
				iRet = destBuf.writeInt8((sbyte)(this.chMttRoundType));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_chMttCostType <= cutVer)
			{
				iRet = destBuf.writeInt8((sbyte)(this.chMttCostType));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			if (VERSION_iTimeCost <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iTimeCost));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			// The count must be written before the entries it describes, because unpack reads it
			// first to size the array.
			if (VERSION_iItemUseTypeCnt <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iItemUseTypeCnt));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}


			// Checks iItemUseTypeCnt before writing any entry. A negative count gives
			// TDR_ERR_MINUS_REFER_VALUE and a count above 8 gives TDR_ERR_REFER_SURPASS_COUNT. A
			// count larger than astItems gives TDR_ERR_VAR_ARRAY_CONFLICT, which can happen after
			// unpack shrinks the array. Example: unpack reads a count of 2, the count is then
			// raised to 3, and the array is still length 2, so pack fails with the conflict error.
			if (VERSION_astItems <= cutVer)
			{
				if (0 > iItemUseTypeCnt)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (8 < iItemUseTypeCnt)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				if (astItems.Length < iItemUseTypeCnt)
				{
					return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
				}

				// Only the first iItemUseTypeCnt entries are written, with no per-entry length.
				// The reader relies on the count already written above.
				for (int i = 0; i < iItemUseTypeCnt; ++i)
				{
					iRet = this.astItems[i].pack(ref destBuf, cutVer);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}
				}
			}


			// Follows the variable-length item array, so its offset depends on iItemUseTypeCnt.
			if (VERSION_iTodayFirstTime <= cutVer)
			{
				iRet = destBuf.writeInt32((Int32)(this.iTodayFirstTime));
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			return iRet;
		}


		/// <summary>
		/// Applies the same array checks as pack. Unlike pack, usedSize is set from the read buffer
		/// even when unpacking fails.
		/// </summary>
		public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
		{
			if ( (buffer == null) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)) )
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
			usedSize = srcBuf.getUsedSize();
			return iRet;
		}


		/// <summary>
		/// Reads fields in the same order and under the same gates as pack. A field gated above
		/// cutVer is not read: a scalar is set to 0 and a nested structure gets construct(). On the
		/// first error it returns at once. Fields read before the error hold their new values;
		/// later fields keep whatever they held before.
		/// </summary>
		public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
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


			// No version gate, matching pack, so the item list is always read first.
			iRet = this.stItemList.unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}


			if (VERSION_stDropItemList <= cutVer)
			{
				iRet = this.stDropItemList.unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				// The drop list is absent at this cutVer, so its construct runs in place of
				// reading it.
				iRet = this.stDropItemList.construct();
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			if (VERSION_stUnitInfo <= cutVer)
			{
				iRet = this.stUnitInfo.unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iRet = this.stUnitInfo.construct();
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			
			// These three scalars have no gate and are read at every cutVer.
			iRet = srcBuf.readInt32(ref this.iProgress);
			if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref this.iRebornCnt);
			if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			iRet = srcBuf.readInt32(ref this.iScore);
			if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}

			if (VERSION_iGoldNum <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iGoldNum);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				// Below version 8 the field is not in the data, so it is zeroed instead of keeping
				// a stale value.
				iGoldNum = 0;
			}

			if (VERSION_iChlgMoney <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iChlgMoney);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iChlgMoney = 0;
			}

			if (VERSION_iMaxScore <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iMaxScore);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iMaxScore = 0;
			}

			if (VERSION_iBeginTime <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iBeginTime);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iBeginTime = 0;
			}

			if (VERSION_iMaxScoreNo <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iMaxScoreNo);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iMaxScoreNo = 0;
			}

			if (VERSION_iMaxScoreSubLv <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iMaxScoreSubLv);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iMaxScoreSubLv = 0;
			}

			if (VERSION_iMaxNo <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iMaxNo);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iMaxNo = 0;
			}

			if (VERSION_iMaxNoSubLv <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iMaxNoSubLv);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iMaxNoSubLv = 0;
			}

			if (VERSION_iNewChlgMaxNo <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iNewChlgMaxNo);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iNewChlgMaxNo = 0;
			}

			if (VERSION_stAwardItemInfo <= cutVer)
			{
				iRet = this.stAwardItemInfo.unpack(ref srcBuf, cutVer);
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				// The award list is absent below version 46, so its construct runs and the stream
				// position is unchanged.
				iRet = this.stAwardItemInfo.construct();
				if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}

			if (VERSION_iMultiKill <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iMultiKill);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iMultiKill = 0;
			}

			if (VERSION_iHeadShot <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iHeadShot);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iHeadShot = 0;
			}

			if (VERSION_iItemUseNum <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iItemUseNum);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iItemUseNum = 0;
			}

			if (VERSION_iKillCount <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iKillCount);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iKillCount = 0;
			}

			if (VERSION_iChlgCurWkScore <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iChlgCurWkScore);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iChlgCurWkScore = 0;
			}

			if (VERSION_iChlgLastWkScore <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iChlgLastWkScore);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iChlgLastWkScore = 0;
			}

			if (VERSION_iChlgLongAgoScore <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iChlgLongAgoScore);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iChlgLongAgoScore = 0;
			}

			if (VERSION_iChlgScoreFreshTime <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iChlgScoreFreshTime);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iChlgScoreFreshTime = 0;
			}

			if (VERSION_iTodayGold <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iTodayGold);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iTodayGold = 0;
			}

			if (VERSION_iTodayGoldTime <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iTodayGoldTime);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iTodayGoldTime = 0;
			}

			if (VERSION_iTodayChlgMoney <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iTodayChlgMoney);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iTodayChlgMoney = 0;
			}

			if (VERSION_iTodayChlgMoneyTime <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iTodayChlgMoneyTime);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iTodayChlgMoneyTime = 0;
			}

			if (VERSION_iTodayMaxScore <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iTodayMaxScore);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iTodayMaxScore = 0;
			}

			if (VERSION_iTodayMaxLevel <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iTodayMaxLevel);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iTodayMaxLevel = 0;
			}

			if (VERSION_iTodayFreshTime <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iTodayFreshTime);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iTodayFreshTime = 0;
			}

			// Read as a 64-bit unsigned value, matching the writeUInt64 in pack.
			if (VERSION_ullCurMttRoundID <= cutVer)
			{
				iRet = srcBuf.readUInt64(ref this.ullCurMttRoundID);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				ullCurMttRoundID = 0;
			}

			if (VERSION_iStartMttTime <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iStartMttTime);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iStartMttTime = 0;
			}

			// Read as single signed bytes, matching the writeInt8 calls in pack.
			if (VERSION_chMttRoundType <= cutVer)
			{
				iRet = srcBuf.readInt8(ref this.chMttRoundType);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				chMttRoundType = 0;
			}

			if (VERSION_chMttCostType <= cutVer)
			{
				iRet = srcBuf.readInt8(ref this.chMttCostType);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				chMttCostType = 0;
			}

			if (VERSION_iTimeCost <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iTimeCost);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iTimeCost = 0;
			}

			// The count must be read before astItems because it gives the number of entries. Below
			// version 600 it is zeroed, so the else branch further down loops zero times.
			if (VERSION_iItemUseTypeCnt <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iItemUseTypeCnt);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iItemUseTypeCnt = 0;
			}

			// The count is range-checked before any allocation. A negative or over-8 count in the
			// data returns an error and leaves astItems as it was.
			if (VERSION_astItems <= cutVer)
			{
				if (0 > iItemUseTypeCnt)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (8 < iItemUseTypeCnt)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}
				// Replaces the array with one of exactly iItemUseTypeCnt entries. After unpacking
				// a count of 3, astItems.Length is 3 rather than 8. A later pack with a larger
				// count then fails with TDR_ERR_VAR_ARRAY_CONFLICT.
				astItems = new PropItem[iItemUseTypeCnt];
				for (int i = 0; i < iItemUseTypeCnt; ++i)
				{
					astItems[i] = new PropItem();
				}

				// Entries are read one after another with no per-entry length. A failure partway
				// leaves the remaining entries as freshly constructed PropItem objects.
				for (int i = 0; i < iItemUseTypeCnt; ++i)
				{
					iRet = this.astItems[i].unpack(ref srcBuf, cutVer);
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}
				}
			}
			else
			{
				// Reached only when cutVer is below 600. iItemUseTypeCnt was just zeroed above, so
				// these checks pass and no entry is touched.
				if (0 > iItemUseTypeCnt)
				{
					return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
				}
				if (8 < iItemUseTypeCnt)
				{
					return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
				}

				for (int i = 0; i < iItemUseTypeCnt; ++i)
				{
					iRet = astItems[i].construct();
					if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
					{
						return iRet;
					}
				}
			}

			// Read last, after the item entries, matching its place in pack.
			if (VERSION_iTodayFirstTime <= cutVer)
			{
				iRet = srcBuf.readInt32(ref this.iTodayFirstTime);
				if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
				{
					return iRet;
				}
			}
			else
			{
				iTodayFirstTime = 0;
			}

			// Every earlier failure has already returned, so this reports TDR_NO_ERROR.
			return iRet;
		}


	}
}
