/*
 * Describes one award row for a rank range and fills it from a binary buffer. The byte-array load
 * validates the array and delegates to the buffer load. The buffer load reads the id, the two rank
 * bounds, a name string and a count, then five nested ResAward records from the same buffer. Each
 * read returns at its first error, and fields read before that error keep their new values.
 */
namespace tdrStruct
{
	using tsf4g_tdr_csharp;

	/**
	* @brief 疯狂飞车排位赛阶段段位奖励
	**/
	public class ResFreeMoveAreaRankAwardCfg : tsf4g_csharp_interface
	{
		/// <summary>
		/// 描述: ID;  范围: 有效不重复id    ;  
		/// </summary>
		public int iRankAwardId;

		/// <summary>
		/// 描述: 排名上限,大于等于本排名 ;  范围: [0,2147483647]     ;  
		/// </summary>
		public int iMaxAwardRank;

		/// <summary>
		/// 描述: 排名下限,小于等于本排名 ;  范围: [0,2147483647]     ;  
		/// </summary>
		public int iMinAwardRank;

		/// <summary>
		/// 描述: 临时奖励名字脚本看 
		/// </summary>
		public string szAwardNam;

		/// <summary>
		/// 描述: 奖励个数;  范围: [0,5]     ;  
		/// </summary>
		public int iAwardCount;

		/// <summary>
		/// 描述: 奖励  
		/// </summary>
		public ResAward[] astAwards;

		/// <summary>
		/// All five award slots are filled here, so load can call into each slot directly.
		/// </summary>
		public ResFreeMoveAreaRankAwardCfg()
		{
			astAwards = new ResAward[5];
			for (int i = 0; i < 5; i++ )
			{
				 astAwards[i] = new  ResAward();
			}
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		public static readonly uint LENGTH_szAwardNam = 64;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;
			 
			return iRet;
		}

		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{
			if(buffer == null || 0 == buffer.GetLength(0) || (size > buffer.GetLength(0))) 
			{
				return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			} // if

			TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
			TdrError.ErrorType iRet = load(ref  srcBuf, cutVer);

			// usedSize is written whether or not the load succeeded.
			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType load( ref TdrReadBuf srcBuf, uint cutVer)
		{
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			// A cutVer of 0 or above CURRVERSION is clamped to CURRVERSION; with both versions at
			// 1, inputs 0 and 3 both become 1.
			if(cutVer == 0 || cutVer > CURRVERSION) 
			{
				cutVer = CURRVERSION;
			} // if

			if(cutVer < BASEVERSION) 
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			} // if

			 iRet = srcBuf.readInt32( ref iRankAwardId);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iMaxAwardRank);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iMinAwardRank);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			{
				int iLength = (int) (LENGTH_szAwardNam);
				 // The name is read with LENGTH_szAwardNam (64) as its length argument.
				 iRet = srcBuf.readFKString( ref szAwardNam, iLength);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			 iRet = srcBuf.readInt32( ref iAwardCount);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// The array is rebuilt only when a caller has shrunk it below five; a longer array
			// keeps its extra entries unread.
			if(astAwards.Length < 5)
			{
				astAwards = new ResAward[5];
				for (int i = 0; i < 5; i++ )
				{
					 astAwards[i] = new  ResAward();
				}
			}
			// All five awards are read whatever iAwardCount holds, and each one gets the clamped
			// cutVer.
			for (int i = 0; i < 5; i++ )
			{
				iRet = astAwards[i].load( ref srcBuf, cutVer);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			return iRet;
		}
	}
}
