namespace tdrStruct {
	/// <summary>
	/// One guild season schedule record; the begin time is kept as text exactly as it is read.
	/// </summary>
	public class ResGuildPvpSeasonConfig : tsf4g_csharp_interface {
	    public static readonly uint BASEVERSION = 1;
	
	    public static readonly uint CURRVERSION = 1;
	
	
	    /// <summary>请在[0-9223372036854775808]之间填写参数，缺省为9223372036854775808， 赛季ID</summary>
	    public int iId;

		/// <summary>请在[0-255]之间填写参数，缺省为255， 赛季开始时间</summary>
		public string szBeginTime;
		/// <summary>长度：64</summary>
	    public static readonly uint LENGTH_szBeginTime = 64;

		/// <summary>请在[0-2147483648]之间填写参数，缺省为2147483648， 赛季领取奖励次数</summary>
		public int iCycle;

		/// <summary>请在[0-255]之间填写参数，缺省为255， 赛季结束后奖励的工会数量</summary>
		public int iAwardGuildNum;


	    public ResGuildPvpSeasonConfig() {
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
			// Rejects a null or empty buffer, or a size larger than the array.
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf src_buf = new tsf4g_tdr_csharp.TdrReadBuf( ref buffer, size );
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.load( ref src_buf, cutVer );
			// usedSize is set even when load fails.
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


			//读取STRING
			int iTmpszBeginTime = 64;
			iRet = srcBuf.readFKString(ref this.szBeginTime, (int)(iTmpszBeginTime));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iCycle);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iAwardGuildNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			return iRet;
		}
	}
}
