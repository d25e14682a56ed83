/*
 * Defines six message records that turn their public fields into a byte stream and back through
 * the tsf4g TDR write and read buffers. Each record has a byte-array pack and unpack that check
 * the caller's buffer, wrap it in a TdrWriteBuf or TdrReadBuf and delegate to the buffer-level
 * overloads, which handle fields in declaration order and stop at the first result other than
 * TDR_NO_ERROR. Every buffer-level method first clamps the requested cut version to the record's
 * CURRVERSION. Fields tagged with a VERSION_ constant are written or read only when the clamped
 * version reaches that constant, so packer and unpacker must use the same cut version to stay
 * aligned. Strings travel as a 4-byte length slot, then the text, then a zero terminator; the slot
 * is reserved first and filled in after the text is written, and unpack rejects any length that
 * disagrees with where the terminator sits.
 */
namespace protocol {
    /// <summary>
    /// Wire form is the 8-byte ullRoleID, then the szName string, then the szHeadImg string only
    /// when the clamped cut version is 35 or higher. Example at the current version, with cstrlen
    /// giving 3 for szName and 0 for szHeadImg: 8 + (4 + 3 + 1) + (4 + 0 + 1) = 21 bytes.
    /// </summary>
    public class OflnEvtAddFriReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public ulong ullRoleID;
        /// <summary>
        /// Zero-terminated byte text; pack sends only the iLength bytes that cstrlen counts plus
        /// one terminator, not the whole 32-byte array.
        /// </summary>
        public byte[] szName;
        public byte[] szHeadImg;
        /// <summary>
        /// Allocates the string arrays at their LENGTH_ capacities, so unpack can read any accepted
        /// length into them without reallocating unless a caller has swapped in a shorter array.
        /// </summary>
        public OflnEvtAddFriReq() {
            this.szName = new byte[32];
            this.szHeadImg = new byte[256];
        }
        /// <summary>
        /// BASEVERSION and CURRVERSION bound the cut versions in use; VERSION_szHeadImg is the
        /// lowest cut version at which szHeadImg is on the wire, and the LENGTH_ values are byte
        /// capacities that include the terminator.
        /// </summary>
        public static readonly uint BASEVERSION = 1U;
        public static readonly uint CURRVERSION = 35U;
        public static readonly uint VERSION_szHeadImg = 35U;
        public static readonly uint LENGTH_szName = 32U;
        public static readonly uint LENGTH_szHeadImg = 256U;
        /// <summary>
        /// Does no initialisation and always reports TDR_NO_ERROR; field defaults come from the
        /// constructor.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Byte-array entry point: rejects a null or empty buffer or a size larger than the array,
        /// then packs through a TdrWriteBuf limited to size bytes. On success buffer is replaced
        /// with the write buffer's start array and usedSize gets the written size; on any error
        /// both ref arguments stay as passed, so callers must check the result before using them.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if ((iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        /// <summary>
        /// Writes fields in declaration order and returns the first failing code; bytes already
        /// written before a failure remain in destBuf.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // A cut version of 0 or above CURRVERSION selects the current layout, so cutVer 0 and
            // cutVer 99 both pack as version 35 here, including szHeadImg.
            if (((cutVer == 0) 
                        || (CURRVERSION < cutVer))) {
                cutVer = CURRVERSION;
            }
            if ((BASEVERSION > cutVer)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = destBuf.writeUInt64(ullRoleID);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            // The string's byte count is only known after it is written, so the position of a
            // 4-byte length slot is remembered and the slot reserved now, to be back-filled with
            // writeUInt32 at this position.
            int lengthRefPosition0 = destBuf.getUsedSize();
            iRet = destBuf.reserve(4);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            // Marks the first text byte, so the difference taken after the terminator counts text
            // plus terminator but not the slot itself.
            int lengthOffset0 = destBuf.getUsedSize();
            int iLength = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName);
            // A text length of 32 or more leaves no room for the terminator within LENGTH_szName,
            // so at most 31 text bytes are sent; pack fails instead of truncating.
            if ((((int)(LENGTH_szName)) <= iLength)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            iRet = destBuf.writeCString(szName, iLength);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            // The terminator is appended explicitly because only iLength bytes of the array were
            // written.
            iRet = destBuf.writeUInt8(0);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            // Example: 3 text bytes plus the terminator give 4, which is written into the slot
            // reserved at lengthRefPosition0.
            uint iLengthValue0 = ((uint)((destBuf.getUsedSize() - lengthOffset0)));
            iRet = destBuf.writeUInt32(iLengthValue0, lengthRefPosition0);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            // szHeadImg is on the wire only from cut version 35; for a lower cutVer the record
            // ends after szName, and the same check in unpack keeps reader and writer in step.
            if ((VERSION_szHeadImg <= cutVer)) {
                int lengthRefPosition1 = destBuf.getUsedSize();
                iRet = destBuf.reserve(4);
                if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                    return iRet;
                }
                int lengthOffset1 = destBuf.getUsedSize();
                int iLength1 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szHeadImg);
                // Same capacity rule as szName: at most 255 text bytes so the terminator fits in
                // 256.
                if ((((int)(LENGTH_szHeadImg)) <= iLength1)) {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                iRet = destBuf.writeCString(szHeadImg, iLength1);
                if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                    return iRet;
                }
                iRet = destBuf.writeUInt8(0);
                if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                    return iRet;
                }
                uint iLengthValue1 = ((uint)((destBuf.getUsedSize() - lengthOffset1)));
                iRet = destBuf.writeUInt32(iLengthValue1, lengthRefPosition1);
                if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                    return iRet;
                }
            }
            return iRet;
        }
        /// <summary>
        /// Reading entry point: validates the buffer as pack does, reads through a TdrReadBuf
        /// limited to size bytes, and sets usedSize from the read buffer even when unpacking fails,
        /// so usedSize then shows how far reading got.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Reads fields in the order pack wrote them, overwriting this object's fields as it goes;
        /// a failure part-way leaves the earlier fields already replaced.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (((cutVer == 0) 
                        || (CURRVERSION < cutVer))) {
                cutVer = CURRVERSION;
            }
            if ((BASEVERSION > cutVer)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readUInt64(ref ullRoleID);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            // The length prefix counts text plus terminator, as pack computed it.
            uint iLengthValue0 = 0;
            iRet = srcBuf.readUInt32(ref iLengthValue0);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            // Rejects a declared length larger than the bytes still unread before szName is
            // touched.
            if ((iLengthValue0 > srcBuf.getLeftSize())) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // Grows szName to exactly the declared length when the current array is too short, but
            // never past LENGTH_szName; with the constructor's 32-byte array every accepted length
            // already fits, so the reallocation only happens if a caller replaced the array.
            if ((iLengthValue0 > szName.GetLength(0))) {
                if ((iLengthValue0 <= LENGTH_szName)) {
                    szName = new byte[((int)(iLengthValue0))];
                }
                else {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            // A length of 0 cannot hold the terminator pack writes, and refusing it here keeps the
            // last-byte index used below in range.
            if ((1 > iLengthValue0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            iRet = srcBuf.readCString(ref szName, ((int)(iLengthValue0)));
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            // The byte at declared length minus one must be the terminator.
            if ((szName[(iLengthValue0 - 1)] != ((byte)(0)))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // Rules out an earlier zero: for declared length 4, bytes B o b 0 give cstrlen 3 and 3
            // + 1 = 4, while B 0 b 0 give 1 + 1 = 2 and fail with TDR_ERR_STR_LEN_CONFLICT.
            int strLen0 = (tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName) + 1);
            if ((iLengthValue0 != strLen0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // Reads the head-image string only when the cut version reaches 35, mirroring pack;
            // the else branch is empty, so with an older cutVer szHeadImg keeps whatever it held
            // before this call.
            if ((VERSION_szHeadImg <= cutVer)) {
                uint iLengthValue1 = 0;
                iRet = srcBuf.readUInt32(ref iLengthValue1);
                if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                    return iRet;
                }
                if ((iLengthValue1 > srcBuf.getLeftSize())) {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                // Same growth and cap as szName, with the cap at 256 bytes.
                if ((iLengthValue1 > szHeadImg.GetLength(0))) {
                    if ((iLengthValue1 <= LENGTH_szHeadImg)) {
                        szHeadImg = new byte[((int)(iLengthValue1))];
                    }
                    else {
                        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                // Zero length is refused before the last-byte index is formed.
                if ((1 > iLengthValue1)) {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                iRet = srcBuf.readCString(ref szHeadImg, ((int)(iLengthValue1)));
                if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                    return iRet;
                }
                // Same terminator and embedded-zero checks as szName, applied to the head-image
                // length.
                if ((szHeadImg[(iLengthValue1 - 1)] != ((byte)(0)))) {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                int strLen1 = (tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szHeadImg) + 1);
                if ((iLengthValue1 != strLen1)) {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }
            else {
            }
            return iRet;
        }
    }

    /// <summary>
    /// Same layout as OflnEvtAddFriReq followed by one more byte, bIsAgree. Because that byte comes
    /// after the version-gated szHeadImg, its offset depends on the cut version: with cstrlen
    /// giving 3 for szName and 0 for szHeadImg it sits at offset 21 at version 35 but at offset 16
    /// for a cut version below 35.
    /// </summary>
    public class OflnEvtAddFriRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public ulong ullRoleID;
        public byte[] szName;
        public byte[] szHeadImg;
        /// <summary>
        /// Single byte copied to and from the wire as is; the code places no restriction on its
        /// value.
        /// </summary>
        public byte bIsAgree;
        /// <summary>
        /// Allocates the string arrays at their LENGTH_ capacities, as in the request record.
        /// </summary>
        public OflnEvtAddFriRes() {
            this.szName = new byte[32];
            this.szHeadImg = new byte[256];
        }
        public static readonly uint BASEVERSION = 1U;
        public static readonly uint CURRVERSION = 35U;
        public static readonly uint VERSION_szHeadImg = 35U;
        public static readonly uint LENGTH_szName = 32U;
        public static readonly uint LENGTH_szHeadImg = 256U;
        /// <summary>
        /// Does nothing beyond returning TDR_NO_ERROR.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Same buffer checks and result handling as the request record's byte-array pack: buffer
        /// and usedSize change only on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if ((iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        /// <summary>
        /// Writes ullRoleID, the szName string, the szHeadImg string when the clamped cutVer
        /// reaches 35, and finally bIsAgree.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // Clamps cutVer as in the request record, so 0 selects version 35.
            if (((cutVer == 0) 
                        || (CURRVERSION < cutVer))) {
                cutVer = CURRVERSION;
            }
            if ((BASEVERSION > cutVer)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = destBuf.writeUInt64(ullRoleID);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            // Length slot reserved now and back-filled once the text and terminator are written.
            int lengthRefPosition0 = destBuf.getUsedSize();
            iRet = destBuf.reserve(4);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            int lengthOffset0 = destBuf.getUsedSize();
            int iLength = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName);
            // Fails instead of truncating when cstrlen reports 32 or more bytes for szName.
            if ((((int)(LENGTH_szName)) <= iLength)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            iRet = destBuf.writeCString(szName, iLength);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            iRet = destBuf.writeUInt8(0);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            uint iLengthValue0 = ((uint)((destBuf.getUsedSize() - lengthOffset0)));
            iRet = destBuf.writeUInt32(iLengthValue0, lengthRefPosition0);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            // Head-image string only for a cut version of 35 or above.
            if ((VERSION_szHeadImg <= cutVer)) {
                int lengthRefPosition1 = destBuf.getUsedSize();
                iRet = destBuf.reserve(4);
                if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                    return iRet;
                }
                int lengthOffset1 = destBuf.getUsedSize();
                int iLength1 = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szHeadImg);
                // At most 255 text bytes, leaving room for the terminator in 256.
                if ((((int)(LENGTH_szHeadImg)) <= iLength1)) {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                iRet = destBuf.writeCString(szHeadImg, iLength1);
                if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                    return iRet;
                }
                iRet = destBuf.writeUInt8(0);
                if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                    return iRet;
                }
                uint iLengthValue1 = ((uint)((destBuf.getUsedSize() - lengthOffset1)));
                iRet = destBuf.writeUInt32(iLengthValue1, lengthRefPosition1);
                if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                    return iRet;
                }
            }
            // bIsAgree follows the strings whether or not szHeadImg was written, so it is the last
            // byte of the record in both layouts.
            iRet = destBuf.writeUInt8(bIsAgree);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            return iRet;
        }
        /// <summary>
        /// Unlike pack, usedSize is set from the read buffer even when unpacking fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Reads back in pack's order; the strings go through the same length, capacity, terminator
        /// and embedded-zero checks as in OflnEvtAddFriReq.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (((cutVer == 0) 
                        || (CURRVERSION < cutVer))) {
                cutVer = CURRVERSION;
            }
            if ((BASEVERSION > cutVer)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readUInt64(ref ullRoleID);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            uint iLengthValue0 = 0;
            iRet = srcBuf.readUInt32(ref iLengthValue0);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            // Declared length must fit in the unread bytes.
            if ((iLengthValue0 > srcBuf.getLeftSize())) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // Grows szName only up to LENGTH_szName; a larger declared length fails.
            if ((iLengthValue0 > szName.GetLength(0))) {
                if ((iLengthValue0 <= LENGTH_szName)) {
                    szName = new byte[((int)(iLengthValue0))];
                }
                else {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
            }
            // Zero length rejected before the last-byte index is formed.
            if ((1 > iLengthValue0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            iRet = srcBuf.readCString(ref szName, ((int)(iLengthValue0)));
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            if ((szName[(iLengthValue0 - 1)] != ((byte)(0)))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // Declared length must equal the text length plus one, ruling out zeros inside the
            // text.
            int strLen0 = (tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szName) + 1);
            if ((iLengthValue0 != strLen0)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // When cutVer is below 35 nothing is read for szHeadImg and the field keeps its
            // previous contents; the next byte read is then bIsAgree.
            if ((VERSION_szHeadImg <= cutVer)) {
                uint iLengthValue1 = 0;
                iRet = srcBuf.readUInt32(ref iLengthValue1);
                if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                    return iRet;
                }
                if ((iLengthValue1 > srcBuf.getLeftSize())) {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                if ((iLengthValue1 > szHeadImg.GetLength(0))) {
                    if ((iLengthValue1 <= LENGTH_szHeadImg)) {
                        szHeadImg = new byte[((int)(iLengthValue1))];
                    }
                    else {
                        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                if ((1 > iLengthValue1)) {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                iRet = srcBuf.readCString(ref szHeadImg, ((int)(iLengthValue1)));
                if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                    return iRet;
                }
                if ((szHeadImg[(iLengthValue1 - 1)] != ((byte)(0)))) {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                int strLen1 = (tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szHeadImg) + 1);
                if ((iLengthValue1 != strLen1)) {
                    return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }
            else {
            }
            // Reads the trailing byte; its position is right after whichever strings the cut
            // version included.
            iRet = srcBuf.readUInt8(ref bIsAgree);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            return iRet;
        }
    }

    /// <summary>
    /// Carries only an 8-byte ullRoleID; BASEVERSION and CURRVERSION are both 1, so every cut
    /// version clamps to 1 and packs the same single field.
    /// </summary>
    public class OflnEvtDelFri : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public ulong ullRoleID;
        public OflnEvtDelFri() {
        }
        public static readonly uint BASEVERSION = 1U;
        public static readonly uint CURRVERSION = 1U;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Same buffer checks and success-only update of buffer and usedSize as the other records.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if ((iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        /// <summary>
        /// After the cut-version clamp there is a single field, so the result is the writeUInt64
        /// outcome.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (((cutVer == 0) 
                        || (CURRVERSION < cutVer))) {
                cutVer = CURRVERSION;
            }
            if ((BASEVERSION > cutVer)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = destBuf.writeUInt64(ullRoleID);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            return iRet;
        }
        /// <summary>
        /// Sets usedSize from the read buffer even when the read fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (((cutVer == 0) 
                        || (CURRVERSION < cutVer))) {
                cutVer = CURRVERSION;
            }
            if ((BASEVERSION > cutVer)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readUInt64(ref ullRoleID);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            return iRet;
        }
    }

    /// <summary>
    /// Three signed 32-bit integers in the order iResType, iValue, iReason; both version constants
    /// are 1, so the layout never varies with the cut version.
    /// </summary>
    public class OflnEvtChangeRes : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        /// <summary>
        /// Copied to and from the wire as signed 32-bit values with no range checks, so negative
        /// values pass through.
        /// </summary>
        public int iResType;
        public int iValue;
        public int iReason;
        public OflnEvtChangeRes() {
        }
        public static readonly uint BASEVERSION = 1U;
        public static readonly uint CURRVERSION = 1U;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Same buffer checks as the other records; buffer and usedSize change only on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if ((iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        /// <summary>
        /// Writes the three integers in declaration order; changing that order here needs the same
        /// change in unpack.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (((cutVer == 0) 
                        || (CURRVERSION < cutVer))) {
                cutVer = CURRVERSION;
            }
            if ((BASEVERSION > cutVer)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = destBuf.writeInt32(iResType);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            iRet = destBuf.writeInt32(iValue);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            iRet = destBuf.writeInt32(iReason);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            return iRet;
        }
        /// <summary>
        /// usedSize is set from the read buffer whether or not unpacking succeeds.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Reads iResType, iValue and iReason in that order, stopping at the first failed read with
        /// earlier fields already updated.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (((cutVer == 0) 
                        || (CURRVERSION < cutVer))) {
                cutVer = CURRVERSION;
            }
            if ((BASEVERSION > cutVer)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readInt32(ref iResType);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iValue);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            iRet = srcBuf.readInt32(ref iReason);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            return iRet;
        }
    }

    /// <summary>
    /// Two 8-byte ids followed by iRoomType only from cut version 370: 16 bytes of ids alone below
    /// that, 20 bytes at 370, which cutVer 0 or anything above 370 also selects.
    /// </summary>
    public class OflnEvtInvOffFriReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public ulong ullRoleID;
        public ulong ullTeamId;
        public int iRoomType;
        public OflnEvtInvOffFriReq() {
        }
        public static readonly uint BASEVERSION = 1U;
        /// <summary>
        /// CURRVERSION equals VERSION_iRoomType, so the default cut version includes iRoomType.
        /// </summary>
        public static readonly uint CURRVERSION = 370U;
        public static readonly uint VERSION_iRoomType = 370U;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Same buffer checks as the other records; buffer and usedSize change only on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if ((iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        /// <summary>
        /// Writes ullRoleID then ullTeamId, then iRoomType when the clamped cut version is at least
        /// 370.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (((cutVer == 0) 
                        || (CURRVERSION < cutVer))) {
                cutVer = CURRVERSION;
            }
            if ((BASEVERSION > cutVer)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = destBuf.writeUInt64(ullRoleID);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            iRet = destBuf.writeUInt64(ullTeamId);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            // Example: cutVer 100 stays 100 after the clamp, fails this check, and the record ends
            // after ullTeamId.
            if ((VERSION_iRoomType <= cutVer)) {
                iRet = destBuf.writeInt32(iRoomType);
                if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                    return iRet;
                }
            }
            return iRet;
        }
        /// <summary>
        /// usedSize is set from the read buffer even when unpacking fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Reads the two ids and then iRoomType under the same version gate as pack.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (((cutVer == 0) 
                        || (CURRVERSION < cutVer))) {
                cutVer = CURRVERSION;
            }
            if ((BASEVERSION > cutVer)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readUInt64(ref ullRoleID);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            iRet = srcBuf.readUInt64(ref ullTeamId);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            if ((VERSION_iRoomType <= cutVer)) {
                iRet = srcBuf.readInt32(ref iRoomType);
                if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                    return iRet;
                }
            }
            else {
                // Unlike the head-image string in the friend records, an absent iRoomType is reset
                // to 0 instead of keeping a value from an earlier unpack into this object.
                iRoomType = 0;
            }
            return iRet;
        }
    }
    /// <summary>
    /// Holds one unsigned 32-bit dwUnBanTime; both version constants are 1, so the wire form is
    /// that one field for every cut version.
    /// </summary>
    public class OflnEvtBanChatRoleReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable {
        public uint dwUnBanTime;
        public OflnEvtBanChatRoleReq() {
        }
        public static readonly uint BASEVERSION = 1U;
        public static readonly uint CURRVERSION = 1U;
        public tsf4g_tdr_csharp.TdrError.ErrorType construct() {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            return iRet;
        }
        /// <summary>
        /// Same buffer checks as the other records; buffer and usedSize change only on success.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
            if ((iRet == tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
        }
        /// <summary>
        /// Writes the single unsigned 32-bit field after the cut-version clamp.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (((cutVer == 0) 
                        || (CURRVERSION < cutVer))) {
                cutVer = CURRVERSION;
            }
            if ((BASEVERSION > cutVer)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = destBuf.writeUInt32(dwUnBanTime);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            return iRet;
        }
        /// <summary>
        /// usedSize is set from the read buffer even when the read fails.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            if ((((buffer == null) || (buffer.GetLength(0) == 0)) || (size > buffer.GetLength(0)))) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
        }
        /// <summary>
        /// Reads dwUnBanTime back; any result other than TDR_NO_ERROR from readUInt32 is returned
        /// as is.
        /// </summary>
        public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) {
            tsf4g_tdr_csharp.TdrError.ErrorType iRet = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            if (((cutVer == 0) 
                        || (CURRVERSION < cutVer))) {
                cutVer = CURRVERSION;
            }
            if ((BASEVERSION > cutVer)) {
                return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            iRet = srcBuf.readUInt32(ref dwUnBanTime);
            if ((iRet != tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR)) {
                return iRet;
            }
            return iRet;
        }
    }

}
