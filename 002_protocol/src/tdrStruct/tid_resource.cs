/*
 * Decodes resource configuration records from a binary buffer, with one class per record layout.
 * Each class has a byte-array load that checks the buffer and size, wraps them in a TdrReadBuf,
 * passes that to the stream load, and then reports the bytes consumed through usedSize. The stream
 * load settles which version to use, then reads every field in declaration order and stops at the
 * first read that fails. Nested records are read by calling their own stream load on the same
 * TdrReadBuf, so parent and children advance one shared read position. construct does no work and
 * returns TDR_NO_ERROR.
 */
namespace tdrStruct
{
    using tsf4g_tdr_csharp;

    /// <summary>
    /// Record made of iIndex, a bounded szDesc string, iPawnCount and a fixed block of ten nested
    /// RandPawnInfo records, read from the wire in exactly that order.
    /// </summary>
    public class ResRandPawnCfg : tsf4g_csharp_interface
    {
        public int iIndex;
        public string szDesc;
        /// <summary>
        /// Read from the buffer but not used to bound the loop in load, which reads all ten
        /// astPawnInfo slots whatever this value holds.
        /// </summary>
        public int iPawnCount;
        /// <summary>
        /// Holds ten entries after construction, and load reads into every one of them, so the
        /// encoded block is always ten RandPawnInfo records even when iPawnCount is smaller.
        /// </summary>
        public RandPawnInfo[] astPawnInfo;
        /// <summary>
        /// Version bounds for cutVer. With both set to 1, load clamps any requested version to 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Equals the maxCount that load passes to readFKString for szDesc; change both together or
        /// the declared length and the read limit will disagree.
        /// </summary>
        public static readonly uint LENGTH_szDesc = 0x100;

        /// <summary>
        /// Fills all ten slots with fresh RandPawnInfo objects so load can call load on each slot
        /// without first creating it.
        /// </summary>
        public ResRandPawnCfg()
        {
            this.astPawnInfo = new RandPawnInfo[10];
            for (int i = 0; i < 10; i++)
            {
                this.astPawnInfo[i] = new RandPawnInfo();
            }
        }

        /// <summary>
        /// Performs no initialisation and reports success; the constructor has already set up the
        /// nested array.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType type = TdrError.ErrorType.TDR_NO_ERROR;
            return type;
        }

        /// <summary>
        /// Rejects a null or zero-length buffer, and a size larger than the array, with
        /// TDR_ERR_INVALID_BUFFER_PARAMETER, and leaves usedSize unchanged in those cases. A size
        /// equal to the array length is accepted. Otherwise it wraps buffer and size in a
        /// TdrReadBuf and delegates to the stream load.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType type = this.load(ref srcBuf, cutVer);
            // Assigned after the inner load returns, whether it succeeded or not, so callers must
            // check the returned error before trusting either usedSize or the fields.
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Reads iIndex, szDesc, iPawnCount and then ten RandPawnInfo records from the current
        /// position of srcBuf. Each read runs only if the previous one returned TDR_NO_ERROR. On
        /// failure, the fields already read keep their new values and the later fields keep their
        /// old ones.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            // Set before the first read, so every field below, including the nested records that
            // receive this same srcBuf, is read under this setting.
            srcBuf.disableEndian();
            TdrError.ErrorType tDR_NO_ERROR = TdrError.ErrorType.TDR_NO_ERROR;
            // Clamps the requested version: 0 means CURRVERSION, and any value above CURRVERSION
            // is lowered to it. For example, cutVer 0 becomes 1, cutVer 5 becomes 1, and cutVer 1
            // stays 1.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            // With BASEVERSION and CURRVERSION both 1, the clamp above leaves cutVer at 1, so this
            // return is reached only if those two constants are changed to differ.
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tDR_NO_ERROR = srcBuf.readInt32(ref this.iIndex);
            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // 0x100 is 256, the same figure as LENGTH_szDesc.
                int iMaxCount = 0x100;
                tDR_NO_ERROR = srcBuf.readFKString(ref this.szDesc, iMaxCount);
                if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                {
                    tDR_NO_ERROR = srcBuf.readInt32(ref this.iPawnCount);
                    if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        // Rebuilds the array with ten fresh entries if a caller has replaced it
                        // with a shorter one, so that indices 0 to 9 in the loop below are in
                        // range.
                        if (this.astPawnInfo.Length < 10)
                        {
                            this.astPawnInfo = new RandPawnInfo[10];
                            for (int i = 0; i < 10; i++)
                            {
                                this.astPawnInfo[i] = new RandPawnInfo();
                            }
                        }
                        // Reads exactly ten nested records back to back and passes down the cutVer
                        // already clamped above. In an array longer than ten, entries past index 9
                        // are left untouched.
                        for (int j = 0; j < 10; j++)
                        {
                            tDR_NO_ERROR = this.astPawnInfo[j].load(ref srcBuf, cutVer);
                            if (tDR_NO_ERROR != TdrError.ErrorType.TDR_NO_ERROR)
                            {
                                // Stops at the first nested record that fails. Earlier slots stay
                                // loaded, and later slots keep their previous contents.
                                return tDR_NO_ERROR;
                            }
                        }
                    }
                }
            }
            // TDR_NO_ERROR when every read passed; otherwise the error from the first scalar or
            // string read that failed.
            return tDR_NO_ERROR;
        }
    }

    /// <summary>
    /// Record of iId and iNum followed by exactly ten Int32 DropList entries, read in that order.
    /// </summary>
    public class ResMultPveSpecDropCfg : tsf4g_csharp_interface
    {
        public int iId;
        public int iNum;
        /// <summary>
        /// Sized to ten by the constructor. load writes indices 0 to 9 directly, so any replacement
        /// array must hold at least ten elements.
        /// </summary>
        public int[] DropList;
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public ResMultPveSpecDropCfg()
        {
            this.DropList = new int[10];
        }

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType type = TdrError.ErrorType.TDR_NO_ERROR;
            return type;
        }

        /// <summary>
        /// Same checks and delegation as the other byte-array loads: bad buffer or oversized size
        /// returns early without touching usedSize, and otherwise usedSize is set after the stream
        /// load whatever its result.
        /// </summary>
        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType type = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Clamps cutVer as the other records do, then reads iId, iNum and the ten DropList
        /// integers. A failure at any step leaves the remaining fields with their previous values.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType tDR_NO_ERROR = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tDR_NO_ERROR = srcBuf.readInt32(ref this.iId);
            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
            {
                tDR_NO_ERROR = srcBuf.readInt32(ref this.iNum);
                if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                {
                    // All ten entries are read regardless of iNum, so the encoded record always
                    // carries ten drop integers after the two header integers.
                    for (int i = 0; i < 10; i++)
                    {
                        tDR_NO_ERROR = srcBuf.readInt32(ref this.DropList[i]);
                        if (tDR_NO_ERROR != TdrError.ErrorType.TDR_NO_ERROR)
                        {
                            // Returns at the first failing element; elements before it hold newly
                            // read values.
                            return tDR_NO_ERROR;
                        }
                    }
                }
            }
            return tDR_NO_ERROR;
        }
    }

    /// <summary>
    /// Two-integer record, iDropId then iUpper, with no arrays or strings and therefore no
    /// constructor work.
    /// </summary>
    public class ResMultPveSpecDropLimitCfg : tsf4g_csharp_interface
    {
        public int iDropId;
        public int iUpper;
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType type = TdrError.ErrorType.TDR_NO_ERROR;
            return type;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType type = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Reads iDropId and then iUpper. If iDropId fails, iUpper is not read and keeps its
        /// previous value.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType tDR_NO_ERROR = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tDR_NO_ERROR = srcBuf.readInt32(ref this.iDropId);
            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
            {
                tDR_NO_ERROR = srcBuf.readInt32(ref this.iUpper);
                // This early return yields the same value as the final return below, so either
                // path hands back the first read error.
                if (tDR_NO_ERROR != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return tDR_NO_ERROR;
                }
            }
            return tDR_NO_ERROR;
        }
    }

    /// <summary>
    /// Same shape as ResMultPveSpecDropCfg but with an extra iNumMax read between iNum and the ten
    /// DropList entries, so the two encodings are not interchangeable.
    /// </summary>
    public class ResChlgSpecDropCfg : tsf4g_csharp_interface
    {
        public int iId;
        public int iNum;
        public int iNumMax;
        /// <summary>
        /// Allocated with ten elements; load indexes 0 to 9 without checking the length.
        /// </summary>
        public int[] DropList;
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public ResChlgSpecDropCfg()
        {
            this.DropList = new int[10];
        }

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType type = TdrError.ErrorType.TDR_NO_ERROR;
            return type;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType type = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Reads iId, iNum, iNumMax and then ten DropList integers, each step only after the
        /// previous one succeeded.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType tDR_NO_ERROR = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tDR_NO_ERROR = srcBuf.readInt32(ref this.iId);
            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
            {
                tDR_NO_ERROR = srcBuf.readInt32(ref this.iNum);
                if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                {
                    // iNumMax sits between iNum and DropList in the stream; reading it out of
                    // order would shift every drop entry by one integer.
                    tDR_NO_ERROR = srcBuf.readInt32(ref this.iNumMax);
                    if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        // All ten entries are read irrespective of the values just read into iNum
                        // and iNumMax.
                        for (int i = 0; i < 10; i++)
                        {
                            tDR_NO_ERROR = srcBuf.readInt32(ref this.DropList[i]);
                            if (tDR_NO_ERROR != TdrError.ErrorType.TDR_NO_ERROR)
                            {
                                return tDR_NO_ERROR;
                            }
                        }
                    }
                }
            }
            return tDR_NO_ERROR;
        }
    }

    /// <summary>
    /// Layout identical to ResMultPveSpecDropLimitCfg: iDropId then iUpper, both Int32.
    /// </summary>
    public class ResChlgSpecDropLimitCfg : tsf4g_csharp_interface
    {
        public int iDropId;
        public int iUpper;
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType type = TdrError.ErrorType.TDR_NO_ERROR;
            return type;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType type = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Clamps cutVer, then reads iDropId and iUpper in order; a failed first read skips the
        /// second.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType tDR_NO_ERROR = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tDR_NO_ERROR = srcBuf.readInt32(ref this.iDropId);
            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
            {
                tDR_NO_ERROR = srcBuf.readInt32(ref this.iUpper);
                if (tDR_NO_ERROR != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return tDR_NO_ERROR;
                }
            }
            return tDR_NO_ERROR;
        }
    }

    /// <summary>
    /// Record mixing Int32 fields, four bounded strings and two unsigned 64-bit values, which load
    /// reads in the order declared here.
    /// </summary>
    public class GlobalFuncSwitchCfg : tsf4g_csharp_interface
    {
        public int iFuncId;
        public string szMinClientVersion;
        public string szMaxClientVersion;
        /// <summary>
        /// Read with readUInt64, so this field and tEndDateTime are unsigned 64-bit values and are
        /// never negative.
        /// </summary>
        public ulong tBeginDateTime;
        public ulong tEndDateTime;
        public int iMinPlayerLevel;
        public int iMaxPlayerLevel;
        public int iLockLevelID;
        public int iSwitchType;
        public string szDesc1;
        public string szDesc2;
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Each LENGTH constant equals the maxCount that load passes to readFKString for the
        /// matching string, 0x40 (64) for all four.
        /// </summary>
        public static readonly uint LENGTH_szMinClientVersion = 0x40;
        public static readonly uint LENGTH_szMaxClientVersion = 0x40;
        public static readonly uint LENGTH_szDesc1 = 0x40;
        public static readonly uint LENGTH_szDesc2 = 0x40;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType type = TdrError.ErrorType.TDR_NO_ERROR;
            return type;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType type = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Reads iFuncId, szMinClientVersion, szMaxClientVersion, the two 64-bit times,
        /// iMinPlayerLevel, iMaxPlayerLevel, iLockLevelID, iSwitchType, szDesc1 and szDesc2. Each
        /// read runs only after the previous one succeeded.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType tDR_NO_ERROR = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tDR_NO_ERROR = srcBuf.readInt32(ref this.iFuncId);
            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // Each string read gets its own local limit, all 0x40 = 64, matching the LENGTH_
                // constants declared above.
                int iMaxCount = 0x40;
                tDR_NO_ERROR = srcBuf.readFKString(ref this.szMinClientVersion, iMaxCount);
                if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                {
                    int num2 = 0x40;
                    tDR_NO_ERROR = srcBuf.readFKString(ref this.szMaxClientVersion, num2);
                    if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        // Two unsigned 64-bit reads follow the strings. Replacing them with 32-bit
                        // reads would misalign every field read after them.
                        tDR_NO_ERROR = srcBuf.readUInt64(ref this.tBeginDateTime);
                        if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                        {
                            tDR_NO_ERROR = srcBuf.readUInt64(ref this.tEndDateTime);
                            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                            {
                                // Four Int32 reads in a row, for iMinPlayerLevel, iMaxPlayerLevel,
                                // iLockLevelID and iSwitchType; their order must match the
                                // encoder.
                                tDR_NO_ERROR = srcBuf.readInt32(ref this.iMinPlayerLevel);
                                if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                                {
                                    tDR_NO_ERROR = srcBuf.readInt32(ref this.iMaxPlayerLevel);
                                    if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                                    {
                                        tDR_NO_ERROR = srcBuf.readInt32(ref this.iLockLevelID);
                                        if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                                        {
                                            tDR_NO_ERROR = srcBuf.readInt32(ref this.iSwitchType);
                                            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                                            {
                                                int num3 = 0x40;
                                                tDR_NO_ERROR = srcBuf.readFKString(ref this.szDesc1, num3);
                                                if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                                                {
                                                    int num4 = 0x40;
                                                    tDR_NO_ERROR = srcBuf.readFKString(ref this.szDesc2, num4);
                                                    // Same value as the final return; kept as the last
                                                    // link of the nested success chain.
                                                    if (tDR_NO_ERROR != TdrError.ErrorType.TDR_NO_ERROR)
                                                    {
                                                        return tDR_NO_ERROR;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return tDR_NO_ERROR;
        }
    }

    /// <summary>
    /// Record with mixed 16-bit and 32-bit integers, five bounded strings and a fixed three-element
    /// Buffs array, read in declaration order.
    /// </summary>
    public class ResArmorSystem : tsf4g_csharp_interface
    {
        public int iResID;
        public string szName;
        public string szDescription;
        /// <summary>
        /// The short fields are read with readInt16 and sit between 32-bit fields, so the sequence
        /// of read widths in load must match the encoder exactly.
        /// </summary>
        public short nGameMode;
        public short nAttrType;
        public short nType;
        public int iTakeItemResID;
        public short nTakeItemNum;
        public string szSmallIconPath;
        public string szLargeIconPath;
        public string sz3DModelPath;
        public int iColor;
        /// <summary>
        /// The constructor allocates three elements, and load writes indices 0 to 2.
        /// </summary>
        public int[] Buffs;
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// Each LENGTH constant matches the maxCount passed to readFKString in load: 0x20 = 32 for
        /// szName, 0x200 = 512 for szDescription and 80 for each of the three paths.
        /// </summary>
        public static readonly uint LENGTH_szName = 0x20;
        public static readonly uint LENGTH_szDescription = 0x200;
        public static readonly uint LENGTH_szSmallIconPath = 80;
        public static readonly uint LENGTH_szLargeIconPath = 80;
        public static readonly uint LENGTH_sz3DModelPath = 80;

        public ResArmorSystem()
        {
            this.Buffs = new int[3];
        }

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType type = TdrError.ErrorType.TDR_NO_ERROR;
            return type;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType type = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Clamps cutVer and then reads iResID, two strings, three Int16 values, an Int32, an
        /// Int16, three path strings, iColor and three Buffs integers. The first failure ends the
        /// load.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType tDR_NO_ERROR = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tDR_NO_ERROR = srcBuf.readInt32(ref this.iResID);
            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
            {
                int iMaxCount = 0x20;
                tDR_NO_ERROR = srcBuf.readFKString(ref this.szName, iMaxCount);
                if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                {
                    // 0x200 = 512, matching LENGTH_szDescription and the largest string limit in
                    // this record.
                    int num2 = 0x200;
                    tDR_NO_ERROR = srcBuf.readFKString(ref this.szDescription, num2);
                    if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        // Three consecutive Int16 reads, for nGameMode, nAttrType and nType.
                        tDR_NO_ERROR = srcBuf.readInt16(ref this.nGameMode);
                        if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                        {
                            tDR_NO_ERROR = srcBuf.readInt16(ref this.nAttrType);
                            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                            {
                                tDR_NO_ERROR = srcBuf.readInt16(ref this.nType);
                                if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                                {
                                    // iTakeItemResID is 32-bit, while the nTakeItemNum read after
                                    // it is 16-bit.
                                    tDR_NO_ERROR = srcBuf.readInt32(ref this.iTakeItemResID);
                                    if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                                    {
                                        tDR_NO_ERROR = srcBuf.readInt16(ref this.nTakeItemNum);
                                        if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                                        {
                                            // The three path strings each use a limit of 80,
                                            // matching their LENGTH_ constants.
                                            int num3 = 80;
                                            tDR_NO_ERROR = srcBuf.readFKString(ref this.szSmallIconPath, num3);
                                            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                                            {
                                                int num4 = 80;
                                                tDR_NO_ERROR = srcBuf.readFKString(ref this.szLargeIconPath, num4);
                                                if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                                                {
                                                    int num5 = 80;
                                                    tDR_NO_ERROR = srcBuf.readFKString(ref this.sz3DModelPath, num5);
                                                    if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                                                    {
                                                        // iColor is the last scalar; the fixed Buffs block
                                                        // follows it.
                                                        tDR_NO_ERROR = srcBuf.readInt32(ref this.iColor);
                                                        if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                                                        {
                                                            // Reads exactly three Buffs entries, so the Buffs
                                                            // array must hold at least three elements.
                                                            for (int i = 0; i < 3; i++)
                                                            {
                                                                tDR_NO_ERROR = srcBuf.readInt32(ref this.Buffs[i]);
                                                                if (tDR_NO_ERROR != TdrError.ErrorType.TDR_NO_ERROR)
                                                                {
                                                                    return tDR_NO_ERROR;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return tDR_NO_ERROR;
        }
    }

    /// <summary>
    /// Two Int32 ids followed by one description string with a limit of 0x200 = 512.
    /// </summary>
    public class ArmerSysPresentCfg : tsf4g_csharp_interface
    {
        public int iResID;
        public int iRevID;
        public string szDesc;
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        public static readonly uint LENGTH_szDesc = 0x200;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType type = TdrError.ErrorType.TDR_NO_ERROR;
            return type;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType type = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Clamps cutVer, then reads iResID, iRevID and szDesc; a failure skips the reads after it.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType tDR_NO_ERROR = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tDR_NO_ERROR = srcBuf.readInt32(ref this.iResID);
            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
            {
                tDR_NO_ERROR = srcBuf.readInt32(ref this.iRevID);
                if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                {
                    // Matches LENGTH_szDesc (0x200).
                    int iMaxCount = 0x200;
                    tDR_NO_ERROR = srcBuf.readFKString(ref this.szDesc, iMaxCount);
                    if (tDR_NO_ERROR != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return tDR_NO_ERROR;
                    }
                }
            }
            return tDR_NO_ERROR;
        }
    }

    /// <summary>
    /// Shop entry made of iShopID, szShopName, szShopDesc, iResID, iRevID, a one-byte chPriceType,
    /// iPrice, iDisPrice, szBeginTime and szEndTime, read in that order.
    /// </summary>
    public class ArmerShopCfg : tsf4g_csharp_interface
    {
        public int iShopID;
        public string szShopName;
        public string szShopDesc;
        public int iResID;
        public int iRevID;
        /// <summary>
        /// sbyte read with readInt8, so it takes a single byte in the stream, and the iPrice read
        /// starts right after it.
        /// </summary>
        public sbyte chPriceType;
        public int iPrice;
        public int iDisPrice;
        /// <summary>
        /// Carried as a string with a limit of 0x40, unlike the numeric readUInt64 time fields of
        /// GlobalFuncSwitchCfg.
        /// </summary>
        public string szBeginTime;
        public string szEndTime;
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;
        /// <summary>
        /// String limits used by load: 64 for the name and both time strings, 512 for the
        /// description.
        /// </summary>
        public static readonly uint LENGTH_szShopName = 0x40;
        public static readonly uint LENGTH_szShopDesc = 0x200;
        public static readonly uint LENGTH_szBeginTime = 0x40;
        public static readonly uint LENGTH_szEndTime = 0x40;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType type = TdrError.ErrorType.TDR_NO_ERROR;
            return type;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType type = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Clamps cutVer, then reads each field in declaration order, stopping at the first error;
        /// fields already read keep their new values.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType tDR_NO_ERROR = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tDR_NO_ERROR = srcBuf.readInt32(ref this.iShopID);
            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
            {
                int iMaxCount = 0x40;
                tDR_NO_ERROR = srcBuf.readFKString(ref this.szShopName, iMaxCount);
                if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                {
                    // 0x200 = 512, matching LENGTH_szShopDesc.
                    int num2 = 0x200;
                    tDR_NO_ERROR = srcBuf.readFKString(ref this.szShopDesc, num2);
                    if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        tDR_NO_ERROR = srcBuf.readInt32(ref this.iResID);
                        if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                        {
                            tDR_NO_ERROR = srcBuf.readInt32(ref this.iRevID);
                            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                            {
                                // The only one-byte read in this file; it must stay readInt8 to
                                // keep the following Int32 fields aligned.
                                tDR_NO_ERROR = srcBuf.readInt8(ref this.chPriceType);
                                if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                                {
                                    tDR_NO_ERROR = srcBuf.readInt32(ref this.iPrice);
                                    if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                                    {
                                        tDR_NO_ERROR = srcBuf.readInt32(ref this.iDisPrice);
                                        if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                                        {
                                            // Both time strings use 0x40 = 64, matching
                                            // LENGTH_szBeginTime and LENGTH_szEndTime.
                                            int num3 = 0x40;
                                            tDR_NO_ERROR = srcBuf.readFKString(ref this.szBeginTime, num3);
                                            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                                            {
                                                int num4 = 0x40;
                                                tDR_NO_ERROR = srcBuf.readFKString(ref this.szEndTime, num4);
                                                if (tDR_NO_ERROR != TdrError.ErrorType.TDR_NO_ERROR)
                                                {
                                                    return tDR_NO_ERROR;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return tDR_NO_ERROR;
        }
    }

    /// <summary>
    /// Three Int32 fields read in order: iSchemeId, iDiamondNum, iVipLevel.
    /// </summary>
    public class EquipSchemeUnlockCfg : tsf4g_csharp_interface
    {
        public int iSchemeId;
        public int iDiamondNum;
        public int iVipLevel;
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType type = TdrError.ErrorType.TDR_NO_ERROR;
            return type;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType type = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Clamps cutVer, then reads the three integers. If one read fails, the fields after it are
        /// not read and keep their previous values.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType tDR_NO_ERROR = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tDR_NO_ERROR = srcBuf.readInt32(ref this.iSchemeId);
            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
            {
                tDR_NO_ERROR = srcBuf.readInt32(ref this.iDiamondNum);
                if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                {
                    tDR_NO_ERROR = srcBuf.readInt32(ref this.iVipLevel);
                    if (tDR_NO_ERROR != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return tDR_NO_ERROR;
                    }
                }
            }
            return tDR_NO_ERROR;
        }
    }

    /// <summary>
    /// Three 32-bit fields, of which only the first is unsigned.
    /// </summary>
    public class ResPushUpdateCfg : tsf4g_csharp_interface
    {
        /// <summary>
        /// Declared uint and read with readUInt32, so values above int.MaxValue decode without
        /// becoming negative.
        /// </summary>
        public uint ulVersion;
        public int iPushNetType;
        public int iPushNetLag;
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType type = TdrError.ErrorType.TDR_NO_ERROR;
            return type;
        }

        public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType type = this.load(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return type;
        }

        /// <summary>
        /// Clamps cutVer, then reads ulVersion, iPushNetType and iPushNetLag in order, returning
        /// the first read error.
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
        {
            srcBuf.disableEndian();
            TdrError.ErrorType tDR_NO_ERROR = TdrError.ErrorType.TDR_NO_ERROR;
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            tDR_NO_ERROR = srcBuf.readUInt32(ref this.ulVersion);
            if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
            {
                tDR_NO_ERROR = srcBuf.readInt32(ref this.iPushNetType);
                if (tDR_NO_ERROR == TdrError.ErrorType.TDR_NO_ERROR)
                {
                    tDR_NO_ERROR = srcBuf.readInt32(ref this.iPushNetLag);
                    if (tDR_NO_ERROR != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return tDR_NO_ERROR;
                    }
                }
            }
            // Returns TDR_NO_ERROR after all three reads succeed, or the error from ulVersion or
            // iPushNetType if either failed.
            return tDR_NO_ERROR;
        }
    }
}
