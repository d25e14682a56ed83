/*
 * Decodes one level configuration record from a TDR read buffer: an int level, a name string
 * (limit 32), and four ints covering the Elo range and the win and loss score rates. These are
 * followed by an icon string (limit 20), then four more ints. The byte-array load validates the
 * array and hands a TdrReadBuf to the stream load. The stream load clamps the version, reads all
 * eleven fields in declaration order and returns at the first failed read.
 */
namespace tdrStruct {
	public class ResLmLevelConfig : tsf4g_csharp_interface {
	    public static readonly uint BASEVERSION = 1;
	
	    public static readonly uint CURRVERSION = 1;
	
	
	    /// <summary>请在[0-255]之间填写参数，缺省为255， 历史排位段位【拉力赛段位】</summary>
	    public int iLevel;

		/// <summary>请在[0-100000]之间填写参数，缺省为100000， 段位名称【拉力赛名称】</summary>
		public string szName;
		/// <summary>长度：32</summary>
	    public static readonly uint LENGTH_szName = 32;

		/// <summary>请在[-2147483648-2147483647]之间填写参数，缺省为2147483647， 当前段位菜鸡值范围【开始Elo值】</summary>
		public int iEloBegin;

		/// <summary>请在[-2147483648-2147483647]之间填写参数，缺省为2147483647， 当前段位菜鸡值范围【结束Elo值】</summary>
		public int iEloEnd;

		/// <summary>请在[-32768-32767]之间填写参数，缺省为32767， 胜利赢得积分比例【万分比 基础分 x 比例】</summary>
		public int iWinScoreRate;

		/// <summary>请在[-32768-32767]之间填写参数，缺省为32767， 失败扣除积分比例【万分比 基础分 x 比例】</summary>
		public int iLostScoreRate;

		/// <summary>请在[1-65535]之间填写参数，缺省为65535， 段位图标</summary>
		public string szGradeIcon;
		/// <summary>长度：20</summary>
	    public static readonly uint LENGTH_szGradeIcon = 20;

		/// <summary>请在[0-16777216]之间填写参数，缺省为16777216， 用于升级判断是否积分加成</summary>
		public int iIsPromotingAddElo;

		/// <summary>请在[0-65535]之间填写参数，缺省为65535， 拉力赛匹配机器人Elo加成</summary>
		public int iMatchAiEloUpgrade;

		/// <summary>请在[-2147483648-2147483647]之间填写参数，缺省为2147483647， 玩家最近N场匹配的对手限制定义的N大小【只找不在最近区域判断，放宽条件】</summary>
		public int iRecentMatchRoleLimitNum;

		/// <summary>请在[0-10000]之间填写参数，缺省为10000， 升级晋升后Elo重置设置--后继需求是看运营策划是否重置Elo，会排序段位【默认为重置】</summary>
		public int iUpgradeIsResetElo;


	    /// <summary>
	    /// Empty: there are no nested records, and the strings start as null.
	    /// </summary>
	    public ResLmLevelConfig() {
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
			// Size 12 on an 8-byte array, or an empty array, fails here before any read.
			if( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
			{
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
			}
			tsf4g_tdr_csharp.TdrReadBuf src_buf = new tsf4g_tdr_csharp.TdrReadBuf( ref buffer, size );
			tsf4g_tdr_csharp.TdrError.ErrorType ret = this.load( ref src_buf, cutVer );
			// Reported after the stream load, whether or not it succeeded.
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
				// Both version constants are 1, so cutVer 0, 1 or 5 all decode as 1.
				cutVer = CURRVERSION ;
			}
			if ( BASEVERSION > cutVer ) {
				return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL ;
			}

			//读取INT
			iRet = srcBuf.readInt32(ref this.iLevel);
			// Every read is followed by this check; the first failure returns its code and leaves
			// later fields untouched.
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取STRING
			int iTmpszName = 32;
			// Reads with a limit of 32, equal to LENGTH_szName.
			iRet = srcBuf.readFKString(ref this.szName, (int)(iTmpszName));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iEloBegin);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iEloEnd);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iWinScoreRate);
			// The rate is stored as read; nothing here applies it or checks the range its summary
			// gives.
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iLostScoreRate);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取STRING
			int iTmpszGradeIcon = 20;
			// Reads with a limit of 20, equal to LENGTH_szGradeIcon; the two must change together.
			iRet = srcBuf.readFKString(ref this.szGradeIcon, (int)(iTmpszGradeIcon));
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iIsPromotingAddElo);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iMatchAiEloUpgrade);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iRecentMatchRoleLimitNum);
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			//读取INT
			iRet = srcBuf.readInt32(ref this.iUpgradeIsResetElo);
			// Last field on the wire; anything appended to the layout must be read after it.
			if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != iRet) {
				return iRet;
			}


			// The returned value is TDR_NO_ERROR at this point, because every failure has already
			// returned.
			return iRet;
		}
	}
}
