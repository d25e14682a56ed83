/*
 * Holds one configuration row and fills it from a binary buffer. The row mixes ints, fixed-length
 * strings, five StepOpen time windows, an unsigned time value and a double. The byte-array load
 * checks the array, wraps the first size bytes in a TdrReadBuf and calls the buffer load. That
 * load reads every field strictly in declaration order, shares one buffer with the nested StepOpen
 * loads, and returns the first error it meets. Fields read before a failing read keep their new
 * values and the rest keep their old ones, so a failed load can leave a mix of old and new data.
 */
namespace tdrStruct
{
	using tsf4g_tdr_csharp;

	/**
	* @brief 联盟组队匹配竞技表数据
	**/
	public class ResLmCommCfg : tsf4g_csharp_interface
	{
		//描述: 联盟ID  
		public int iLmId;

		//描述: 联盟名称  
		public string szLmName;

		//描述: 开始时间  
		public string szBeginTime;

		//描述: 结束时间  
		public string szEndTime;

		//描述: 奖励发放时间  
		public string szRewardTime;

		//描述: 报名开始时间  
		public string szApplyBeginTime;

		//描述: 报名结束时间  
		public string szApplyEndTime;

		//描述: 显示开始时间  
		public string szShowBeginTime;

		//描述: 显示结束时间  
		public string szShowEndTime;

		//描述: 分站环节活动开启数量  达到了这个数量就认为所有分站环节开启了
//赛季登录初始化时统计时间点在这个数量分站环节时间段内的个数达到这个数量就
//开启赛季新增活动
		public int iCount;

		//描述: 分站环节活动开启时间表  
		public StepOpen[] astStepOpen;

		//描述: 刷新将ID的时间点  
		public uint tFreshGodTime;

		//描述: 新赛季初始的elo  
		public int iInitElo;

		//描述: 达到此军衔需要为top级  
		public int iMilitaryRankLevel;

		//描述: 默认分段数  
		public int iPlaceCount;

		//描述: 默认最高档位  
		public int iPlaceMaxGrade;

		//描述: 名称图片  
		public string szNamePicture;

		//描述: 奖励图片  
		public string szRewardPicture;

		//描述: 开启g1容纳玩家数  
		public int iK1Num;

		//描述: assert:iK1>0  
		public int iK1;

		//描述: 理论胜点超神时,生成k2名超神玩家  
		public int iK2Rank;

		//描述: elo区分度(方差)  
		public int iK2;

		//描述: 到达了k3个理论超神玩家时,刚好r名理论超神名额  
		public int iK3;

		//描述: 碎片化理论胜点下限,可超神,可显示大大大大圣  
		public int iGodWinScoreLower;

		//描述: 奖励文案  
		public string szAwardDescription;

		//描述: 第一次定级时的理论胜点区间,视为青铜1  
		public int iGradingInitWinScoreLower;

		//描述: 第一次定级时的理论胜点区间,视为青铜1  
		public int iGradingInitWinScoreUpper;

		//描述: 晋级成功新理论胜点区间  
		public int iPromoteSuccInitWinScoreLower;

		//描述: 晋级成功新理论胜点区间  
		public int iPromoteSuccInitWinScoreUpper;

		//描述: 晋级失败新理论胜点区间  
		public int iPromoteFailInitWinScoreLower;

		//描述: 晋级失败新理论胜点区间  
		public int iPromoteFailInitWinScoreUpper;

		//描述: 排位、炫技被组队降级,降级后理论胜点区间  
		public int iDemoteInitWinScoreLower;

		//描述: 排位、炫技被组队降级,降级后理论胜点区间  
		public int iDemoteInitWinScoreUpper;

		//描述: 匹配Ai时匹配Ai方期望段位档位上限(B3开启为了自己匹配用)  
		public int iMatchAiGradeUpper;

		//描述: 匹配Ai时匹配Ai方当月累计胜率上限(B3开启匹配自己用)  
		public int iMatchAiWinningRateUpper;

		//描述: 匹配Ai时降级率  
		public int iMatchAiK1;

		//描述: 匹配Ai时降级率  
		public int iMatchAiK2;

		//描述: 匹配Ai时匹配Ai方显示军衔上限(J1-41)  
		public int iMatchAiK3;

		//描述: 上一赛季记录对应赛季ID  
		public int iLastLmId;

		//描述: 继承上赛季elo需要乘的比重  
		public double dInitEloBackFactor;

		//描述: 新赛季段位继承最小elo  
		public int iInitEloLower;

		//描述: 新赛季段位继承最大elo  
		public int iInitEloUpper;

		//描述: 匹配尝试时小于该值的匹配不了Ai  
		public int iMatchAiEloUpper;

		//描述: 达成这个档位时,相邻赢增加的炫技分数  
		public int iWinScoreIncLower;

		//描述: 达成这个档位时,相邻输减少的炫技分数  
		public int iWinScoreDecUpper;

		/// <summary>
		/// The constructor builds the five StepOpen slots up front, so load can read into them
		/// without allocating.
		/// </summary>
		public ResLmCommCfg()
		{
			// Five matches both the array size checked in load and the number of StepOpen records
			// load reads.
			astStepOpen = new StepOpen[5];
			for (int i = 0; i < 5; i++ )
			{
				 astStepOpen[i] = new  StepOpen();
			}
		}

		/// <summary>
		/// Both version numbers are 1, so every accepted cutVer is clamped to 1 before the reads
		/// below.
		/// </summary>
		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// Each LENGTH_ value is handed to readFKString as the length argument for its string
		/// field: the two picture fields use 255, the award text uses 256 and the rest use 64.
		/// </summary>
		public static readonly uint LENGTH_szLmName = 64;
		public static readonly uint LENGTH_szBeginTime = 64;
		public static readonly uint LENGTH_szEndTime = 64;
		public static readonly uint LENGTH_szRewardTime = 64;
		public static readonly uint LENGTH_szApplyBeginTime = 64;
		public static readonly uint LENGTH_szApplyEndTime = 64;
		public static readonly uint LENGTH_szShowBeginTime = 64;
		public static readonly uint LENGTH_szShowEndTime = 64;
		public static readonly uint LENGTH_szNamePicture = 255;
		public static readonly uint LENGTH_szRewardPicture = 255;
		public static readonly uint LENGTH_szAwardDescription = 256;

		/// <summary>
		/// construct changes no field and always returns TDR_NO_ERROR.
		/// </summary>
		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;
			 
			return iRet;
		}

		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{
			// A null or empty array, or a size over the array length, returns
			// TDR_ERR_INVALID_BUFFER_PARAMETER with no field touched and usedSize unchanged.
			if(buffer == null || 0 == buffer.GetLength(0) || (size > buffer.GetLength(0))) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			} // if

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = load(ref  srcBuf, cutVer);

			// usedSize is taken from the buffer after every attempt, whether or not it succeeded.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType load( ref TdrReadBuf srcBuf, uint cutVer)
		{
			// disableEndian is set on the buffer before any read, and each StepOpen load calls it
			// again on the same buffer.
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			// For example, a cutVer of 0 or 9 becomes CURRVERSION (1), and a cutVer of 1 stays 1.
			if(cutVer == 0 || cutVer > CURRVERSION) 
			{
				cutVer = CURRVERSION;
			} // if

			// cutVer is at least 1 after the clamp, so this returns only if BASEVERSION is raised
			// above the clamped version.
			if(cutVer < BASEVERSION) 
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			} // if

			 // The order of the reads below is the byte layout of the record, so moving, adding or
			 // dropping a read shifts every later field.
			 iRet = srcBuf.readInt32( ref iLmId);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			{
				// The block scope lets each string read reuse the name iLength.
				int iLength = (int) (LENGTH_szLmName);
				 iRet = srcBuf.readFKString( ref szLmName, iLength);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			{
				int iLength = (int) (LENGTH_szBeginTime);
				 iRet = srcBuf.readFKString( ref szBeginTime, iLength);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			{
				int iLength = (int) (LENGTH_szEndTime);
				 iRet = srcBuf.readFKString( ref szEndTime, iLength);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			{
				int iLength = (int) (LENGTH_szRewardTime);
				 iRet = srcBuf.readFKString( ref szRewardTime, iLength);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			{
				int iLength = (int) (LENGTH_szApplyBeginTime);
				 iRet = srcBuf.readFKString( ref szApplyBeginTime, iLength);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			{
				int iLength = (int) (LENGTH_szApplyEndTime);
				 iRet = srcBuf.readFKString( ref szApplyEndTime, iLength);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			{
				int iLength = (int) (LENGTH_szShowBeginTime);
				 iRet = srcBuf.readFKString( ref szShowBeginTime, iLength);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			{
				int iLength = (int) (LENGTH_szShowEndTime);
				 iRet = srcBuf.readFKString( ref szShowEndTime, iLength);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			 // iCount is read as a plain int and does not limit how many StepOpen entries follow.
			 iRet = srcBuf.readInt32( ref iCount);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// An array a caller has shortened is replaced by five fresh StepOpen objects; a longer
			// array keeps its entries past index 4 unread.
			if(astStepOpen.Length < 5)
			{
				astStepOpen = new StepOpen[5];
				for (int i = 0; i < 5; i++ )
				{
					 astStepOpen[i] = new  StepOpen();
				}
			}
			// Exactly five StepOpen records are read in a row; each gets the clamped cutVer, and
			// the loop returns at the first failed read.
			for (int i = 0; i < 5; i++ )
			{
				iRet = astStepOpen[i].load( ref srcBuf, cutVer);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			 // tFreshGodTime is read as an unsigned 32-bit value, unlike the signed ints around
			 // it.
			 iRet = srcBuf.readUInt32( ref tFreshGodTime);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iInitElo);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iMilitaryRankLevel);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iPlaceCount);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iPlaceMaxGrade);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			{
				int iLength = (int) (LENGTH_szNamePicture);
				 iRet = srcBuf.readFKString( ref szNamePicture, iLength);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			{
				int iLength = (int) (LENGTH_szRewardPicture);
				 iRet = srcBuf.readFKString( ref szRewardPicture, iLength);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			 // These ints are read in the order iK1Num, iK1, iK2Rank, iK2, iK3, with iK2Rank
			 // between iK1 and iK2, so the sender's layout must use the same order.
			 iRet = srcBuf.readInt32( ref iK1Num);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iK1);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iK2Rank);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iK2);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iK3);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iGodWinScoreLower);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			{
				// The award text is read with a length argument of 256, one more than the two
				// picture strings.
				int iLength = (int) (LENGTH_szAwardDescription);
				 iRet = srcBuf.readFKString( ref szAwardDescription, iLength);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			 // Eight ints follow as four lower/upper pairs, each lower read before its upper;
			 // nothing here checks that lower does not exceed upper.
			 iRet = srcBuf.readInt32( ref iGradingInitWinScoreLower);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iGradingInitWinScoreUpper);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iPromoteSuccInitWinScoreLower);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iPromoteSuccInitWinScoreUpper);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iPromoteFailInitWinScoreLower);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iPromoteFailInitWinScoreUpper);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iDemoteInitWinScoreLower);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iDemoteInitWinScoreUpper);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iMatchAiGradeUpper);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iMatchAiWinningRateUpper);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 // iMatchAiK1, iMatchAiK2 and iMatchAiK3 are read as three separate ints in that
			 // order, after the two match-AI limits.
			 iRet = srcBuf.readInt32( ref iMatchAiK1);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iMatchAiK2);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iMatchAiK3);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iLastLmId);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 // dInitEloBackFactor is the only double in the record; it is read with readDouble
			 // between iLastLmId and iInitEloLower.
			 iRet = srcBuf.readDouble( ref dInitEloBackFactor);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 // iInitEloLower and iInitEloUpper are stored as read; no clamping or ordering is
			 // applied here.
			 iRet = srcBuf.readInt32( ref iInitEloLower);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iInitEloUpper);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iMatchAiEloUpper);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iWinScoreIncLower);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 // iWinScoreDecUpper is the last field, and once it reads without error the method
			 // returns TDR_NO_ERROR.
			 iRet = srcBuf.readInt32( ref iWinScoreDecUpper);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// This line is reached only when every read has succeeded, so iRet holds TDR_NO_ERROR.
			return iRet;
		}
	}
}
