/*
 * Describes one award row keyed by a ladder value and fills it from a binary buffer. The buffer
 * load reads the id, iLadder, a name string and a count. It then reads five nested ResAward
 * records from the same buffer and returns at the first read error.
 */
namespace tdrStruct
{
	using tsf4g_tdr_csharp;

	public class ResFreeMoveLadderAwardCfg : tsf4g_csharp_interface
	{
		//描述: ID;  范围: 有效不重复id    ;  
		public int iLadderAwardId;

		//描述: 冰场排位赛段位奖励  排位赛可用奖励
		public int iLadder;

		//描述: 临时奖励名字脚本看 
		public string szAwardNam;

		//描述: 奖励个数;  范围: [0,5]     ;  
		public int iAwardCount;

		//描述: 奖励  
		public ResAward[] astAwards;

		public ResFreeMoveLadderAwardCfg()
		{
			// Five slots exist from construction, so the load loop can call each one directly.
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

			usedSize = srcBuf.getUsedSize();

			return iRet;
		}

		public TdrError.ErrorType load( ref TdrReadBuf srcBuf, uint cutVer)
		{
			// disableEndian is called before the first field is read, and each nested ResAward
			// load runs on this same buffer.
			srcBuf.disableEndian();
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if(cutVer == 0 || cutVer > CURRVERSION) 
			{
				cutVer = CURRVERSION;
			} // if

			if(cutVer < BASEVERSION) 
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			} // if

			 iRet = srcBuf.readInt32( ref iLadderAwardId);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iLadder);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			{
				int iLength = (int) (LENGTH_szAwardNam);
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

			// If a caller has replaced astAwards with fewer than five entries, a fresh five-slot
			// array is made first; a longer array keeps its extra entries untouched.
			if(astAwards.Length < 5)
			{
				astAwards = new ResAward[5];
				for (int i = 0; i < 5; i++ )
				{
					 astAwards[i] = new  ResAward();
				}
			}
			// The loop count is fixed at five, not iAwardCount, so a count of 2 still reads five
			// ResAward blocks.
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
