/*
 * Defines record classes that each decode one fixed-layout record from a TDR read buffer into
 * their public fields. A caller can hand a byte array to the four-argument load, which wraps it in
 * a TdrReadBuf, runs the two-argument load and reports how many bytes were consumed. A caller can
 * also pass an existing TdrReadBuf straight to the two-argument load, so several records can be
 * read back to back from the same reader. Each two-argument load settles the cut version, then
 * reads fields strictly in declaration order and returns the first error any read reports.
 * ResMaterialGuide embeds GotoTypeInfo and calls its load on the same reader, so the read position
 * carries through from parent to child.
 */
using tsf4g_tdr_csharp;

namespace tdrStruct
{
    //技能挑战相关
    public class ResSkipChlg: tsf4g_csharp_interface
    {
        /// <summary>
        /// BASEVERSION and CURRVERSION bound the accepted cut version. Both are 1, so every class
        /// in this file has a single layout and no field is skipped by version.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Each bound is passed to readFKString for the string field of the same name, and the
        /// strings are read in the order these constants are declared.
        /// </summary>
        public static readonly uint LENGTH_szName = 512;
        public static readonly uint LENGTH_szDescribe = 64;
        public static readonly uint LENGTH_szIconPath = 128;
        public int iSkipID;
        public int iResID;
        public string szName;
        public string szDescribe;
        public string szIconPath;
        public int iLifeSpan;
        public int iSkipLevel;
        public int iEachLevelGold;
        public int iEachLevelChallengeMoney;
        /// <summary>
        /// These arrays have fixed lengths set by the constructor. load fills every slot, so the
        /// array lengths decide how many values the buffer must supply, not any count field.
        /// </summary>
        public int[] LevelScore;
        public int iScoreModify;
        public float[] CritMultiple;
        public int[] CritWeight;
        public ushort[] ItemID;
        public int[] ItemWeight;

        /// <summary>
        /// Allocates the arrays that load writes into by index. load never resizes them, so any
        /// replacement arrays must keep at least these lengths: 6, 3, 3, 5 and 5.
        /// </summary>
        public ResSkipChlg()
        {
            LevelScore = new int[6];
            CritMultiple = new float[3];
            CritWeight = new int[3];
            ItemID = new ushort[5];
            ItemWeight = new int[5];
        }

        /// <summary>
        /// Does no setup and always returns TDR_NO_ERROR. Fields keep their constructor values
        /// until load overwrites them.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// A null or empty array, or a size larger than the array, is rejected before anything is
        /// read, and usedSize is left untouched in that case. Otherwise usedSize is taken from the
        /// reader after the inner load, so it is assigned even when the inner load returns an
        /// error.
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

        /// <summary>
        /// Reads the record from the reader's current position. On the first failed read it returns
        /// that error, with earlier fields already overwritten and later fields left as they were.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            // Runs at the top of every two-argument load, so a reader shared by a parent and its
            // embedded records has this setting applied again each time a record starts.
            srcBuf.disableEndian();

            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            // A cut version of 0, or one newer than CURRVERSION, is treated as CURRVERSION. With
            // both version constants at 1, an input of 0 or 7 becomes 1 and an input of 1 stays 1,
            // so the BASEVERSION check that follows passes.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readInt32(ref iSkipID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Each string read gets its own bound: 512 for szName here, then 64 for szDescribe and
            // 128 for szIconPath.
            int iBuffLen0 = (int)LENGTH_szName;
            iRet = srcBuf.readFKString(ref szName, iBuffLen0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            int iBuffLen1 = (int)LENGTH_szDescribe;
            iRet = srcBuf.readFKString(ref szDescribe, iBuffLen1);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            int iBuffLen2 = (int)LENGTH_szIconPath;
            iRet = srcBuf.readFKString(ref szIconPath, iBuffLen2);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iLifeSpan);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iSkipLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iEachLevelGold);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iEachLevelChallengeMoney);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            {
                // Always reads six 4-byte values, 24 bytes in total, and no field read earlier
                // controls the loop count.
                for (int i = 0; i < 6; i ++)
                {
                    iRet = srcBuf.readInt32(ref LevelScore[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            iRet = srcBuf.readInt32(ref iScoreModify);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            {
                // CritMultiple is read as floats and CritWeight as ints in two separate passes.
                // The buffer therefore holds all three multipliers first and then all three
                // weights, not interleaved pairs.
                for (int i = 0; i < 3; i ++)
                {
                    iRet = srcBuf.readFloat(ref CritMultiple[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            {
                for (int i = 0; i < 3; i ++)
                {
                    iRet = srcBuf.readInt32(ref CritWeight[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            {
                for (int i = 0; i < 5; i ++)
                {
                    // ItemID elements are 16-bit reads, so the five IDs take 10 bytes. The five
                    // 4-byte ItemWeight values follow as a separate block of 20 bytes.
                    iRet = srcBuf.readUInt16(ref ItemID[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            {
                for (int i = 0; i < 5; i ++)
                {
                    iRet = srcBuf.readInt32(ref ItemWeight[i]);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            // This is reached only if every read returned TDR_NO_ERROR, so iRet carries that value
            // back.
            return iRet;
        }

        // metalib file outbuf
        // struct ResSkipChlg
        // {
        //     int iSkipID;
        //     int iResID;
        //     string szName;
        //     string szDescribe;
        //     string szIconPath;
        //     int iLifeSpan;
        //     int iSkipLevel;
        //     int iEachLevelGold;
        //     int iEachLevelChallengeMoney;
        //     int LevelScore[6];
        //     int iScoreModify;
        //     float CritMultiple[3];
        //     int CritWeight[3];
        //     unsigned short ItemID[5];
        //     int ItemWeight[5];
        // };
    };

    /// <summary>
    /// Five consecutive 32-bit integers with no strings or arrays, so a complete record takes 20
    /// bytes of the buffer.
    /// </summary>
    public class ResSkipChlgLevelsScore: tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public int iUserLevelID;
        public int iScore;
        public int iSkipID;
        public int iNewChlgScore;
        public int iNewChlgSkipID;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// Uses the same argument checks and the same usedSize reporting as the other byte-array
        /// overloads. A size of 0 passes the check as long as the array is not empty.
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
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }
            
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Reading order is the wire order. Swapping any two of these calls would put another
            // field's bytes into each field without any error being reported.
            iRet = srcBuf.readInt32(ref iUserLevelID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iSkipID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iNewChlgScore);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iNewChlgSkipID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        // metalib file outbuf
        // struct ResSkipChlgLevelsScore
        // {
        //     int iUserLevelID;
        //     int iScore;
        //     int iSkipID;
        //     int iNewChlgScore;
        //     int iNewChlgSkipID;
        // };
    };

    //材料引导
    public class GotoTypeInfo: tsf4g_csharp_interface
    {
        /// <summary>
        /// GotoTypeInfo is read on its own and also as an element of ResMaterialGuide.astGotos. In
        /// the second case its load continues on the parent's reader with the parent's normalized
        /// cut version.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public static readonly uint LENGTH_szDesc = 512;
        public string szDesc;
        public int iType;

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

            // szDesc comes before iType in the buffer, so iType is read only after the bounded
            // string read succeeds.
            int iBuffLen0 = (int)LENGTH_szDesc;
            iRet = srcBuf.readFKString(ref szDesc, iBuffLen0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        // metalib file outbuf
        // struct GotoTypeInfo
        // {
        //     string szDesc;
        //     int iType;
        // };
    };

    /// <summary>
    /// Holds a type, a bounded description, a count and three GotoTypeInfo entries, all decoded in
    /// that order from one reader.
    /// </summary>
    public class ResMaterialGuide: tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public static readonly uint LENGTH_szDesc = 512;
        public int iType;
        public string szDesc;
        /// <summary>
        /// iGotoTypeCnt is stored exactly as read. load always decodes three astGotos entries
        /// whatever its value, so a count of 1 still consumes three entries from the buffer.
        /// </summary>
        public int iGotoTypeCnt;
        public GotoTypeInfo[] astGotos;

        /// <summary>
        /// Fills astGotos with three non-null entries so load can call load on each element
        /// directly.
        /// </summary>
        public ResMaterialGuide()
        {
            astGotos = new GotoTypeInfo[3];
            for (int i = 0; i < 3; i++)
            {
                astGotos[i] = new GotoTypeInfo();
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

            iRet = srcBuf.readInt32(ref iType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            int iBuffLen0 = (int)LENGTH_szDesc;
            iRet = srcBuf.readFKString(ref szDesc, iBuffLen0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iGotoTypeCnt);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // astGotos is a public field, so a caller may have replaced it. If it now has fewer
            // than three elements it is rebuilt with three fresh entries. A longer array is kept
            // as it is, and only its first three entries are reloaded.
            if (3 > astGotos.Length)
            {
                astGotos = new GotoTypeInfo[3];
                for (int i = 0; i < 3; i++)
                {
                    astGotos[i] = new GotoTypeInfo();
                }
            }
            {
                for (int i = 0; i < 3; i ++)
                {
                    // Each entry receives the normalized cutVer and the same reader, so it resumes
                    // where the previous entry stopped. If entry 1 fails, entry 0 stays loaded and
                    // entry 2 keeps its old values.
                    iRet = astGotos[i].load(ref srcBuf, cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                    {
                        return iRet;
                    }
                }
            }

            return iRet;
        }

        // metalib file outbuf
        // struct ResMaterialGuide
        // {
        //     int iType;
        //     string szDesc;
        //     int iGotoTypeCnt;
        //     GotoTypeInfo astGotos[3];
        // };
    };
    /// <summary>
    /// Reads iNpcID and then szBehaviorName, bounded by 512, as one record of two fields.
    /// </summary>
    public class ResNpcAIBehavior : tsf4g_csharp_interface
    {
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public static readonly uint LENGTH_szBehaviorName = 512;
        public int iNpcID;
        public string szBehaviorName;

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

            // The integer comes first in the buffer, so a read failure here leaves szBehaviorName
            // unchanged.
            iRet = srcBuf.readInt32(ref iNpcID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            int iBuffLen0 = (int) LENGTH_szBehaviorName;
            iRet = srcBuf.readFKString(ref szBehaviorName, iBuffLen0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        // metalib file outbuf
        // struct ResNpcAIBehavior
        // {
        //     int iNpcID;
        //     string szBehaviorName;
        // };
    };
}
