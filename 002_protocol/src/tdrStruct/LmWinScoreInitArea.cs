/*
 * Holds a lower and an upper 32-bit bound and fills them from a binary buffer. The byte-array load
 * checks the array, wraps it in a TdrReadBuf and hands it to the buffer load. The buffer load
 * reads iLower, then iUpper, and returns at the first read error.
 */
namespace tdrStruct
{
	using tsf4g_tdr_csharp;

	public class LmWinScoreInitArea : tsf4g_csharp_interface
	{
		//描述: 理论胜点，开始独立计算妖气值最小值  
		public int iLower;

		//描述: 理论胜点，开始独立计算妖气值最大值  
		public int iUpper;

		public LmWinScoreInitArea()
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
			// A null or empty array, or a size larger than the array, returns before any field
			// changes.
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

			 iRet = srcBuf.readInt32( ref iLower);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			 iRet = srcBuf.readInt32( ref iUpper);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}
	}
}
