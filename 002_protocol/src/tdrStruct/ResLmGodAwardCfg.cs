/*
 * Decodes one ranking award configuration record from a TDR read buffer. The stream load first
 * reads four ints (ID, rank range start and end, award count), then five nested ResAward records.
 * It then reads the mail title (limit 128), the mail content (limit 1024) and a final title int.
 * The byte-array load validates the buffer and delegates to the stream load, and any failed read
 * returns at once.
 */
namespace tdrStruct {
	public class ResLmGodAwardCfg : tsf4g_csharp_interface {
	    public static readonly uint BASEVERSION = 1;
	
	    public static readonly uint CURRVERSION = 1;
	
	
	    /// <summary>请在[1-65535]之间填写参数，缺省为65535， 对应拉力赛排行榜ID</summary>
	    public int iLmId;

		/// <summary>请在[1-65535]之间填写参数，缺省为65535， 排名区间起始</summary>
		public int iRankBegin;

		/// <summary>请在[1-65535]之间填写参数，缺省为65535， 排名区间终止</summary>
		public int iRankEnd;

		/// <summary>请在[1-65535]之间填写参数，缺省为65535， 奖励个数</summary>
		public int iAwardCount;

		/// <summary>请在[1-5]之间填写参数，缺省为5， 奖励列表</summary>
		public ResAward[] astAwards;

		/// <summary>请在[1-2147483648]之间填写参数，缺省为2147483648， 邮件标题</summary>
		public string szMailTitle;
		/// <summary>长度：128</summary>
	    public static readonly uint LENGTH_szMailTitle = 128;

		/// <summary>请在[1-2147483648]之间填写参数，缺省为2147483648， 前端显示的邮件内容文案</summary>
		public string szMailContent;
		/// <summary>长度：1024</summary>
	    public static readonly uint LENGTH_szMailContent = 1024;

		/// <summary>请在[1-2147483648]之间填写参数，缺省为2147483648， 称号ID</summary>
		public int iTitle;


	    /// <summary>
	    /// Pre-creates the five award slots that the stream load fills in place.
	    /// </summary>
	    public ResLmGodAwardCfg() {
			astAwards = new ResAward[5];
			for(int i = 0; i < (int)(5); ++i) {
				astAwards[i] = new ResAward();
			}
	    }

	    /// <summary>
	    /// Always returns TDR_NO_ERROR and changes nothing.
	    /// </summary>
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
			// A null array, an empty array, or a size above the array length returns
			// TDR_ERR_INVALID_BUFFER_PARAMETER.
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
				// cutVer 0, or any value at or above CURRVERSION, is capped to 1.
				cutVer = CURRVERSION ;
			}
			if ( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
			}

			//读取INT
			iRet = srcBuf.readInt32(ref this.iLmId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iRankBegin);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iRankEnd);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iAwardCount);
			// Read and stored, but the loop below reads five awards whatever this holds; a count
			// of 3 still consumes five records.
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取STRUCT
			if (astAwards.Length < 5) {
				// Only rebuilt if the array has been shortened below five.
				astAwards = new ResAward[5];
				for(int i = 0; i < (int)(5); ++i) {
					astAwards[i] = new ResAward();
				}
			}
			for (int i = 0; i < 5; i++) {
				// The awards sit between the ints and the strings on the wire, so moving this loop
				// would misalign the mail fields.
				iRet = astAwards[i].load(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
					return iRet;
				}
			}


			//读取STRING
			int iTmpszMailTitle = 128;
			iRet = srcBuf.readFKString(ref this.szMailTitle, (int)(iTmpszMailTitle));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取STRING
			int iTmpszMailContent = 1024;
			// Uses 1024, matching LENGTH_szMailContent.
			iRet = srcBuf.readFKString(ref this.szMailContent, (int)(iTmpszMailContent));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iTitle);
			// iTitle is the last field; if any earlier read fails, it is not updated.
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			return iRet;
		}
	}
}
