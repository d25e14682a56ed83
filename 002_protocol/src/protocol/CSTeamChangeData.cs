/*
 * Converts team-related client/server messages to and from a byte buffer using the TDR read and
 * write buffers. Three classes have a fixed layout and write their fields directly:
 * CSTeamChangeRsp, CSTeamChangeNotify and CSTeamReq. The three union classes, CSTeamDataReq,
 * CSTeamDataRsp and CSTeamDataNotify, each keep one member per selector value and hand pack or
 * unpack to the member that the selector picks. CSTeamReq writes its chOperation byte first and
 * then uses that same value as the union selector, so the operation code on the wire decides which
 * body follows it. Every class has two kinds of pack and unpack entry. The byte-array entry checks
 * the buffer and wraps it; the buffer-level entry first clamps cutVer into [BASEVERSION,
 * CURRVERSION] and then reads or writes the fields in a fixed order.
 */
namespace protocol
{
    /// <summary>
    /// Fixed-layout message whose whole body is one 32-bit integer, so a packed CSTeamChangeRsp
    /// takes 4 bytes of the buffer.
    /// </summary>
    public class CSTeamChangeRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Only field on the wire, written with writeInt32 and read back with readInt32. Pack and
        /// unpack must keep it as the only field, in that position, so both sides agree.
        /// </summary>
        public int iReserve;

        public CSTeamChangeRsp()
        {
        }

        /// <summary>
        /// BASEVERSION and CURRVERSION bound the cutVer that pack and unpack accept. Here both are
        /// 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Has no fields to initialise, so it always returns TDR_NO_ERROR and leaves iReserve
        /// unchanged. The union classes call it through their construct(selector).
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Byte-array entry point. It checks the array, wraps the first size bytes in a TdrWriteBuf
        /// and delegates to the buffer-level pack. It reports results through the ref parameters
        /// only when packing succeeds.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or zero-length array, and a size larger than the array; a size equal
            // to the array length is accepted. For example, size 10 with an 8-byte array returns
            // TDR_ERR_INVALID_BUFFER_PARAMETER before anything is written.
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            // The write buffer covers only the first size bytes of the caller's array.
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                // Only on success does the caller's array reference get replaced by the buffer's
                // begin pointer, and usedSize set to the bytes written. On any error both ref
                // arguments keep the values the caller passed in.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Buffer-level pack that the wrapper above calls and that containing messages can call
        /// directly. It writes into destBuf at that buffer's current position.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // A cutVer of 0 means "current", and any value above CURRVERSION is lowered to it. For
            // example, cutVer 0 or 50 both become 1 here.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
                cutVer = CURRVERSION;
            // After clamping, a version still below BASEVERSION is refused and nothing is written.
            if (BASEVERSION > cutVer)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            // Any non-zero TDR error code from the write is returned at once. The cast to int
            // turns the enum into that numeric code.
            iRet = destBuf.writeInt32(iReserve);
            if (((int)iRet) != 0) return iRet;

            return iRet;
        }

        /// <summary>
        /// Byte-array unpack. It applies the same buffer checks as pack, then reads the message
        /// from the first size bytes through a TdrReadBuf.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            // The read buffer is limited to size bytes, so the reads below cannot go beyond that
            // length.
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

            // usedSize is set whether or not unpack succeeded. On failure it tells how many bytes
            // were consumed before the error; for example, 0 if the 4-byte int could not be read.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Reads fields in exactly the order pack writes them. This must stay in step with pack
        /// above, or the bytes are read into the wrong fields.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // The same clamp as pack, so a caller that passes 0 unpacks at CURRVERSION.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            // On a read error, iReserve may be left partly or not at all updated, and the error
            // code is returned straight away.
            iRet = srcBuf.readInt32(ref iReserve);
            if (((int)iRet) != 0) return iRet;

            return iRet;
        }

    };
    /// <summary>
    /// Fixed-layout notification whose only content is a nested TmpTeamInfo. Packing and unpacking
    /// are handed entirely to that nested object at the clamped version.
    /// </summary>
    public class CSTeamChangeNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// Created in the constructor and never set to null here. pack and unpack call it without a
        /// null check, so assigning null to it would make them throw a NullReferenceException.
        /// </summary>
        public TmpTeamInfo stTeamInfo;

        public CSTeamChangeNotify()
        {
            stTeamInfo = new TmpTeamInfo();
        }

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// Versions from 1 to 606 are accepted. A cutVer above 606 is lowered to 606 before it
        /// reaches stTeamInfo.
        /// </summary>
        public static readonly uint CURRVERSION = 606;

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Same checking and wrapping as the other byte-array pack entries. The caller's array and
        /// usedSize change only when TDR_NO_ERROR comes back.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// The buffer-level entry whose output is just the packed TmpTeamInfo, with no extra header
        /// in front of it.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            // Clamping happens here, before the nested call, so stTeamInfo always receives a value
            // between 1 and 606. For example, cutVer 0 is passed on as 606.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            // Any error from the nested pack is returned unchanged. destBuf is passed by reference
            // so the nested writes move the same buffer position.
            iRet = stTeamInfo.pack( ref destBuf, cutVer);
            if (((int)iRet) != 0) return iRet;

            return iRet;
        }

        /// <summary>
        /// usedSize is reported after the nested unpack even when that unpack fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Mirror of pack: it fills the existing stTeamInfo in place instead of creating a new one.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            // The nested unpack reads from the shared srcBuf, so the position it leaves is the one
            // the next reader sees.
            iRet = stTeamInfo.unpack( ref srcBuf, cutVer);
            if (((int)iRet) != 0) return iRet;

            return iRet;
        }

    };
    /// <summary>
    /// Union holding one member per request type. Only the member for the current selector is used
    /// in any call; the other members stay null until some call selects them.
    /// </summary>
    public class CSTeamDataReq
    {
        public CSTeamCreateReq stTeamCreateReq;
        public CSTeamJoinReq stTeamJoinReq;
        public CSTeamQuitReq stTeamQuitReq;
        public CSTeamKickReq stTeamKickReq;
        public CSTeamReadyReq stTeamReadyReq;
        public CSTeamStartReq stTeamStartReq;
        public CSTeamChatReq stTeamChatReq;
        public CSTeamInviteReq stTeamInviteReq;
        public CSTeamBeInviteReq stTeamBeInviteReq;
        public CSTeamSingleReq stTeamSingleReq;
        public CSTeamCancelReq stTeamCancelReq;
        public CSTeamBreathReq stTeamBreathReq;
        public CSTeamRefreshReq stTeamRefreshReq;
        public CSTeamChangeReq stTeamChangeReq;

        public CSTeamDataReq()
        {
        }

        /// <summary>
        /// A cutVer above 614 is clamped to 614 before it is passed on to the selected member.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 614;

        /// <summary>
        /// Maps a selector value to its member. On first use it creates the member, and after that
        /// it returns the same instance, so values set on a member stay there between calls. The
        /// request selectors are 1, 2, 4, 6, 8, 10, 12, 14, 16, 19, 20, 22, 24 and 26.
        /// </summary>
        public tsf4g_csharp_interface select(long selector)
        {
            // Each case returns from inside its block, so the cases cannot fall through into one
            // another.
            switch (selector)
            {
                case (long)(1):
                    {
                        // Lazy creation means a member exists only once select has picked it at
                        // least once.
                        if (stTeamCreateReq == null)
                            stTeamCreateReq = new CSTeamCreateReq();
                        return stTeamCreateReq;
                    };
                case (long)(2):
                    {
                        if (stTeamJoinReq == null)
                            stTeamJoinReq = new CSTeamJoinReq();
                        return stTeamJoinReq;
                    };
                case (long)(4):
                    {
                        if (stTeamQuitReq == null)
                            stTeamQuitReq = new CSTeamQuitReq();
                        return stTeamQuitReq;
                    };
                case (long)(6):
                    {
                        if (stTeamKickReq == null)
                            stTeamKickReq = new CSTeamKickReq();
                        return stTeamKickReq;
                    };
                case (long)(8):
                    {
                        if (stTeamReadyReq == null)
                            stTeamReadyReq = new CSTeamReadyReq();
                        return stTeamReadyReq;
                    };
                case (long)(10):
                    {
                        if (stTeamStartReq == null)
                            stTeamStartReq = new CSTeamStartReq();
                        return stTeamStartReq;
                    };
                case (long)(12):
                    {
                        if (stTeamChatReq == null)
                            stTeamChatReq = new CSTeamChatReq();
                        return stTeamChatReq;
                    };
                case (long)(14):
                    {
                        if (stTeamInviteReq == null)
                            stTeamInviteReq = new CSTeamInviteReq();
                        return stTeamInviteReq;
                    };
                case (long)(16):
                    {
                        if (stTeamBeInviteReq == null)
                            stTeamBeInviteReq = new CSTeamBeInviteReq();
                        return stTeamBeInviteReq;
                    };
                case (long)(19):
                    {
                        if (stTeamSingleReq == null)
                            stTeamSingleReq = new CSTeamSingleReq();
                        return stTeamSingleReq;
                    };
                case (long)(20):
                    {
                        if (stTeamCancelReq == null)
                            stTeamCancelReq = new CSTeamCancelReq();
                        return stTeamCancelReq;
                    };
                case (long)(22):
                    {
                        if (stTeamBreathReq == null)
                            stTeamBreathReq = new CSTeamBreathReq();
                        return stTeamBreathReq;
                    };
                case (long)(24):
                    {
                        if (stTeamRefreshReq == null)
                            stTeamRefreshReq = new CSTeamRefreshReq();
                        return stTeamRefreshReq;
                    };
                case (long)(26):
                    {
                        if (stTeamChangeReq == null)
                            stTeamChangeReq = new CSTeamChangeReq();
                        return stTeamChangeReq;
                    };
                // Any selector not listed, including negative values, yields null. construct, pack
                // and unpack then do nothing and report TDR_NO_ERROR.
                default: return null;
            }
        }

        /// <summary>
        /// Creates the member for the selector if it is missing and runs that member's construct().
        /// With an unknown selector nothing is created and the result is TDR_NO_ERROR.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct(long selector)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            tsf4g_csharp_interface inf = select(selector);
            if (inf != null)
                return inf.construct();

            return iRet;
        }

        /// <summary>
        /// Byte-array pack for the union. The caller must supply the selector, because the union
        /// does not write or store which member is active.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects an empty array, or a size larger than the array, with
            // TDR_ERR_INVALID_BUFFER_PARAMETER.
            if ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(selector, ref destBuf, cutVer);
            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                // The caller's array and usedSize are updated only on success. With an unknown
                // selector, success means usedSize is 0.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Clamps cutVer and then hands the whole buffer to the selected member's pack. The member
        /// clamps again against its own CURRVERSION.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            // For example, cutVer 0 becomes 614, and 614 is what the selected member receives.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // Selecting on pack also creates the member if it did not exist, so packing a selector
            // that was never filled writes that member's default field values.
            tsf4g_csharp_interface inf = select(selector);
            if (inf != null)
                return inf.pack(ref destBuf, cutVer);

            return iRet;
        }

        /// <summary>
        /// Byte-array unpack for the union. As with pack, the selector has to come from outside,
        /// for example from CSTeamReq's chOperation.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(selector, ref srcBuf, cutVer);

            // Reports the bytes consumed even when the member's unpack fails. With an unknown
            // selector it reports 0.
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// The selector used here must equal the one used when packing, or the bytes are read as a
        /// different member type.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            if ((cutVer == 0) || (CURRVERSION < cutVer))
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // Creates the member if needed, so unpacking always fills a live object kept in the
            // matching field.
            tsf4g_csharp_interface inf = select(selector);
            if (inf != null)
                return inf.unpack(ref srcBuf, cutVer);

            return iRet;
        }

    };
    /// <summary>
    /// Response union. It uses the same selector values and the same member pattern as the request
    /// union, so each response type shares its number with the matching request. For example, 26
    /// gives CSTeamChangeRsp here and CSTeamChangeReq in the request union.
    /// </summary>
    public class CSTeamDataRsp
    {
        public CSTeamCreateRsp stTeamCreateRsp;
        public CSTeamJoinRsp stTeamJoinRsp;
        public CSTeamQuitRsp stTeamQuitRsp;
        public CSTeamKickRsp stTeamKickRsp;
        public CSTeamReadyRsp stTeamReadyRsp;
        public CSTeamStartRsp stTeamStartRsp;
        public CSTeamChatRsp stTeamChatRsp;
        public CSTeamInviteRsp stTeamInviteRsp;
        public CSTeamBeInviteRsp stTeamBeInviteRsp;
        public CSTeamSingleRsp stTeamSingleRsp;
        public CSTeamCancelRsp stTeamCancelRsp;
        public CSTeamBreathRsp stTeamBreathRsp;
        public CSTeamRefreshRsp stTeamRefreshRsp;
        public CSTeamChangeRsp stTeamChangeRsp;

        public CSTeamDataRsp()
        {
        }

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// A cutVer above 182 is clamped to 182. For example, a caller passing 606 packs the chosen
        /// response at 182.
        /// </summary>
        public static readonly uint CURRVERSION = 182;

        /// <summary>
        /// Lazily creates and caches the response member for each known selector, returning the
        /// same instance on later calls.
        /// </summary>
        public tsf4g_csharp_interface select(long selector)
        {
            switch (selector)
            {
                case (long)(1):
                    {
                        if (stTeamCreateRsp == null)
                            stTeamCreateRsp = new CSTeamCreateRsp();
                        return stTeamCreateRsp;
                    };
                case (long)(2):
                    {
                        if (stTeamJoinRsp == null)
                            stTeamJoinRsp = new CSTeamJoinRsp();
                        return stTeamJoinRsp;
                    };
                case (long)(4):
                    {
                        if (stTeamQuitRsp == null)
                            stTeamQuitRsp = new CSTeamQuitRsp();
                        return stTeamQuitRsp;
                    };
                case (long)(6):
                    {
                        if (stTeamKickRsp == null)
                            stTeamKickRsp = new CSTeamKickRsp();
                        return stTeamKickRsp;
                    };
                case (long)(8):
                    {
                        if (stTeamReadyRsp == null)
                            stTeamReadyRsp = new CSTeamReadyRsp();
                        return stTeamReadyRsp;
                    };
                case (long)(10):
                    {
                        if (stTeamStartRsp == null)
                            stTeamStartRsp = new CSTeamStartRsp();
                        return stTeamStartRsp;
                    };
                case (long)(12):
                    {
                        if (stTeamChatRsp == null)
                            stTeamChatRsp = new CSTeamChatRsp();
                        return stTeamChatRsp;
                    };
                case (long)(14):
                    {
                        if (stTeamInviteRsp == null)
                            stTeamInviteRsp = new CSTeamInviteRsp();
                        return stTeamInviteRsp;
                    };
                case (long)(16):
                    {
                        if (stTeamBeInviteRsp == null)
                            stTeamBeInviteRsp = new CSTeamBeInviteRsp();
                        return stTeamBeInviteRsp;
                    };
                case (long)(19):
                    {
                        if (stTeamSingleRsp == null)
                            stTeamSingleRsp = new CSTeamSingleRsp();
                        return stTeamSingleRsp;
                    };
                case (long)(20):
                    {
                        if (stTeamCancelRsp == null)
                            stTeamCancelRsp = new CSTeamCancelRsp();
                        return stTeamCancelRsp;
                    };
                case (long)(22):
                    {
                        if (stTeamBreathRsp == null)
                            stTeamBreathRsp = new CSTeamBreathRsp();
                        return stTeamBreathRsp;
                    };
                case (long)(24):
                    {
                        if (stTeamRefreshRsp == null)
                            stTeamRefreshRsp = new CSTeamRefreshRsp();
                        return stTeamRefreshRsp;
                    };
                case (long)(26):
                    {
                        if (stTeamChangeRsp == null)
                            stTeamChangeRsp = new CSTeamChangeRsp();
                        return stTeamChangeRsp;
                    };
                // An unknown selector yields null, and every caller then returns TDR_NO_ERROR
                // without touching the buffer.
                default: return null;
            }
        }

        /// <summary>
        /// Runs construct() only on the member the selector picks, creating it first if needed.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct(long selector)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            tsf4g_csharp_interface inf = select(selector);
            if (inf != null)
                return inf.construct();

            return iRet;
        }

        /// <summary>
        /// Same buffer checks and success-only update of the ref arguments as the request union's
        /// byte-array pack.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(selector, ref destBuf, cutVer);
            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// The clamped cutVer, at most 182, is what the selected response member receives.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            // A cutVer of 0 or anything above 182 becomes 182.
            if ((cutVer == 0) || (CURRVERSION < cutVer))
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            tsf4g_csharp_interface inf = select(selector);
            if (inf != null)
                return inf.pack(ref destBuf, cutVer);

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(selector, ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Unpack must be given the same selector that was used to pack, because nothing in the
        /// bytes themselves says which response they hold.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            if ((cutVer == 0) || (CURRVERSION < cutVer))
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            tsf4g_csharp_interface inf = select(selector);
            if (inf != null)
                return inf.unpack(ref srcBuf, cutVer);

            return iRet;
        }

    };
    /// <summary>
    /// Notification union. Its selectors are 3, 5, 7, 9, 11, 13, 15, 17, 18, 21, 23, 25 and 27, and
    /// none of them overlaps with the request or response selectors.
    /// </summary>
    public class CSTeamDataNotify
    {
        public CSTeamJoinNotify stTeamJoinNtf;
        public CSTeamQuitNotify stTeamQuitNtf;
        public CSTeamKickNotify stTeamKickNtf;
        public CSTeamReadyNotify stTeamReadyNtf;
        public CSTeamStartNotify stTeamStartNtf;
        public CSTeamChatNotify stTeamChatNtf;
        public CSTeamInviteNotify stTeamInviteNtf;
        public CSTeamBeInviteNotify stTeamBeInviteNtf;
        public CSTeamSyncDataNotify stTeamSyncDataNtf;
        public CSTeamCancelNotify stTeamCancelNtf;
        public CSRemoveInviteNotify stRemoveInviteNtf;
        public CSTeamRefreshNotify stTeamRefreshNtf;
        public CSTeamChangeNotify stTeamChangeNtf;

        public CSTeamDataNotify()
        {
        }

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// A cutVer above 636 is clamped to 636 before it reaches the selected notification.
        /// </summary>
        public static readonly uint CURRVERSION = 636;

        /// <summary>
        /// Returns the cached notification member for a selector, creating it on first use. For
        /// example, selector 27 gives a CSTeamChangeNotify, whose own clamp then lowers 636 to 606.
        /// </summary>
        public tsf4g_csharp_interface select(long selector)
        {
            switch (selector)
            {
                // Each case follows the same pattern: create the member if it is null, then return
                // the stored instance.
                case (long)(3):
                    {
                        if (stTeamJoinNtf == null)
                            stTeamJoinNtf = new CSTeamJoinNotify();
                        return stTeamJoinNtf;
                    };
                case (long)(5):
                    {
                        if (stTeamQuitNtf == null)
                            stTeamQuitNtf = new CSTeamQuitNotify();
                        return stTeamQuitNtf;
                    };
                case (long)(7):
                    {
                        if (stTeamKickNtf == null)
                            stTeamKickNtf = new CSTeamKickNotify();
                        return stTeamKickNtf;
                    };
                case (long)(9):
                    {
                        if (stTeamReadyNtf == null)
                            stTeamReadyNtf = new CSTeamReadyNotify();
                        return stTeamReadyNtf;
                    };
                case (long)(11):
                    {
                        if (stTeamStartNtf == null)
                            stTeamStartNtf = new CSTeamStartNotify();
                        return stTeamStartNtf;
                    };
                case (long)(13):
                    {
                        if (stTeamChatNtf == null)
                            stTeamChatNtf = new CSTeamChatNotify();
                        return stTeamChatNtf;
                    };
                case (long)(15):
                    {
                        if (stTeamInviteNtf == null)
                            stTeamInviteNtf = new CSTeamInviteNotify();
                        return stTeamInviteNtf;
                    };
                case (long)(17):
                    {
                        if (stTeamBeInviteNtf == null)
                            stTeamBeInviteNtf = new CSTeamBeInviteNotify();
                        return stTeamBeInviteNtf;
                    };
                case (long)(18):
                    {
                        if (stTeamSyncDataNtf == null)
                            stTeamSyncDataNtf = new CSTeamSyncDataNotify();
                        return stTeamSyncDataNtf;
                    };
                case (long)(21):
                    {
                        if (stTeamCancelNtf == null)
                            stTeamCancelNtf = new CSTeamCancelNotify();
                        return stTeamCancelNtf;
                    };
                case (long)(23):
                    {
                        if (stRemoveInviteNtf == null)
                            stRemoveInviteNtf = new CSRemoveInviteNotify();
                        return stRemoveInviteNtf;
                    };
                case (long)(25):
                    {
                        if (stTeamRefreshNtf == null)
                            stTeamRefreshNtf = new CSTeamRefreshNotify();
                        return stTeamRefreshNtf;
                    };
                case (long)(27):
                    {
                        if (stTeamChangeNtf == null)
                            stTeamChangeNtf = new CSTeamChangeNotify();
                        return stTeamChangeNtf;
                    };
                // Unknown selectors, including the values used by requests and responses, return
                // null and pack or unpack nothing.
                default: return null;
            }
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType construct(long selector)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            tsf4g_csharp_interface inf = select(selector);
            if (inf != null)
                return inf.construct();

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(selector, ref destBuf, cutVer);
            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Clamps cutVer to at most 636 and delegates to the chosen notification. If the selector
        /// is unknown it writes nothing and returns TDR_NO_ERROR.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(long selector, ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            if ((cutVer == 0) || (CURRVERSION < cutVer))
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            tsf4g_csharp_interface inf = select(selector);
            if (inf != null)
                return inf.pack(ref destBuf, cutVer);

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(selector, ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Mirror of pack above. The member's own unpack reads from srcBuf at its current position.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(long selector, ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            if ((cutVer == 0) || (CURRVERSION < cutVer))
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            tsf4g_csharp_interface inf = select(selector);
            if (inf != null)
                return inf.unpack(ref srcBuf, cutVer);

            return iRet;
        }

    };
    /// <summary>
    /// Team request envelope. On the wire it is one signed operation byte followed by the body of
    /// the request type that this byte selects.
    /// </summary>
    public class CSTeamReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// chOperation serves both as the first byte on the wire and as the selector for
        /// stTeamDataReq, so the two must always agree.
        /// </summary>
        public sbyte chOperation;
        /// <summary>
        /// Created in the constructor. The union's members are still created lazily, when pack or
        /// unpack first selects them.
        /// </summary>
        public CSTeamDataReq stTeamDataReq;

        public CSTeamReq()
        {
            stTeamDataReq = new CSTeamDataReq();
        }

        public static readonly uint BASEVERSION = 1;
        /// <summary>
        /// Its CURRVERSION equals CSTeamDataReq's (614), so the clamped version passes through the
        /// union without being lowered again.
        /// </summary>
        public static readonly uint CURRVERSION = 614;

        public tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes the operation byte, then the body that byte selects. The order matters because
        /// unpack needs the byte before it can know which body to read.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            // chOperation is an sbyte and is written as a single byte.
            iRet = destBuf.writeInt8(chOperation);
            if (((int)iRet) != 0) return iRet;
            // The byte widens to long without changing its value. For example, 26 selects
            // CSTeamChangeReq, while a negative value or an unlisted one such as 3 selects
            // nothing, so only the byte is written.
            long stTeamDataReqSelector = chOperation;
            // The union writes into the same destBuf, so the body follows the operation byte
            // directly.
            iRet = stTeamDataReq.pack(stTeamDataReqSelector,  ref destBuf, cutVer);
            if (((int)iRet) != 0) return iRet;

            return iRet;
        }

        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
            {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);

            usedSize = srcBuf.getUsedSize();
            return iRet;
        }

        /// <summary>
        /// Reads the operation byte first, because the body cannot be read until the selector is
        /// known.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

            if ((cutVer == 0) || (CURRVERSION < cutVer))
                cutVer = CURRVERSION;
            if (BASEVERSION > cutVer)
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

            // If this read fails, the method returns before the union is touched.
            iRet = srcBuf.readInt8(ref chOperation);
            if (((int)iRet) != 0) return iRet;
            // The decoded byte becomes the selector, in the same way as in pack, so a message
            // round-trips to the same member type.
            long stTeamDataReqSelector = chOperation;
            // Fills the request member for that selector, creating it if needed. An unknown
            // selector consumes no further bytes and still returns TDR_NO_ERROR.
            iRet = stTeamDataReq.unpack(stTeamDataReqSelector, ref srcBuf, cutVer);
            if (((int)iRet) != 0) return iRet;

            return iRet;
        }

    };
} // end namespace protocol
