/*
 * Holds a reward row for a rank range with five ResAward entries and two mail strings, and fills
 * it from a binary buffer. The buffer load reads the id, the rank begin and end, and the count. It
 * then reads five nested ResAward records, then the title and content strings, and returns at the
 * first failed read.
 */
namespace tdrStruct
{
	using tsf4g_tdr_csharp;

	/**
	* @brief 联盟排行榜奖励配置信息
	**/
	public class ResLmRankCfg : tsf4g_csharp_interface
	{
		//描述: 联盟ID  
		public int iLmId;

		//描述: 排名开始  
		public int iRankBegin;

		//描述: 排名结束  
		public int iRankEnd;

		//描述: 奖励个数  
		public int iAwardCount;

		//描述: 奖励  
		public ResAward[] astAwards;

		//描述: 邮件标题  
		public string szMailTitle;

		//描述: 邮件内容  
		public string szMailContent;

		public ResLmRankCfg()
		{
			// All five slots are created here, so the load loop finds an object in each unless a
			// caller replaces one.
			astAwards = new ResAward[5];
			for (int i = 0; i < 5; i++ )
			{
				 astAwards[i] = new  ResAward();
			}
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// These lengths, 128 for the title and 1024 for the content, are the length arguments for
		/// the two string reads at the end of load.
		/// </summary>
		public static readonly uint LENGTH_szMailTitle = 128;
		public static readonly uint LENGTH_szMailContent = 1024;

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

			 iRet = srcBuf.readInt32( ref iLmId);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iRankBegin);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iRankEnd);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iAwardCount);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			// A shorter array supplied by a caller is swapped for five new ResAward objects;
			// entries beyond five are left as they are.
			if(astAwards.Length < 5)
			{
				astAwards = new ResAward[5];
				for (int i = 0; i < 5; i++ )
				{
					 astAwards[i] = new  ResAward();
				}
			}
			// Five awards are read regardless of iAwardCount and before the mail strings, so a
			// failing award read leaves both strings unchanged.
			for (int i = 0; i < 5; i++ )
			{
				iRet = astAwards[i].load( ref srcBuf, cutVer);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			{
				int iLength = (int) (LENGTH_szMailTitle);
				 iRet = srcBuf.readFKString( ref szMailTitle, iLength);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			{
				int iLength = (int) (LENGTH_szMailContent);
				 iRet = srcBuf.readFKString( ref szMailContent, iLength);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			return iRet;
		}
	}
}
