/*
 * Decodes VIP level records whose reward lists are nested records. ResGiftItem reads three 32-bit
 * integers. ResVipCfg reads its own integers and strings, and partway through it calls
 * ResGiftItem's reader-based load twelve times on the same TdrReadBuf: six times for astGifts and
 * six for astOnceGifts. Each nested read therefore advances the shared reader, and the outer read
 * continues where the last item stopped. Both arrays are created with six entries in the
 * constructor and reused on each load.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
	/// <summary>
	/// One reward entry: iResID, iRevID and iNum, read as three consecutive 32-bit integers.
	/// ResVipCfg embeds two six-entry arrays of these.
	/// </summary>
	public class ResGiftItem : tsf4g_csharp_interface
	{
		public ResGiftItem()
		{
		}

		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		public TdrError.ErrorType load( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
			TdrError.ErrorType ret = this.load( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		/// <summary>
		/// Used both on its own and from ResVipCfg.load, which passes its already normalized cutVer
		/// and the shared reader.
		/// </summary>
		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer )
		{
			srcBuf.disableEndian();
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32( ref iResID );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iRevID );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iNum );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			return ret;
		}

		public int iResID;	/*资源ID*/
		public int iRevID;	/*反向修改资源ID*/
		public int iNum;	/*数量*/
	}

	/// <summary>
	/// A VIP level record. Its layout is eight integers, six gift items, iOnceGiftCount, six more
	/// gift items, iScoreBonus, two strings with a count of 1024, then seven integers.
	/// </summary>
	public class ResVipCfg : tsf4g_csharp_interface
	{
		/// <summary>
		/// Fills both arrays with six new items so load can decode into them without allocating.
		/// The 6 here must match the loop bounds in load.
		/// </summary>
		public ResVipCfg()
		{
			astGifts = new ResGiftItem[ 6 ];
			for (int i=0; i < 6; ++i)
			{
				astGifts[i] = new ResGiftItem();
			}
			astOnceGifts = new ResGiftItem[ 6 ];
			for (int i=0; i < 6; ++i)
			{
				astOnceGifts[i] = new ResGiftItem();
			}
		}

		public readonly static uint BASEVERSION = 1;
		public readonly static uint CURRVERSION = 1;
		public readonly static uint LENGTH_szDecri = 1024;
		public readonly static uint LENGTH_szAdditionalDecri = 1024;
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			return ret;
		}

		public TdrError.ErrorType load( ref byte[] buffer, int size, ref int usedSize, uint cutVer )
		{
			if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}

			TdrReadBuf srcBuf = new TdrReadBuf( ref buffer, size );
			TdrError.ErrorType ret = this.load( ref srcBuf, cutVer );
			usedSize = srcBuf.getUsedSize();
			return ret;
		}

		public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer )
		{
			srcBuf.disableEndian();
			TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

			// cutVer is normalized once here and then handed unchanged to every nested item.
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}

			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}

			ret = srcBuf.readInt32( ref iLevel );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iSaveGem );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iVigorBuyCount );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iGoldBuyCount );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iAttrPointCount );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iDailyFreeSweepCount );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iSweepBuyCount );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iGiftCount );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// Rebuilds the array only if a caller replaced it with one of fewer than six entries.
			// A longer array is kept, and only its first six entries are loaded.
			if ( astGifts.Length < 6 )
			{
				astGifts = new ResGiftItem[ 6 ];
				for (int i=0; i < 6; ++i)
				{
					astGifts[i] = new ResGiftItem();
				}
			}
			// Exactly six items are read whatever iGiftCount holds. For example, an iGiftCount of
			// 2 still consumes six items from the reader.
			for ( int i = 0 ; i < 6 ; i++ )
			{
				// Each item gets the same reader and picks up where the previous one ended. A
				// failure in item 3 returns at once and leaves items 4 and 5 with their old
				// values.
				ret = astGifts[i].load( ref srcBuf, cutVer );
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			ret = srcBuf.readInt32( ref iOnceGiftCount );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			// Same guard and six-item read as for astGifts, independent of iOnceGiftCount.
			if ( astOnceGifts.Length < 6 )
			{
				astOnceGifts = new ResGiftItem[ 6 ];
				for (int i=0; i < 6; ++i)
				{
					astOnceGifts[i] = new ResGiftItem();
				}
			}
			for ( int i = 0 ; i < 6 ; i++ )
			{
				ret = astOnceGifts[i].load( ref srcBuf, cutVer );
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			ret = srcBuf.readInt32( ref iScoreBonus );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			{
				// Both description strings use 1024, matching LENGTH_szDecri and
				// LENGTH_szAdditionalDecri.
				int count = 1024;
				ret = srcBuf.readFKString( ref szDecri, count );
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			{
				int count = 1024;
				ret = srcBuf.readFKString( ref szAdditionalDecri, count );
				if (TdrError.ErrorType.TDR_NO_ERROR != ret)
				{
					return ret;
				}
			}

			// The final seven integers come after both strings, so a failed string read leaves
			// them untouched.
			ret = srcBuf.readInt32( ref iPveTimesResetTimes );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iFriendHelpGoldAwardRate );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iChlgRebornMaxTimes );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iChlgItemTypeNum );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iPvpAdditionalItemCount );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iPvpAdditionalFullReward );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			ret = srcBuf.readInt32( ref iPveAdditionalReliveCoinCount );
			if (TdrError.ErrorType.TDR_NO_ERROR != ret)
			{
				return ret;
			}

			return ret;
		}

		public int iLevel;	/*等级*/
		public int iSaveGem;	/*存储钻石*/
		public int iVigorBuyCount;	/*体力购买次数*/
		public int iGoldBuyCount;	/*金钱购买次数*/
		public int iAttrPointCount;	/*属性点重置次数*/
		public int iDailyFreeSweepCount;	/*每日免费扫荡次数*/
		public int iSweepBuyCount;	/*扫荡购买次数*/
		public int iGiftCount;	/*奖励数*/
		public ResGiftItem[] astGifts;	/*奖励*/
		public int iOnceGiftCount;	/*限令奖励数*/
		public ResGiftItem[] astOnceGifts;	/*限今奖励*/
		public int iScoreBonus;	/*积分倍数*/
		public string szDecri;	/*VIP描述*/
		public string szAdditionalDecri;	/*解释*/
		public int iPveTimesResetTimes;	/*副本次数刷新次数*/
		public int iFriendHelpGoldAwardRate;	/*助战金币奖励*/
		public int iChlgRebornMaxTimes;	/*复活次数*/
		public int iChlgItemTypeNum;	/*道具栏型*/
		public int iPvpAdditionalItemCount;	/*PVP额外奖励物加成*/
		public int iPvpAdditionalFullReward;	/*PVP额外满星*/
		public int iPveAdditionalReliveCoinCount;	/*副本金币复活次数*/
	}
}
