/*
 * Defines three message records (an employ-role request, its response and a festival
 * configuration) and turns each into a TDR binary stream and back. Each class pairs a byte-array
 * entry point with a buffer-object method that does the work, and each read mirrors its write
 * field for field, in the same order. A cut version picks which later-added fields take part: a
 * field is written and read only when its VERSION_ constant is at most the cut version, and on
 * read an absent field falls back to zero or to its nested struct's construct(). FestivalCfg also
 * carries bounded C strings as length-prefixed, zero-terminated byte runs.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
    public partial class CSEmployRoleReq : tsf4g_csharp_interface, IPackable, IUnpackable
    {
         	/// <summary>
         	/// BASEVERSION is the lowest cut version accepted and CURRVERSION the highest; the pack
         	/// and unpack methods raise a cut version of 0, or one above CURRVERSION, to
         	/// CURRVERSION.
         	/// </summary>
         	public static readonly uint BASEVERSION = (uint)1U;
	public static readonly uint CURRVERSION = (uint)652U;
	/// <summary>
	/// bSrcType is on the wire only when the cut version is at least this value, which equals
	/// CURRVERSION, so only a full-version stream carries it.
	/// </summary>
	public static readonly uint VERSION_bSrcType = 652;

		/*GID*/
		public ulong ullGID;

        /*0:ӡʱû£1ӷԤԼ*/
        public byte bSrcType;

    }
}
namespace protocol
{
    public partial class CSEmployRoleReq
    {
        /// <summary>
        /// Sets no field and reports TDR_NO_ERROR, so ullGID and bSrcType keep whatever values they
        /// already hold.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// Byte-array entry point for packing: it checks the arguments, wraps the array in a
        /// TdrWriteBuf limited to size bytes, and hands off to the buffer overload.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            // Rejects a null or empty array and a size larger than the array; a size of 0 with a
            // non-empty array passes this check.
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            // The write buffer is bounded by size, not by the array length, so a too-small size
            // makes a later write fail and return its error code.
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                // Only on success are buffer and usedSize updated; after a failure the caller's
                // usedSize is left as it was, so it must not be read.
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes ullGID as 8 bytes and then, at cut version 652 or above, bSrcType as 1 byte. For
        /// example, cutVer 600 gives 8 bytes and cutVer 0 or 652 gives 9. Any write error stops
        /// packing and is returned unchanged.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            // Normalizes the cut version: 0 means "current" and anything newer than this class
            // knows is capped, so a 0 from the caller packs every field.
            if (0U == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // After the normalization above cutVer is at least 1 here, the same as BASEVERSION.
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // Field order here must match the read order in unpack exactly, because the stream
            // carries no field tags.
            ret = destBuf.writeUInt64(ullGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            // Version gate: a reader built for an older cut version expects the stream to end
            // after ullGID, so bSrcType is left out below 652.
            if (VERSION_bSrcType <= cutVer)
            {
                ret = destBuf.writeUInt8(bSrcType);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            return ret;
        }

        /// <summary>
        /// Byte-array entry point for reading; unlike pack, usedSize is set even when unpacking
        /// fails, which tells the caller how far reading got.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            // getUsedSize reports the bytes consumed from the start of buffer, so after a
            // successful read it marks where a following record would begin.
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Reads fields in the order pack wrote them under the same normalized cut version; the
        /// sender and receiver must agree on cutVer or the byte boundaries will not line up.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (0U == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            ret = srcBuf.readUInt64(ref ullGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }

            // When bSrcType is not in the stream it is reset to 0 below, so a reused object does
            // not keep a stale value from an earlier message.
            if (VERSION_bSrcType <= cutVer)
            {
                ret = srcBuf.readUInt8(ref bSrcType);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }

            }
            else
            {
                // Zero is the default for a field missing from an older-version stream.
                bSrcType = 0;
            }

            return ret;
        }

    }
}
namespace protocol {
    public partial class CSEmployRoleRsp : tsf4g_csharp_interface, IPackable, IUnpackable {
        /// <summary>
        /// Same version scheme as the request: cut versions below 436 carry neither optional field,
        /// 436 to 651 add only stSubWeaponDetail, and 652 adds bSrcType.
        /// </summary>
        public static readonly uint BASEVERSION = (uint)1U;
        public static readonly uint CURRVERSION = (uint)652U;
        /// <summary>
        /// stSubWeaponDetail joins the stream at cut version 436, before bSrcType, which joins at
        /// 652.
        /// </summary>
        public static readonly uint VERSION_stSubWeaponDetail = 436;
        public static readonly uint VERSION_bSrcType = 652;

        /*0Ϊֹһûֹ*/
        public int iEno;

        /*GID*/
        public ulong ullGID;

        /*г*/
        public int iCount;

        /*ӹѾ*/
        public int iPrice;

        /*´YYYYMMDD*/
        public uint dwUpTime;

        /*Ա*/
        public TeamMemberDetail stMemberDetail;

        /*ҪͨõӿڻȡԶƵˣʱĻ·๦ܽʱ汾óٵô*/
        public WeaponDetail stWeaponDetail;

        /// <summary>
        /// Last field in the stream, present only at cut version 652 and above.
        /// </summary>
        public byte bSrcType;

        /// <summary>
        /// Packed right after stWeaponDetail and before bSrcType, only at cut version 436 and
        /// above.
        /// </summary>
        public WeaponDetail stSubWeaponDetail;

        /// <summary>
        /// Creates all three nested structs up front, since pack and unpack call their methods
        /// directly with no null check; unpack fills these instances in place.
        /// </summary>
        public CSEmployRoleRsp() {
            stMemberDetail = new TeamMemberDetail();
            stWeaponDetail = new WeaponDetail();
            stSubWeaponDetail = new WeaponDetail();
        }
    }
}
namespace protocol {
    public partial class CSEmployRoleRsp {
        /// <summary>
        /// Reports success and changes no field, nested structs included.
        /// </summary>
        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// Same argument checks and write-back rule as the request's byte-array pack: buffer and
        /// usedSize change only on success.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes a 24-byte fixed head (iEno 4, ullGID 8, iCount 4, iPrice 4, dwUpTime 4), then the
        /// nested structs, then the version-gated tail. The nested structs receive the same
        /// normalized cutVer, so they apply their own version gates consistently with this one.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (0U == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // The scalar fields go first and in this order; moving any of them changes every later
            // offset in the stream.
            ret = destBuf.writeInt32(iEno);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            ret = destBuf.writeUInt64(ullGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            ret = destBuf.writeInt32(iCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            ret = destBuf.writeInt32(iPrice);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            ret = destBuf.writeUInt32(dwUpTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            // Nested structs write straight into the same destBuf, so their bytes follow the fixed
            // head with no length prefix; a failure inside them aborts the whole response.
            ret = stMemberDetail.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            ret = stWeaponDetail.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            // Example: with cutVer 500 this block packs stSubWeaponDetail but the bSrcType block
            // below is skipped; with cutVer 300 both are skipped.
            if (VERSION_stSubWeaponDetail <= cutVer) {
                ret = stSubWeaponDetail.pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            // bSrcType has to remain after stSubWeaponDetail so that an older reader stops cleanly
            // after the parts it knows.
            if (VERSION_bSrcType <= cutVer) {
                ret = destBuf.writeUInt8(bSrcType);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            return ret;
        }

        /// <summary>
        /// Byte-array read wrapper; usedSize is updated whether or not unpacking succeeds.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Mirrors pack: the 24-byte fixed head, then stMemberDetail and stWeaponDetail, then the
        /// gated stSubWeaponDetail and bSrcType, each read with the same normalized cutVer.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (0U == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            ret = srcBuf.readInt32(ref iEno);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            ret = srcBuf.readUInt64(ref ullGID);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            ret = srcBuf.readInt32(ref iPrice);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            ret = srcBuf.readUInt32(ref dwUpTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            // Nested unpack reads from the current position of srcBuf and advances it, so the next
            // field starts where that struct ended.
            ret = stMemberDetail.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            ret = stWeaponDetail.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            // For an older stream without stSubWeaponDetail, the else branch calls the struct's
            // construct() instead of reading, and passes on its result.
            if (VERSION_stSubWeaponDetail <= cutVer) {
                ret = stSubWeaponDetail.unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            else {
                // construct() is the fallback for an absent nested struct, much as 0 is for an
                // absent scalar.
                ret = stSubWeaponDetail.construct();
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }

            // bSrcType is read only from a stream cut at 652 or above; otherwise it is set to 0.
            if (VERSION_bSrcType <= cutVer) {
                ret = srcBuf.readUInt8(ref bSrcType);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }

            }
            else {
                bSrcType = 0;
            }

            return ret;
        }

    }
}
namespace protocol {
    public partial class FestivalCfg : tsf4g_csharp_interface, IPackable, IUnpackable {
        /// <summary>
        /// Versioned fields: dwLeftTimeByGameDay and bIsLastDay both start at 243,
        /// dwChestOnDeadTime at 591. The LENGTH_ constants bound each string in bytes, terminator
        /// included.
        /// </summary>
        public static readonly uint BASEVERSION = (uint)1U;
        public static readonly uint CURRVERSION = (uint)591U;
        /// <summary>
        /// This gate and VERSION_bIsLastDay share the value 243, so these two fields are always
        /// present or absent together.
        /// </summary>
        public static readonly uint VERSION_dwLeftTimeByGameDay = 243;
        public static readonly uint VERSION_bIsLastDay = 243;
        /// <summary>
        /// dwChestOnDeadTime is the last field and appears only in streams cut at 591 or above.
        /// </summary>
        public static readonly uint VERSION_dwChestOnDeadTime = 591;
        /// <summary>
        /// A string may hold at most LENGTH - 1 non-zero bytes on pack, because the terminating
        /// zero is counted in the limit; for the name that is 63 bytes.
        /// </summary>
        public static readonly uint LENGTH_szFestivalName = 64;
        public static readonly uint LENGTH_szIconId = 256;
        public static readonly uint LENGTH_szFestivalTitle1 = 128;
        public static readonly uint LENGTH_szFestivalTitle2 = 128;

        /*ջid,ÿյĿREAD_ONLYʹ*/
        public sbyte chFestivalId;

        /*ڻListShowʱʹûƽ64*/
        public byte[] szFestivalName;

        /*ͼid256*/
        public byte[] szIconId;

        /*ڻdetailUITitle1Ļ360*/
        public byte[] szFestivalTitle1;

        /*ڻdetailUITitle2Ļ360*/
        public byte[] szFestivalTitle2;

        /*ڻʼʱ䡾ݣ1ÿ*x*/
        public uint dwFestivalStartTime;

        /*ڻʱ*/
        public uint dwFestivalEndTime;

        /*־¼ڻһʣʱڽյʱvip¼*/
        public uint dwLeftTimeByGameDay;

        /*(0: ǵһչλѾ֮)(1: ǵһչλ)0x002dd aft*/
        public byte bIsLastDay;

        /*UIʾʱڮʹ*/
        public uint dwChestOnDeadTime;

        /// <summary>
        /// Each string array starts at its LENGTH_ size; unpack may later swap in a new array sized
        /// to what it reads.
        /// </summary>
        public FestivalCfg() {
            szFestivalName = new byte[64];
            szIconId = new byte[256];
            szFestivalTitle1 = new byte[128];
            szFestivalTitle2 = new byte[128];
        }
    }
}
namespace protocol {
    public partial class FestivalCfg {
        /// <summary>
        /// Reports success and changes no field; the string arrays keep their contents.
        /// </summary>
        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// Byte-array pack wrapper with the same checks as the other classes; buffer and usedSize
        /// are written back only on success.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

            TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }

            return iRet;
        }

        /// <summary>
        /// Writes chFestivalId, then four strings each as a 4-byte length followed by its bytes and
        /// a zero terminator, then the two times and the version-gated tail.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (0U == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            // chFestivalId is signed and takes exactly 1 byte.
            ret = destBuf.writeInt8(chFestivalId);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            // Saves the position of the length slot before reserving it, so the length can be
            // filled in once the string is written.
            int szFestivalNameLenCurrPos  = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            // The string bytes begin here, just after the reserved 4-byte slot; the length is
            // measured from this point.
            int szFestivalNameCurrPos  = destBuf.getUsedSize();

            // cstrlen gives the count of bytes before the first zero, not the array length, so
            // trailing bytes in the 64-byte array are not sent.
            int strLenOfszFestivalName = TdrTypeUtil.cstrlen(szFestivalName);

            // Uses >= because the terminator also has to fit: a 64-byte name with no zero inside
            // is rejected, a 63-byte one is accepted.
            if (strLenOfszFestivalName >= LENGTH_szFestivalName) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            // writeCString writes only the counted bytes; the terminator is written separately
            // just below.
            ret = destBuf.writeCString(szFestivalName, strLenOfszFestivalName);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            // Explicit terminator byte, which is included in the stored length and is checked for
            // by unpack.
            ret = destBuf.writeUInt8(0);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            // Back-fills the slot: for the name "abc" the bytes written since
            // szFestivalNameCurrPos are 3 + 1 = 4, so 4 goes into the reserved slot at
            // szFestivalNameLenCurrPos.
            uint szFestivalNameTmpLen = (uint)(destBuf.getUsedSize() - szFestivalNameCurrPos);
            ret = destBuf.writeUInt32(szFestivalNameTmpLen,szFestivalNameLenCurrPos);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            // szIconId uses the same reserve, write, terminate and back-fill steps, with a
            // 256-byte limit.
            int szIconIdLenCurrPos  = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            int szIconIdCurrPos  = destBuf.getUsedSize();

            int strLenOfszIconId = TdrTypeUtil.cstrlen(szIconId);

            if (strLenOfszIconId >= LENGTH_szIconId) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            ret = destBuf.writeCString(szIconId, strLenOfszIconId);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            ret = destBuf.writeUInt8(0);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            uint szIconIdTmpLen = (uint)(destBuf.getUsedSize() - szIconIdCurrPos);
            ret = destBuf.writeUInt32(szIconIdTmpLen,szIconIdLenCurrPos);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            // szFestivalTitle1 follows the same length-prefixed pattern with a 128-byte limit.
            int szFestivalTitle1LenCurrPos  = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            int szFestivalTitle1CurrPos  = destBuf.getUsedSize();

            int strLenOfszFestivalTitle1 = TdrTypeUtil.cstrlen(szFestivalTitle1);

            if (strLenOfszFestivalTitle1 >= LENGTH_szFestivalTitle1) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            ret = destBuf.writeCString(szFestivalTitle1, strLenOfszFestivalTitle1);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            ret = destBuf.writeUInt8(0);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            uint szFestivalTitle1TmpLen = (uint)(destBuf.getUsedSize() - szFestivalTitle1CurrPos);
            ret = destBuf.writeUInt32(szFestivalTitle1TmpLen,szFestivalTitle1LenCurrPos);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            // szFestivalTitle2, again the same pattern with a 128-byte limit, is the last string
            // before the fixed-size fields.
            int szFestivalTitle2LenCurrPos  = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }
            int szFestivalTitle2CurrPos  = destBuf.getUsedSize();

            int strLenOfszFestivalTitle2 = TdrTypeUtil.cstrlen(szFestivalTitle2);

            if (strLenOfszFestivalTitle2 >= LENGTH_szFestivalTitle2) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }

            ret = destBuf.writeCString(szFestivalTitle2, strLenOfszFestivalTitle2);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            ret = destBuf.writeUInt8(0);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            uint szFestivalTitle2TmpLen = (uint)(destBuf.getUsedSize() - szFestivalTitle2CurrPos);
            ret = destBuf.writeUInt32(szFestivalTitle2TmpLen,szFestivalTitle2LenCurrPos);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            // Start and end times are always sent, 4 bytes each, whatever the cut version.
            ret = destBuf.writeUInt32(dwFestivalStartTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            ret = destBuf.writeUInt32(dwFestivalEndTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            // With cutVer below 243 the stream ends after dwFestivalEndTime; at 243 to 590 it adds
            // 4 + 1 bytes; from 591 another 4.
            if (VERSION_dwLeftTimeByGameDay <= cutVer) {
                ret = destBuf.writeUInt32(dwLeftTimeByGameDay);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            if (VERSION_bIsLastDay <= cutVer) {
                ret = destBuf.writeUInt8(bIsLastDay);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            // dwChestOnDeadTime is written last so that a reader cut between 243 and 590 stops
            // before it.
            if (VERSION_dwChestOnDeadTime <= cutVer) {
                ret = destBuf.writeUInt32(dwChestOnDeadTime);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }
            }
            return ret;
        }

        /// <summary>
        /// Byte-array read wrapper; usedSize is set even when unpacking fails partway through.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0))) {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

            TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();

            return iRet;
        }

        /// <summary>
        /// Reads each string by its length prefix and checks that the length fits the remaining
        /// input and the field limit, that it is at least 1, and that it agrees with where the
        /// terminator actually falls. The versioned tail then defaults to 0 when absent.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (0U == cutVer || CURRVERSION < cutVer) {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer) {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }


            ret = srcBuf.readInt8(ref chFestivalId);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            // Local holder for the 4-byte length prefix that pack back-filled; it counts the
            // string bytes plus the terminator.
            uint szFestivalNameTmpLen = 0;
            ret = srcBuf.readUInt32(ref szFestivalNameTmpLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            // Checks the declared length against the bytes left before reading, so a corrupt
            // prefix fails here instead of partway through the string.
            if (szFestivalNameTmpLen > srcBuf.getLeftSize()) {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            // The array only grows: a prefix longer than the current array but within
            // LENGTH_szFestivalName replaces it with an exactly sized one, anything longer fails,
            // and a shorter prefix reuses the array as is.
            if (szFestivalNameTmpLen > szFestivalName.GetLength(0)) {
                if (szFestivalNameTmpLen <= LENGTH_szFestivalName) {
                    szFestivalName = new byte[szFestivalNameTmpLen];
                } else {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            // A length of 0 cannot hold even the terminator, so it is rejected. This runs after
            // the size checks, so an oversized prefix reports TOO_BIG first.
            if (szFestivalNameTmpLen < 1) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            // Reads exactly the declared number of bytes into the start of the array; when the
            // array is longer than that, the bytes after them keep their earlier contents.
            ret = srcBuf.readCString(ref szFestivalName, (int)szFestivalNameTmpLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            // The last byte read has to be the terminator that pack appended.
            if (szFestivalName[szFestivalNameTmpLen - 1] != 0) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // Catches an embedded zero: for a prefix of 4 holding "a\0b\0", cstrlen gives 1, so 2
            // != 4 and the read fails, while "abc\0" gives 3 + 1 = 4 and passes.
            int szFestivalNameTmpReal = TdrTypeUtil.cstrlen(szFestivalName) + 1;
            if (szFestivalNameTmpLen != szFestivalNameTmpReal) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // szIconId, and after it both titles, repeat the same read and the same checks against
            // their own LENGTH_ limits.
            uint szIconIdTmpLen = 0;
            ret = srcBuf.readUInt32(ref szIconIdTmpLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            if (szIconIdTmpLen > srcBuf.getLeftSize()) {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if (szIconIdTmpLen > szIconId.GetLength(0)) {
                if (szIconIdTmpLen <= LENGTH_szIconId) {
                    szIconId = new byte[szIconIdTmpLen];
                } else {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            if (szIconIdTmpLen < 1) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            ret = srcBuf.readCString(ref szIconId, (int)szIconIdTmpLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            if (szIconId[szIconIdTmpLen - 1] != 0) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            int szIconIdTmpReal = TdrTypeUtil.cstrlen(szIconId) + 1;
            if (szIconIdTmpLen != szIconIdTmpReal) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            uint szFestivalTitle1TmpLen = 0;
            ret = srcBuf.readUInt32(ref szFestivalTitle1TmpLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            if (szFestivalTitle1TmpLen > srcBuf.getLeftSize()) {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if (szFestivalTitle1TmpLen > szFestivalTitle1.GetLength(0)) {
                if (szFestivalTitle1TmpLen <= LENGTH_szFestivalTitle1) {
                    szFestivalTitle1 = new byte[szFestivalTitle1TmpLen];
                } else {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            if (szFestivalTitle1TmpLen < 1) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            ret = srcBuf.readCString(ref szFestivalTitle1, (int)szFestivalTitle1TmpLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            if (szFestivalTitle1[szFestivalTitle1TmpLen - 1] != 0) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            int szFestivalTitle1TmpReal = TdrTypeUtil.cstrlen(szFestivalTitle1) + 1;
            if (szFestivalTitle1TmpLen != szFestivalTitle1TmpReal) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            uint szFestivalTitle2TmpLen = 0;
            ret = srcBuf.readUInt32(ref szFestivalTitle2TmpLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            if (szFestivalTitle2TmpLen > srcBuf.getLeftSize()) {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }

            if (szFestivalTitle2TmpLen > szFestivalTitle2.GetLength(0)) {
                if (szFestivalTitle2TmpLen <= LENGTH_szFestivalTitle2) {
                    szFestivalTitle2 = new byte[szFestivalTitle2TmpLen];
                } else {
                    return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            if (szFestivalTitle2TmpLen < 1) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }

            ret = srcBuf.readCString(ref szFestivalTitle2, (int)szFestivalTitle2TmpLen);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            if (szFestivalTitle2[szFestivalTitle2TmpLen - 1] != 0) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            int szFestivalTitle2TmpReal = TdrTypeUtil.cstrlen(szFestivalTitle2) + 1;
            if (szFestivalTitle2TmpLen != szFestivalTitle2TmpReal) {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }

            // Fixed-size tail: start and end times are read unconditionally, as pack writes them.
            ret = srcBuf.readUInt32(ref dwFestivalStartTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            ret = srcBuf.readUInt32(ref dwFestivalEndTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                return ret;
            }

            // Fields beyond the stream's cut version are set to 0, so that a reused object does
            // not keep values from an earlier, newer message.
            if (VERSION_dwLeftTimeByGameDay <= cutVer) {
                ret = srcBuf.readUInt32(ref dwLeftTimeByGameDay);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }

            }
            else {
                dwLeftTimeByGameDay = 0;
            }

            if (VERSION_bIsLastDay <= cutVer) {
                ret = srcBuf.readUInt8(ref bIsLastDay);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }

            }
            else {
                bIsLastDay = 0;
            }

            // Last gated field; below 591 it is zeroed rather than read.
            if (VERSION_dwChestOnDeadTime <= cutVer) {
                ret = srcBuf.readUInt32(ref dwChestOnDeadTime);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) {
                    return ret;
                }

            }
            else {
                dwChestOnDeadTime = 0;
            }

            // ret is TDR_NO_ERROR here, since every failing step above has already returned its
            // own code.
            return ret;
        }

    }
}
