/*
 * Holds a count, a mode value and three ratio-and-time pairs, and fills them from a binary buffer.
 * The buffer load reads iFleeTimes and iGameMode as ints. It then reads a float ratio followed by
 * an int time, three times over, and returns at the first failed read.
 */
namespace tdrStruct
{
	using tsf4g_tdr_csharp;

	public class ResPVPFleePunishCfg : tsf4g_csharp_interface
	{
		//描述: 逃跑次数;  范围: [0,5]     ;  
		public int iFleeTimes;

		//描述: 游戏模式; 2：排位赛 3：休闲赛 范围: [0,5]     ;  
		public int iGameMode;

		//描述: 逃跑比例阈值;  范围: [0,1]     ;  
		public float fFleeRatio1;

		//描述: 惩罚时间1 范围: [0,2147483647]     ;  
		public int iFleePunishTime1;

		//描述: 逃跑比例阈值;  范围: [0,1]     ;  
		public float fFleeRatio2;

		//描述: 惩罚时间2;  范围: [0,2147483647]     ;  
		public int iFleePunishTime2;

		//描述: 逃跑比例阈值;  范围: [0,1]     ;  
		public float fFleeRatio3;

		//描述: 惩罚时间3;  范围: [0,2147483647]     ;  
		public int iFleePunishTime3;

		/// <summary>
		/// The constructor sets nothing, so every field stays at 0 until load runs.
		/// </summary>
		public ResPVPFleePunishCfg()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;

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
			// For example, a cutVer of 5 becomes CURRVERSION (1), and the BASEVERSION check that
			// follows then passes.
			if(cutVer == 0 || cutVer > CURRVERSION) 
			{
				cutVer = CURRVERSION;
			} // if

			if(cutVer < BASEVERSION) 
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			} // if

			 iRet = srcBuf.readInt32( ref iFleeTimes);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iGameMode);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 // The ratios are read with readFloat and the times with readInt32; swapping a read
			 // type would shift every later field.
			 iRet = srcBuf.readFloat( ref fFleeRatio1);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 // Each punish time is read right after its ratio, so pair 1 is fFleeRatio1 followed
			 // by iFleePunishTime1.
			 iRet = srcBuf.readInt32( ref iFleePunishTime1);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readFloat( ref fFleeRatio2);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iFleePunishTime2);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readFloat( ref fFleeRatio3);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 // This is the last field; nothing here checks that the ratios lie in [0,1] or that
			 // they rise from pair to pair.
			 iRet = srcBuf.readInt32( ref iFleePunishTime3);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}
	}
}
