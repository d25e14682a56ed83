/*
 * Holds an id, a title string and a default int, and fills them from a binary buffer in that
 * order. The byte-array load validates the array, wraps it in a TdrReadBuf, calls the buffer load
 * and reports usedSize from the buffer.
 */
namespace tdrStruct
{
	using tsf4g_tdr_csharp;

	/**
	* @brief 大厅红点配置
	**/
	public class ResLobbyRedPointCfg : tsf4g_csharp_interface
	{
		public int iId;

		/// <summary>
		/// 描述: 标题 ;  范围: [0,128]     ;  
		/// </summary>
		public string szTitle;

		/// <summary>
		/// 描述: 默认值;  范围: [0,1000000]     ;  
		/// </summary>
		public int iDefaultValue;

		public ResLobbyRedPointCfg()
		{
		}

		public static readonly uint BASEVERSION = 1;
		public static readonly uint CURRVERSION = 1;
		/// <summary>
		/// This is the length argument passed when reading szTitle.
		/// </summary>
		public static readonly uint LENGTH_szTitle = 128;

		public TdrError.ErrorType construct()
		{
			TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;
			 
			return iRet;
		}

		public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
		{
			// A null array, an empty array or a size larger than the array is rejected before the
			// reader is built.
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
			// A cutVer of 0, or any value above 1, is clamped to 1, the only version this type
			// has.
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
				int iLength = (int) (LENGTH_szTitle);
				 iRet = srcBuf.readFKString( ref szTitle, iLength);
				if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
				{
					return iRet;
				}
			}

			 // iDefaultValue is read only after szTitle succeeds, so a failed title read returns
			 // with it unchanged.
			 iRet = srcBuf.readInt32( ref iDefaultValue);
			if(iRet != TdrError.ErrorType.TDR_NO_ERROR)
			{
				return iRet;
			}

			return iRet;
		}
	}
}
