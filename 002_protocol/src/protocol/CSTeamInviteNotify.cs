/*
 * Converts a team-invite notification to and from a binary buffer, with some fields present only
 * from a given schema version onward. Each array-based pack/unpack wraps the caller's array in a
 * TdrWriteBuf or TdrReadBuf and hands it to the stream overload. The stream overload clamps cutVer
 * to CURRVERSION, rejects anything below BASEVERSION, then walks the fields in one fixed order:
 * inviter ID, inviter name, the nested team info, then the version-gated fields. Strings travel as
 * a 4-byte length followed by their bytes and a NUL terminator. pack and unpack must keep the same
 * order and the same version tests, or every later field is read from the wrong offset.
 */
namespace protocol
{
    using tsf4g_tdr_csharp;

    public class CSTeamInviteNotify : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        /// <summary>
        /// Lowest cutVer accepted. After clamping, a result below this makes pack and unpack fail
        /// with TDR_ERR_CUTVER_TOO_SMALL before touching the buffer.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public byte bGameVip;
        public byte bPlatVip;
        public sbyte chSource;
        /// <summary>
        /// Equals VERSION_iTitleId, the highest field version, so packing at the current version
        /// (or with cutVer 0) emits every field.
        /// </summary>
        public static readonly uint CURRVERSION = 0x27c;
        public uint dwCombatPower;
        public uint dwFirePower;
        public uint dwInviterVer;
        public int iTitleId;
        /// <summary>
        /// Capacities of the string arrays, counting the terminator. A 0x20 array holds at most 31
        /// characters plus the NUL, and 0x100 holds 255 plus the NUL.
        /// </summary>
        public static readonly uint LENGTH_szHeadImgUrl = 0x100;
        public static readonly uint LENGTH_szInviterName = 0x20;
        public static readonly uint LENGTH_szName = 0x20;
        public ulong ullInviterID;
        /// <summary>
        /// Each VERSION_ value is the lowest cutVer at which its field is written and read. Six of
        /// them share 0x179, so those fields appear or vanish together.
        /// </summary>
        public static readonly uint VERSION_bGameVip = 0x179;
        public static readonly uint VERSION_bPlatVip = 0x179;
        public static readonly uint VERSION_chSource = 0x177;
        public static readonly uint VERSION_dwCombatPower = 0x179;
        public static readonly uint VERSION_dwFirePower = 0x179;
        public static readonly uint VERSION_dwInviterVer = 0xb9;
        public static readonly uint VERSION_iTitleId = 0x27c;
        public static readonly uint VERSION_szHeadImgUrl = 0x179;
        public static readonly uint VERSION_szName = 0x179;
        /// <summary>
        /// Packed and unpacked on every call with no version test of its own; it receives the same
        /// clamped cutVer.
        /// </summary>
        public TmpTeamInfo stTeamInfo;
        /// <summary>
        /// NUL-terminated byte strings, not .NET strings. Only the bytes before the first zero are
        /// sent.
        /// </summary>
        public byte[] szHeadImgUrl;
        public byte[] szInviterName;
        public byte[] szName;
        /// <summary>
        /// Arrays start at full capacity, so unpack only reallocates one if a caller has replaced
        /// it with a shorter array.
        /// </summary>
        public CSTeamInviteNotify()
        {
            this.szInviterName = new byte[0x20];
            this.stTeamInfo = new TmpTeamInfo();
            this.szName = new byte[0x20];
            this.szHeadImgUrl = new byte[0x100];
        }

        /// <summary>
        /// Does no work and always reports success; field values are left as they are.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType tdr_no_error = TdrError.ErrorType.TDR_NO_ERROR;
            return tdr_no_error;
        }


        /// <summary>
        /// Checks that the array is non-empty and that size does not exceed its length, then packs
        /// into its first size bytes. buffer and usedSize are updated only on success; after an
        /// error usedSize keeps the caller's value.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            if (size > buffer.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType errorType = this.pack(ref destBuf, cutVer);
            if (errorType == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return errorType;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType errorType = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 means "current", and values above CURRVERSION are lowered to it.
            // Example: cutVer 0x178 keeps dwInviterVer (0xb9) and chSource (0x177) but drops every
            // field gated at 0x179 or 0x27c.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // If this first write fails, the whole body is skipped and the error leaves through
            // the final return.
            errorType = destBuf.writeUInt64(this.ullInviterID);
            if (errorType == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // The name length is not known until the string is written, so a 4-byte slot is
                // reserved here and filled in afterwards.
                int point = destBuf.getUsedSize();
                errorType = destBuf.reserve(4);
                if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
                int inviterNameStart = destBuf.getUsedSize();
                // cstrlen counts bytes before the first zero. It must be below 0x20 so the
                // terminator still fits in the declared capacity.
                int count = TdrTypeUtil.cstrlen(this.szInviterName);
                if (count >= LENGTH_szInviterName)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                errorType = destBuf.writeCString(this.szInviterName, count);
                if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
                // Writes the terminator explicitly, since writeCString is given only the count of
                // non-zero bytes.
                errorType = destBuf.writeUInt8(0);
                if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
                // The length covers the string plus its terminator. Example: "Bob" gives count 3,
                // four bytes written, and 4 stored in the slot.
                int inviterNameLen = destBuf.getUsedSize() - inviterNameStart;
                // The overload taking a position overwrites the reserved slot at point rather than
                // appending.
                errorType = destBuf.writeUInt32((uint)inviterNameLen, point);
                if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
                errorType = this.stTeamInfo.pack(ref destBuf, cutVer);
                if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
                // A field whose version exceeds cutVer is left out entirely, with no placeholder
                // bytes. The receiver must unpack with the same cutVer to stay aligned.
                if (VERSION_dwInviterVer <= cutVer)
                {
                    errorType = destBuf.writeUInt32(this.dwInviterVer);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                if (VERSION_chSource <= cutVer)
                {
                    errorType = destBuf.writeInt8(this.chSource);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                if (VERSION_szName <= cutVer)
                {
                    // Same reserve, write, backfill sequence as the inviter name, bounded by
                    // LENGTH_szName.
                    int namePoint = destBuf.getUsedSize();
                    errorType = destBuf.reserve(4);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                    int nameStart = destBuf.getUsedSize();
                    int nameCount = TdrTypeUtil.cstrlen(this.szName);
                    if (nameCount >= LENGTH_szName)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                    errorType = destBuf.writeCString(this.szName, nameCount);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                    errorType = destBuf.writeUInt8(0);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                    int nameLen = destBuf.getUsedSize() - nameStart;
                    errorType = destBuf.writeUInt32((uint)nameLen, namePoint);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                if (VERSION_szHeadImgUrl <= cutVer)
                {
                    // Same length-prefixed layout with the larger 0x100 capacity, so up to 255
                    // characters.
                    int headImgUrlPoint = destBuf.getUsedSize();
                    errorType = destBuf.reserve(4);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                    int headImgUrlStart = destBuf.getUsedSize();
                    int headImgUrlCount = TdrTypeUtil.cstrlen(this.szHeadImgUrl);
                    if (headImgUrlCount >= LENGTH_szHeadImgUrl)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                    errorType = destBuf.writeCString(this.szHeadImgUrl, headImgUrlCount);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                    errorType = destBuf.writeUInt8(0);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                    int headImgUrlLen = destBuf.getUsedSize() - headImgUrlStart;
                    errorType = destBuf.writeUInt32((uint)headImgUrlLen, headImgUrlPoint);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                if (VERSION_bPlatVip <= cutVer)
                {
                    errorType = destBuf.writeUInt8(this.bPlatVip);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                if (VERSION_bGameVip <= cutVer)
                {
                    errorType = destBuf.writeUInt8(this.bGameVip);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                if (VERSION_dwCombatPower <= cutVer)
                {
                    errorType = destBuf.writeUInt32(this.dwCombatPower);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                if (VERSION_dwFirePower <= cutVer)
                {
                    errorType = destBuf.writeUInt32(this.dwFirePower);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                // Written only when cutVer reaches 0x27c, which is the current version itself.
                if (VERSION_iTitleId <= cutVer)
                {
                    errorType = destBuf.writeInt32(this.iTitleId);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                // Success path: every write that applied to this cutVer succeeded.
                return errorType;
            }
            // Reached only when writing ullInviterID failed.
            return errorType;
        }

        /// <summary>
        /// Validates the array the same way pack does. usedSize is set even when unpack fails,
        /// reporting how far reading got before the error.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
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
            TdrError.ErrorType errorType = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return errorType;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType errorType = TdrError.ErrorType.TDR_NO_ERROR;
            // Clamping must match pack's so both sides skip the same fields for the same requested
            // version.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            errorType = srcBuf.readUInt64(ref this.ullInviterID);
            if (errorType == TdrError.ErrorType.TDR_NO_ERROR)
            {
                uint lenOfSzInviterName = 0;
                // The prefix is the byte count that follows, terminator included.
                errorType = srcBuf.readUInt32(ref lenOfSzInviterName);
                if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
                // Rejects a length that runs past the end of the input before any string bytes are
                // copied.
                if (lenOfSzInviterName > srcBuf.getLeftSize())
                {
                    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                // The array grows only up to LENGTH_szInviterName. A longer declared length fails
                // with TDR_ERR_STR_LEN_TOO_BIG instead of allocating.
                if (lenOfSzInviterName > this.szInviterName.GetLength(0))
                {
                    if (lenOfSzInviterName <= LENGTH_szInviterName)
                    {
                        this.szInviterName = new byte[lenOfSzInviterName];
                    }
                    else
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                // A zero length is rejected, because the encoding always carries at least the
                // terminator.
                if (1 > lenOfSzInviterName)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                errorType = srcBuf.readCString(ref this.szInviterName, (int)lenOfSzInviterName);
                if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
                // The last byte covered by the length must be the NUL terminator.
                if (this.szInviterName[((int)lenOfSzInviterName) - 1] != 0)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                // Rejects embedded zeros by requiring the first NUL to sit exactly at the end.
                // Example: length 4 with bytes "Bo", 0, 0 gives cstrlen 2, real length 3, and
                // TDR_ERR_STR_LEN_CONFLICT.
                uint realLenOfSzInviterName = (uint)(TdrTypeUtil.cstrlen(this.szInviterName) + 1);
                if (lenOfSzInviterName != realLenOfSzInviterName)
                {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                // Read at the same point in the stream where pack wrote it, between the inviter
                // name and the versioned fields.
                errorType = this.stTeamInfo.unpack(ref srcBuf, cutVer);
                if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                {
                    return errorType;
                }
                if (VERSION_dwInviterVer <= cutVer)
                {
                    errorType = srcBuf.readUInt32(ref this.dwInviterVer);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                else
                {
                    // Zeroed when absent for this version, so a value from an earlier unpack into
                    // the same object is not kept.
                    this.dwInviterVer = 0;
                }
                if (VERSION_chSource <= cutVer)
                {
                    errorType = srcBuf.readInt8(ref this.chSource);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                else
                {
                    this.chSource = 0;
                }
                // Unlike the scalar fields, szName and szHeadImgUrl have no else branch. Below
                // 0x179 they keep whatever bytes they held before this call.
                if (VERSION_szName <= cutVer)
                {
                    uint lenOfSzName = 0;
                    // Validated exactly like the inviter name: bounds check against remaining
                    // input, capacity limit 0x20, non-zero length, trailing NUL, and no embedded
                    // zero.
                    errorType = srcBuf.readUInt32(ref lenOfSzName);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                    if (lenOfSzName > srcBuf.getLeftSize())
                    {
                        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                    }
                    if (lenOfSzName > this.szName.GetLength(0))
                    {
                        if (lenOfSzName <= LENGTH_szName)
                        {
                            this.szName = new byte[lenOfSzName];
                        }
                        else
                        {
                            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                    }
                    if (1 > lenOfSzName)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                    }
                    errorType = srcBuf.readCString(ref this.szName, (int)lenOfSzName);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                    if (this.szName[((int)lenOfSzName) - 1] != 0)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }
                    uint realLenOfSzName = (uint)(TdrTypeUtil.cstrlen(this.szName) + 1);
                    if (lenOfSzName != realLenOfSzName)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }
                }
                if (VERSION_szHeadImgUrl <= cutVer)
                {
                    // Same checks as the other strings, with LENGTH_szHeadImgUrl (0x100) as the
                    // capacity limit.
                    uint lenOfSzHeadImgUrl = 0;
                    errorType = srcBuf.readUInt32(ref lenOfSzHeadImgUrl);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                    if (lenOfSzHeadImgUrl > srcBuf.getLeftSize())
                    {
                        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                    }
                    if (lenOfSzHeadImgUrl > this.szHeadImgUrl.GetLength(0))
                    {
                        if (lenOfSzHeadImgUrl <= LENGTH_szHeadImgUrl)
                        {
                            this.szHeadImgUrl = new byte[lenOfSzHeadImgUrl];
                        }
                        else
                        {
                            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                    }
                    if (1 > lenOfSzHeadImgUrl)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                    }
                    errorType = srcBuf.readCString(ref this.szHeadImgUrl, (int)lenOfSzHeadImgUrl);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                    if (this.szHeadImgUrl[((int)lenOfSzHeadImgUrl) - 1] != 0)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }
                    uint realLenOfSzHeadImgUrl = (uint)(TdrTypeUtil.cstrlen(this.szHeadImgUrl) + 1);
                    if (lenOfSzHeadImgUrl != realLenOfSzHeadImgUrl)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }
                }
                // The four fields gated at 0x179 are read in the same order pack writes them:
                // platform byte, game byte, then two 32-bit values.
                if (VERSION_bPlatVip <= cutVer)
                {
                    errorType = srcBuf.readUInt8(ref this.bPlatVip);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                else
                {
                    this.bPlatVip = 0;
                }
                if (VERSION_bGameVip <= cutVer)
                {
                    errorType = srcBuf.readUInt8(ref this.bGameVip);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                else
                {
                    this.bGameVip = 0;
                }
                if (VERSION_dwCombatPower <= cutVer)
                {
                    errorType = srcBuf.readUInt32(ref this.dwCombatPower);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                else
                {
                    this.dwCombatPower = 0;
                }
                if (VERSION_dwFirePower <= cutVer)
                {
                    errorType = srcBuf.readUInt32(ref this.dwFirePower);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                else
                {
                    this.dwFirePower = 0;
                }
                // Present only when unpacking at the current version 0x27c. Any lower cutVer
                // leaves the title at 0.
                if (VERSION_iTitleId <= cutVer)
                {
                    errorType = srcBuf.readInt32(ref this.iTitleId);
                    if (errorType != TdrError.ErrorType.TDR_NO_ERROR)
                    {
                        return errorType;
                    }
                }
                else
                {
                    this.iTitleId = 0;
                }
            }
            // Holds either success or the error from reading ullInviterID.
            return errorType;
        }
    }
}
