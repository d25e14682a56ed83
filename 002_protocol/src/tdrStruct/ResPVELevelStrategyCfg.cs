/*
 * Decodes a level ID followed by a content string, read with a limit of 4048, from a TDR read
 * buffer, through a validating byte-array load that delegates to the stream load.
 */
namespace tdrStruct {
	public class ResPVELevelStrategyCfg : tsf4g_csharp_interface {
	    public static readonly uint BASEVERSION = 1;
	
	    public static readonly uint CURRVERSION = 1;
	
	
	    /// <summary>请在[0-2147483648]之间填写参数，缺省为2147483648， 关卡ID</summary>
	    public int iLevelID;

		/// <summary>请在[0-100000]之间填写参数，缺省为100000， 内容文案编号</summary>
		public string szContent;
		/// <summary>长度：4048</summary>
	    public static readonly uint LENGTH_szContent = 4048;


	    public ResPVELevelStrategyCfg() {
	    }

	    public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
			return iRet;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType load(
			ref byte[] buffer,
			int size,
			ref int usedSize,
			uint cutVer )
		{
			// A null or empty array, or a size beyond its length, is rejected before reading.
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf src_buf = new tsf4g_tdr_csharp.TdrReadBuf( ref buffer, size );
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.load( ref src_buf, cutVer );
			usedSize = src_buf.getUsedSize();
			return ret;
		}

		public tsf4g_tdr_csharp.TdrError.ErrorType load(
			ref tsf4g_tdr_csharp.TdrReadBuf srcBuf,
			uint cutVer )
		{
			srcBuf.disableEndian();
			tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

			//容错及检查
			if ( 0 == cutVer || CURRVERSION <= cutVer ) {
				// Any cutVer becomes 1, since both version constants are 1.
				cutVer = CURRVERSION ;
			}
			if ( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
			}

			//读取INT
			iRet = srcBuf.readInt32(ref this.iLevelID);
			// If the ID read fails, the content string is not read and keeps its previous value.
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取STRING
			int iTmpszContent = 4048;
			// 4048 must stay equal to LENGTH_szContent.
			iRet = srcBuf.readFKString(ref this.szContent, (int)(iTmpszContent));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			// At this point both reads returned TDR_NO_ERROR.
			return iRet;
		}
	}
}
