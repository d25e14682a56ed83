/*
 * Defines more record classes decoded from a TDR read buffer, several of which embed fixed-size
 * arrays of other records. Each class has the same pair of loaders. The byte-array overload checks
 * its arguments, wraps the array in a TdrReadBuf and reports the bytes consumed. The reader
 * overload normalizes the cut version and reads fields in declaration order, returning the first
 * error. Embedded records (ResAward, TopAwardItem, ResAcrossRule) are decoded by calling their own
 * load on the same reader with the parent's normalized cut version, so the read position flows
 * from parent to child and on to the next field. Each array length is fixed by the constructor,
 * and every slot is read.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    //联机PVE赛季排名奖励
    public class ResMultPveSeasonRankAward: tsf4g_csharp_interface
    {
        /// <summary>
        /// Both version constants are 1, so any cut version passed in is reduced to 1 before the
        /// fields are read.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// This bound is handed to readFKString when szAwardNam is read.
        /// </summary>
        public static readonly uint LENGTH_szAwardNam = 64;
        public int iRankAwardId;
        public int iMaxAwardRank;
        public int iMinAwardRank;
        public string szAwardNam;
        /// <summary>
        /// iAwardCount is stored as read. All five astAwards entries are decoded whatever its
        /// value, so a count of 2 still consumes five ResAward records from the buffer.
        /// </summary>
        public int iAwardCount;
        public ResAward[] astAwards;

        /// <summary>
        /// Creates five ResAward objects ahead of time so load can call load on each slot without a
        /// null check.
        /// </summary>
        public ResMultPveSeasonRankAward()
        {
            astAwards = new ResAward[5];
            for (int i = 0; i < 5; i++)
            {
                astAwards[i] = new ResAward();
            }
        }

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// A null or empty array, or a size beyond the array's length, returns the buffer-parameter
        /// error before any read. In every other case usedSize reflects the reader after the inner
        /// load, whether or not that load succeeded.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // Normalizes the cut version: 0, or anything above CURRVERSION, becomes CURRVERSION.
            // This value, not the caller's original, is what each embedded ResAward receives.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The rank bounds are read maximum first, then minimum. Callers that fill a buffer
            // must write them in that same order.
            iRet = srcBuf.readInt32(ref iRankAwardId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iMaxAwardRank);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iMinAwardRank);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            int iBuffLen0 = (int)LENGTH_szAwardNam;
            iRet = srcBuf.readFKString(ref szAwardNam, iBuffLen0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iAwardCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Rebuilds astAwards with five new entries only when a caller has replaced it with a
            // shorter array. A longer array is reused, and entries past index 4 are neither read
            // nor cleared.
            if (5 > astAwards.Length)
            {
                astAwards = new ResAward[5];
                for (int i = 0; i < 5; i++)
                {
                    astAwards[i] = new ResAward();
                }
            }
            {
                for (int i = 0; i < 5; i ++)
                {
                    // Each ResAward reads from the shared reader and advances it for the next one.
                    // The first failure stops the loop and leaves the remaining awards as they
                    // were.
                    iRet = astAwards[i].load(ref srcBuf, cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            return iRet;
        }

        // metalib file outbuf
        // struct ResMultPveSeasonRankAward
        // {
        //     int iRankAwardId;
        //     int iMaxAwardRank;
        //     int iMinAwardRank;
        //     string szAwardNam;
        //     int iAwardCount;
        //     ResAward astAwards[5];
        // };
    };

    //联机PVE赛季配置
    public class ResMultPveSeasonConfig: tsf4g_csharp_interface
    {
        /// <summary>
        /// A record of three fields: an integer id, a bounded begin-time string and an integer
        /// cycle.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public static readonly uint LENGTH_szBeginTime = 64;
        public int iId;
        public string szBeginTime;
        public int iCycle;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;    
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // szBeginTime is read as a bounded string with limit 64 and is kept as text. Nothing
            // in this class parses it.
            int iBuffLen0 = (int)LENGTH_szBeginTime;
            iRet = srcBuf.readFKString(ref szBeginTime, iBuffLen0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iCycle);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        // metalib file outbuf
        // struct ResMultPveSeasonConfig
        // {
        //     int iId;
        //     string szBeginTime;
        //     int iCycle;
        // };
    };

    //排行榜奖励物品
    public class ResMultPveTopAwardCfg: tsf4g_csharp_interface
    {
        /// <summary>
        /// Pairs an integer place with five TopAwardItem records that are decoded on the same
        /// reader.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iPlace;
        public TopAwardItem[] astItemList;

        /// <summary>
        /// Allocates the five TopAwardItem slots that load fills. This constructor is the only
        /// place they are created.
        /// </summary>
        public ResMultPveTopAwardCfg()
        {
            astItemList = new TopAwardItem[5];
            for (int i = 0; i < 5; i++)
            {
                astItemList[i] = new TopAwardItem();
            }
        }

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;    
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iPlace);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            {
                // Unlike the guarded arrays in ResMultPveSeasonRankAward and ResMaterialGuide,
                // astItemList is not checked or resized here. It must still hold five non-null
                // TopAwardItem entries when load runs.
                for (int i = 0; i < 5; i ++)
                {
                    iRet = astItemList[i].load(ref srcBuf, cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            return iRet;
        }

        // metalib file outbuf
        // struct ResMultPveTopAwardCfg
        // {
        //     int     iPlace;                             /* 排行榜排名 */
        //     TopAwardItem astItemList[5];                /* 物品列表 */
        // };
    };

    //联机PVE匹配迟到等待配置
    public class ResMultPveMatchCfg: tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public int iMapID;
        public int[] SplitVal;
        public int iStartMember;
        public int iMatchMember;

        /// <summary>
        /// SplitVal has three slots, and load reads exactly three values into it.
        /// </summary>
        public ResMultPveMatchCfg()
        {
            SplitVal = new int[3];
        }

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;    
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            
            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iMapID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            {
                // Three SplitVal integers sit between iMapID and iStartMember. The two member
                // counts therefore begin 16 bytes after the record start, and the whole record
                // takes 24 bytes.
                for (int i = 0; i < 3; i ++)
                {
                    iRet = srcBuf.readInt32(ref SplitVal[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            iRet = srcBuf.readInt32(ref iStartMember);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iMatchMember);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        // metalib file outbuf
        // struct ResMultPveMatchCfg
        // {
        //     int     iMapID;                             /* 地图ID */
        //     int     SplitVal[3];                        /* 分级值 */
        //     int     iStartMember;                       /* 开战最小数量 */
        //     int     iMatchMember;                       /* 开战匹配数量 */
        // };
    };

    //联机PVP打断规则
    public class ResAcrossRule: tsf4g_csharp_interface
    {
        /// <summary>
        /// Two 32-bit integers, 8 bytes per record. ResPvpMatchCfg reads five of these in a row on
        /// its own reader.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public int iWaitTime;
        public int iAcrossRange;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;    
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            
            return iRet;
        }

        /// <summary>
        /// When this is called from ResPvpMatchCfg, the cut version has already been normalized,
        /// and the normalization here leaves it unchanged.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iWaitTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iAcrossRange);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        // metalib file outbuf
        // struct ResAcrossRule
        // {
        //     int     iWaitTime;                          /* 等待时间【精度锐】 */
        //     int     iAcrossRange;                       /* 波动范围【精度锐】 */
        // };
    };

    //匹配配置
    public class ResPvpMatchCfg : tsf4g_csharp_interface
    {
        /// <summary>
        /// The largest record in this file: nine scalar integers, an embedded block of five
        /// ResAcrossRule records and a 30-integer SplitVal block, all read in declaration order.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public int iMatchType;
        public int iMatchSize;
        public int iMutexMatch;

        public int iHightDelay;
        public int iDelayTimeOut;
        /// <summary>
        /// A fixed five-entry array that the constructor fills and load reads in full.
        /// </summary>
        public ResAcrossRule[] astAcrossRule;

        public int iOnlyAiIdx;
        public int iAiPoolSize;
        public int iMatchAiTime;
        public int iMatchTimeOut;
        /// <summary>
        /// Sized to 30 by the constructor. load reads all 30 values.
        /// </summary>
        public int[] SplitVal;

        /// <summary>
        /// Builds five ResAcrossRule instances and the 30-element SplitVal array. load relies on
        /// both having these lengths because it does no length check of its own.
        /// </summary>
        public ResPvpMatchCfg()
        {
            astAcrossRule = new ResAcrossRule[5];
            for (int i = 0; i < 5; i++)
            {
                astAcrossRule[i] = new ResAcrossRule();
            }
            SplitVal = new int[30];
        }

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iMatchType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iMatchSize);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iMutexMatch);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iHightDelay);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // iDelayTimeOut is the last scalar before the embedded rules. A failure here returns
            // before any ResAcrossRule is touched.
            iRet = srcBuf.readInt32(ref iDelayTimeOut);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            {
                // Five ResAcrossRule loads on the shared reader consume 40 bytes between
                // iDelayTimeOut and iOnlyAiIdx. There is no resize guard, so astAcrossRule must
                // still hold five non-null entries.
                for (int i = 0; i < 5; i ++)
                {
                    iRet = astAcrossRule[i].load(ref srcBuf, cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            // Reading resumes on the parent's fields after the rules, in the position the last
            // ResAcrossRule load left the reader.
            iRet = srcBuf.readInt32(ref iOnlyAiIdx);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iAiPoolSize);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iMatchAiTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iMatchTimeOut);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            {
                // The final block is 30 integers, or 120 bytes. With nine scalar integers (36
                // bytes) and 40 bytes of rules before it, a full record spans 36 + 40 + 120 = 196
                // bytes.
                for (int i = 0; i < 30; i ++)
                {
                    iRet = srcBuf.readInt32(ref SplitVal[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            // Reaching this point means every scalar, every rule and all 30 SplitVal values were
            // read without error.
            return iRet;
        }

        // metalib file outbuf
        // struct ResPvpMatchCfg
        // {
        //     int     iMatchType;                         /* 匹配概率计算模式 */
        //     int     iMatchSize;                         /* 匹配成功的总人数 */
        //     int     iMutexMatch;                        /* 两方是否互斥 */
        //     int     iHightDelay;                        /* 高延时Psy*10000 */
        //     int     iDelayTimeOut;                      /* 免除延时罚分的最小等待时间（秒） */
        //     ResAcrossRule astAcrossRule[5];             /* 波动规则(默认值) */
        //     int     iOnlyAiIdx;                         /* 纯AI流程序号 */
        //     int     iAiPoolSize;                        /* AI队列配置 */
        //     int     iMatchAiTime;                       /* AI匹配时间 */
        //     int     iMatchTimeOut;                      /* 匹配超时时间 */
        //     int     SplitVal[30];                       /* 分级数据 */
        // };
    };

}
