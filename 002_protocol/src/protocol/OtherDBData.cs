/*
 * Serializes one bundle of per-role data to and from a TDR byte stream in a fixed field order.
 * Twelve nested records are packed first, each through its own pack method. Then comes a
 * length-prefixed, zero-terminated byte string, then six scalar fields, then one last nested
 * record. Unpack reads the same sequence back into the existing objects, so pack and unpack must
 * list fields in identical order. Each step returns the first non-success error at once; the
 * byte-array overloads only wrap the buffer and delegate to the TdrWriteBuf/TdrReadBuf overloads,
 * which apply the version check.
 */
using tsf4g_tdr_csharp;


namespace protocol
{
    /// <summary>
    /// Every reference field is allocated in the constructor, and pack and unpack dereference each
    /// nested record directly.
    /// </summary>
    public class OtherDBData : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public ActorSendVigorInfo stActorSendVigorInfo;
        public ActorUseCountInfo stActorUseCountInfo;
        public RoleMailExtInfo stRoleMailExtInfo;
        public RoleTask stTasks;
        public LoginAward stLoginAward;
        public BountyBattleInfo stBountyBattleInfo;
        public CSClientData stClientData;
        public PlayerTimeActInfo stTimeActInfo;
        public RoleBattleExtData stRoleBattleExtData;
        public RoleAchievement stAchievements;
        public ExtraCreditInfo stExtraCreditInfo;
        public ActivityInfo stActivityInfo;
        /// <summary>
        /// Zero-terminated byte string. Pack writes the bytes up to the first zero plus a
        /// terminator, and unpack accepts at most LENGTH_szOpenID bytes, terminator included.
        /// </summary>
        public byte[] szOpenID;
        public int iDeviceType;
        public int iGMPower;
        public uint dwGMPowerEndTime;
        public byte bNewRolePresentGemFlag;
        public int iTodaySumOnlineTime;
        public int iTodayOnlineFlushTime;
        public PlayerStatisticData stStatistic;
        /// <summary>
        /// Bounds used to clamp cutVer; every nested pack/unpack call receives the clamped value
        /// rather than the caller's.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 590;
        /// <summary>
        /// Upper limit on the encoded szOpenID body in unpack, terminator included; pack enforces
        /// the same limit with the literal 64.
        /// </summary>
        public static readonly uint LENGTH_szOpenID = 64;

        /// <summary>
        /// Creates each nested record and a zero-filled 64-byte szOpenID, so a fresh object packs
        /// an empty string whose body is just the terminator.
        /// </summary>
        public OtherDBData()
        {
            stActorSendVigorInfo = new ActorSendVigorInfo();
            stActorUseCountInfo = new ActorUseCountInfo();
            stRoleMailExtInfo = new RoleMailExtInfo();
            stTasks = new RoleTask();
            stLoginAward = new LoginAward();
            stBountyBattleInfo = new BountyBattleInfo();
            stClientData = new CSClientData();
            stTimeActInfo = new PlayerTimeActInfo();
            stRoleBattleExtData = new RoleBattleExtData();
            stAchievements = new RoleAchievement();
            stExtraCreditInfo = new ExtraCreditInfo();
            stActivityInfo = new ActivityInfo();
            szOpenID = new byte[64];
            stStatistic = new PlayerStatisticData();
        }

        /// <summary>
        /// Performs no initialisation and always reports success; all field setup happens in the
        /// constructor.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }

        /// <summary>
        /// Packs into a caller-owned array, where size caps the bytes that may be used and must not
        /// exceed the array length. On success, buffer is reassigned from the write buffer's start
        /// and usedSize receives the byte count; on failure both keep their previous values.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Appends every field to destBuf in wire order. A cutVer of 0 or above CURRVERSION is
        /// treated as CURRVERSION (0 becomes 590, 1000 becomes 590), and anything below BASEVERSION
        /// is rejected before any byte is written.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Nested records go first and in exactly this order, because unpack reads them in the
            // same sequence; reordering one side misreads everything after it.
            iRet = this.stActorSendVigorInfo.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stActorUseCountInfo.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stRoleMailExtInfo.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stTasks.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stLoginAward.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stBountyBattleInfo.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stClientData.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stTimeActInfo.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stRoleBattleExtData.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stAchievements.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stExtraCreditInfo.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stActivityInfo.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Remembers where the 4-byte length prefix belongs, because the string's encoded size
            // is known only after it has been written.
            int iUsedSizeFor_iSzOpenIDLen = destBuf.getUsedSize();

            // Skips 4 bytes for the prefix; the positional writeUInt32 below fills them in.
            iRet = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Start of the string body; the prefix value is measured from this offset.
            int iSignBeginForszOpenID = destBuf.getUsedSize();
            int iCStringLen = TdrTypeUtil.cstrlen(szOpenID);

            // Rejects a string with 64 or more bytes before its first zero, since with the
            // terminator it would exceed the 64 bytes unpack allows.
            if (iCStringLen >= 64)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            // Writes only the bytes before the first zero, not the whole array.
            iRet = destBuf.writeCString(this.szOpenID, iCStringLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Explicit terminator; unpack requires the last byte of the body to be zero.
            iRet = destBuf.writeUInt8((byte)0);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The body size is the string length plus one. For "abc" the body is 3 bytes plus the
            // zero, so the prefix holds 4 and the field takes 8 bytes in all.
            iCStringLen = destBuf.getUsedSize() - iSignBeginForszOpenID;

            // Back-fills the reserved slot at its remembered offset, after the body has been
            // written.
            iRet = destBuf.writeUInt32((uint)iCStringLen, iUsedSizeFor_iSzOpenIDLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Scalars follow the string with widths Int32, Int32, UInt32, UInt8, Int32, Int32, and
            // these must match the read calls in unpack.
            iRet = destBuf.writeInt32(this.iDeviceType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(this.iGMPower);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt32(this.dwGMPowerEndTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(this.bNewRolePresentGemFlag);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(this.iTodaySumOnlineTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeInt32(this.iTodayOnlineFlushTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stStatistic.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// Reads from the first size bytes of buffer. usedSize is assigned even when unpacking
        /// fails, showing how far the read got.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Overwrites this object's fields in wire order, using the same cutVer clamping as pack. A
        /// failure midway leaves earlier fields already replaced and later ones unchanged.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = this.stActorSendVigorInfo.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stActorUseCountInfo.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stRoleMailExtInfo.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stTasks.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stLoginAward.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stBountyBattleInfo.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stClientData.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stTimeActInfo.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stRoleBattleExtData.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stAchievements.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stExtraCreditInfo.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stActivityInfo.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Length prefix as written by pack: string bytes plus terminator.
            uint iSzOpenIDLen = 0;

            iRet = srcBuf.readUInt32(ref iSzOpenIDLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Refuses a prefix larger than the bytes remaining, before any array is allocated.
            if (iSzOpenIDLen > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            // A prefix longer than the current array forces a new array, but only up to
            // LENGTH_szOpenID. With the constructor's 64-byte array, this branch is taken only if
            // szOpenID was replaced by a shorter array.
            if (iSzOpenIDLen > szOpenID.GetLength(0))
            {
                if (iSzOpenIDLen <= LENGTH_szOpenID)
                {
                    szOpenID = new byte[iSzOpenIDLen];
                }
                else
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }

            // A zero prefix is invalid because even an empty string carries its terminator.
            if (1 > iSzOpenIDLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            iRet = srcBuf.readCString(ref this.szOpenID, (int)iSzOpenIDLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The final byte read must be the terminator, or the prefix and the data disagree.
            if (0 != szOpenID[(int)iSzOpenIDLen - 1])
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;

            }

            // A zero inside the body makes cstrlen stop early. For prefix 4 and bytes "a\0c\0",
            // cstrlen gives 1, so 2 ≠ 4 and decoding fails.
            int iCsLen_szOpenID = TdrTypeUtil.cstrlen(szOpenID) + 1;

            if (iSzOpenIDLen != iCsLen_szOpenID)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // Same scalar order and widths as pack.
            iRet = srcBuf.readInt32(ref this.iDeviceType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iGMPower);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref this.dwGMPowerEndTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref this.bNewRolePresentGemFlag);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iTodaySumOnlineTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref this.iTodayOnlineFlushTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = this.stStatistic.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
