/*
 * Decodes one season rank-award record from a TDR read buffer: three ints, two bounded strings, an
 * award count, then five nested ResAward records, read in that fixed order. The byte-array load
 * validates its arguments, wraps them in a TdrReadBuf and delegates to the stream load. The stream
 * load clamps the version, fills this object's fields and returns at the first error. The
 * constructor pre-creates the five award slots that the stream load fills in place.
 */
namespace tdrStruct {
	public class ResGuildFreeMoveSeasonAllRankAward : tsf4g_csharp_interface {
	    public static readonly uint BASEVERSION = 1;
	
	    public static readonly uint CURRVERSION = 1;
	
	
	    /// <summary>请在[0-2147483648]之间填写参数，缺省为18446744073709551616， 赛季排名奖励ID</summary>
	    public int iRankAwardId;

		/// <summary>请在[0-9999]之间填写参数，缺省为10000， 奖励最大名次</summary>
		public int iMaxAwardRank;

		/// <summary>请在[0-9999]之间填写参数，缺省为10000， 奖励最小名次</summary>
		public int iMinAwardRank;

		/// <summary>请在[1-256]之间填写参数，缺省为256， 赛季排名奖励邮件标题</summary>
		public string szAwardNam;
		/// <summary>长度：64</summary>
	    public static readonly uint LENGTH_szAwardNam = 64;

		/// <summary>请在[1-1000]之间填写参数，缺省为1000， 赛季排名奖励邮件内容</summary>
		public string szAwardContent;
		/// <summary>长度：256</summary>
	    public static readonly uint LENGTH_szAwardContent = 256;

		/// <summary>请在[0-100000]之间填写参数，缺省为100000， 奖励个数</summary>
		public int iAwardCount;

		/// <summary>请在[0-65535]之间填写参数，缺省为65535， 奖励列表</summary>
		public ResAward[] astAwards;
		/// <summary>
		/// Pre-filling all five slots matters because the stream load calls load on each existing
		/// entry instead of allocating new ones.
		/// </summary>
		public ResGuildFreeMoveSeasonAllRankAward() {
			astAwards = new ResAward[5];
			for(int i = 0; i < (int)(5); ++i) {
				astAwards[i] = new ResAward();
			}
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
			// A null or empty array, or a size larger than the array, returns
			// TDR_ERR_INVALID_BUFFER_PARAMETER before reading; size 40 on a 32-byte array fails
			// here.
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf src_buf = new tsf4g_tdr_csharp.TdrReadBuf( ref buffer, size );
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.load( ref src_buf, cutVer );
			// usedSize is written even when ret is an error, so callers should check ret first.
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
				// Both version constants are 1, so cutVer 0 and cutVer 7 both become 1.
				cutVer = CURRVERSION ;
			}
			if ( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
			}

			//读取INT
			iRet = srcBuf.readInt32(ref this.iRankAwardId);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iMaxAwardRank);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iMinAwardRank);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取STRING
			int iTmpszAwardNam = 64;
			iRet = srcBuf.readFKString(ref this.szAwardNam, (int)(iTmpszAwardNam));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取STRING
			int iTmpszAwardContent = 256;
			iRet = srcBuf.readFKString(ref this.szAwardContent, (int)(iTmpszAwardContent));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iAwardCount);
			// The count is only stored: the loop below always reads five entries, so a count of 2
			// still consumes five records.
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取STRUCT
			if (astAwards.Length < 5) {
				astAwards = new ResAward[5];
				for(int i = 0; i < (int)(5); ++i) {
					astAwards[i] = new ResAward();
				}
			}
			for (int i = 0; i < 5; i++) {
				iRet = astAwards[i].load(ref srcBuf, cutVer);
				if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
					return iRet;
				}
			}


			return iRet;
		}
	}
}
