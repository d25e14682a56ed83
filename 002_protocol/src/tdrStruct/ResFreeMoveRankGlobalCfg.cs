/*
 * Holds a global row made of an id, a time string and a cycle value, and fills it from a binary
 * buffer. The byte-array load validates the array and passes a TdrReadBuf to the buffer load. The
 * buffer load reads iId, szBeginTime and iCycle in that order and returns at the first error.
 */
namespace tdrStruct
{
	using tsf4g_tdr_csharp;

	/**
	* @brief 疯狂飞车排位赛全局配置
	**/
	public class ResFreeMoveRankGlobalCfg : tsf4g_csharp_interface
	{
		/// <summary>
		/// 描述: Id  
		/// </summary>
		public int iId;

		/// <summary>
		/// 描述: 开始年月日 
		/// </summary>
		public string szBeginTime;

		/// <summary>
		/// 描述: 段位赛结算周期;  范围: [0,2147483647]     ;  
		/// </summary>
		public int iCycle;

		public ResFreeMoveRankGlobalCfg()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// This value is passed to the string read as the length argument for szBeginTime.
		/// </summary>
		public static readonly uint LENGTH_szBeginTime = 64;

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
			// For example, a cutVer of 0 becomes CURRVERSION (1), and so does a cutVer of 4.
			if(cutVer == 0 || cutVer > CURRVERSION) 
			{
				cutVer = CURRVERSION;
			} // if

			if(cutVer < BASEVERSION) 
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			} // if

			 iRet = srcBuf.readInt32( ref iId);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			{
				int iLength = (int) (LENGTH_szBeginTime);
				 iRet = srcBuf.readFKString( ref szBeginTime, iLength);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			 // iCycle is read only after the string read succeeds, so a failed string read leaves
			 // it unchanged.
			 iRet = srcBuf.readInt32( ref iCycle);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}
	}
}
