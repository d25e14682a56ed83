/*
 * Decodes four ints in order from a TDR read buffer: an ID, a resource ID, a count and a platform
 * value. The byte-array load validates the array and delegates to the stream load, which clamps
 * the version and returns at the first failed read.
 */
namespace tdrStruct {
	public class ResPlatLoginAwardCfg : tsf4g_csharp_interface {
	    public static readonly uint BASEVERSION = 1;
	
	    public static readonly uint CURRVERSION = 1;
	
	
	    /// <summary>请在[0-1048576]之间填写参数，缺省为1048576， 系统资源ID</summary>
	    public int iId;

		/// <summary>请在[0-1048576]之间填写参数，缺省为1048576， 奖励资源ID</summary>
		public int iResId;


		/// <summary>请在[0-255]之间填写参数，缺省为255， 奖励数量</summary>
		public int iNum;

		/// <summary>请在[0-255]之间填写参数，缺省为255， 对应平台 0表示全部 1QQ 2微信</summary>
		public int iPlat;


	    /// <summary>
	    /// Empty: all four fields start at zero.
	    /// </summary>
	    public ResPlatLoginAwardCfg() {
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
			// A size above the array length fails here; size 16 on a 16-byte array passes.
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf src_buf = new tsf4g_tdr_csharp.TdrReadBuf( ref buffer, size );
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.load( ref src_buf, cutVer );
			usedSize = src_buf.getUsedSize();
			// Written after the stream load, even on failure.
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
				// cutVer 0, or anything at or above 1, ends as 1.
				cutVer = CURRVERSION ;
			}
			if ( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
			}

			//读取INT
			iRet = srcBuf.readInt32(ref this.iId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iResId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iPlat);
			// The platform field is read last; a failure here leaves the first three fields
			// already updated.
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			return iRet;
		}
	}
}
