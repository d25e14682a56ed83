/*
 * Holds one client request record in public fields and converts it to and from a byte stream
 * through the tsf4g_tdr_csharp read and write buffers. The constructor gives every text field a
 * byte array of its full capacity. construct resets the numbers and writes a default text into
 * nine of the thirteen text fields. The two pack overloads and the two unpack overloads walk the
 * fields in one fixed order, the order they are declared in. Numbers go as fixed-width values, and
 * each text goes as a four-byte length, then its bytes, then a zero terminator. A cut version
 * decides whether bBenchmark is in the stream, so writer and reader must agree on it for the
 * fields after it to line up.
 */
using System;
namespace protocol
{
    
    /// <summary>
    /// Every field is public, and pack and unpack read and write them in place. The byte-array
    /// fields hold zero-terminated text. construct and unpack can swap one of these arrays for a
    /// new one, so a reference a caller kept to the old array may no longer be the array the record
    /// packs.
    /// </summary>
    public class CSLoginReq : global::protocol.tsf4g_csharp_interface, global::tsf4g_tdr_csharp.IPackable, global::tsf4g_tdr_csharp.IUnpackable
    {
        /// <summary>
        /// The lowest cut version pack and unpack accept. Both overloads first map a cut version of
        /// 0 up to CURRVERSION, so while this stays at 1 no uint input reaches the too-small error.
        /// </summary>
        public static readonly System.UInt32 BASEVERSION = 1;
        /// <summary>
        /// Any cut version of 0 or above this value is lowered to it. Because it equals
        /// VERSION_bBenchmark, the default cut version always includes bBenchmark in the stream.
        /// </summary>
        public static readonly System.UInt32 CURRVERSION = 51;
        /// <summary>
        /// The first value in the stream, written and read as a signed 32-bit integer. construct
        /// sets it to 0.
        /// </summary>
        public int iCliProtoVer;
        /// <summary>
        /// The lowest cut version at which bBenchmark is written or read. With a cut version from 1
        /// to 50 the byte is left out of the stream, and unpack sets the field to 0 instead.
        /// </summary>
        public static readonly System.UInt32 VERSION_bBenchmark = 51;
        /// <summary>
        /// Each LENGTH_ constant is a capacity that counts the terminator. Pack rejects a text
        /// whose length before the first zero is 256 or more, so this field carries at most 255
        /// characters plus the zero. Unpack accepts a length prefix up to 256 and grows the array
        /// to that size if it is smaller.
        /// </summary>
        public static readonly System.UInt32 LENGTH_szAccessToken = 256;
        /// <summary>
        /// construct does not touch this array, nor szPayToken, szPf or szDeviceToken, so those
        /// four keep whatever text the caller or an earlier unpack left in them.
        /// </summary>
        public byte[] szAccessToken;
        public static readonly System.UInt32 LENGTH_szPayToken = 256;
        public byte[] szPayToken;
        public static readonly System.UInt32 LENGTH_szPf = 256;
        public byte[] szPf;
        /// <summary>
        /// Packed as an unsigned 32-bit value with no length prefix, between szPf and
        /// szSystemSoftware.
        /// </summary>
        public System.UInt32 dwCliVer;
        /// <summary>
        /// This field and the other 64-byte text fields carry at most 63 characters before their
        /// terminator, because pack rejects a cstrlen of 64 or more.
        /// </summary>
        public static readonly System.UInt32 LENGTH_szSystemSoftware = 64;
        public byte[] szSystemSoftware;
        public static readonly System.UInt32 LENGTH_szSystemHardware = 64;
        public byte[] szSystemHardware;
        public static readonly System.UInt32 LENGTH_szTelecomOper = 64;
        public byte[] szTelecomOper;
        public static readonly System.UInt32 LENGTH_szNetwork = 64;
        public byte[] szNetwork;
        /// <summary>
        /// The width, the height and fDensity go out as two int32 values and a float, in that
        /// order, between szNetwork and szUUID.
        /// </summary>
        public int iScreenWidth;
        public int iScreenHight;
        public float fDensity;
        public static readonly System.UInt32 LENGTH_szUUID = 64;
        public byte[] szUUID;
        public static readonly System.UInt32 LENGTH_szCpuHardware = 64;
        public byte[] szCpuHardware;
        /// <summary>
        /// A signed 32-bit value that sits between szCpuHardware and szGLRender in the stream.
        /// construct sets it to 0.
        /// </summary>
        public int iMemory;
        public static readonly System.UInt32 LENGTH_szGLRender = 64;
        public byte[] szGLRender;
        public static readonly System.UInt32 LENGTH_szGLVersion = 64;
        public byte[] szGLVersion;
        public static readonly System.UInt32 LENGTH_szDeviceId = 64;
        public byte[] szDeviceId;
        /// <summary>
        /// The one text capacity of 128. Pack allows at most 127 characters plus the terminator
        /// here, and unpack allows a length prefix up to 128.
        /// </summary>
        public static readonly System.UInt32 LENGTH_szDeviceToken = 128;
        public byte[] szDeviceToken;
        /// <summary>
        /// Written as an unsigned 16-bit value. It is the last field written or read for every cut
        /// version before the version-dependent bBenchmark byte.
        /// </summary>
        public System.UInt16 wFlag;
        /// <summary>
        /// This byte is in the stream only when the cut version is at least VERSION_bBenchmark,
        /// which after normalisation means exactly 51.
        /// </summary>
        public byte bBenchmark;
        /// <summary>
        /// Together with iDeviceType this is one of the two int32 values that always close the
        /// stream, whatever the cut version.
        /// </summary>
        public int iPlatformType;
        /// <summary>
        /// construct sets this to 1. Every other numeric field is reset to 0.
        /// </summary>
        public int iDeviceType;
        /// <summary>
        /// Each text array is allocated at its LENGTH_ capacity and starts zero-filled. The
        /// constructor does not call construct, so until construct runs, iDeviceType is 0 rather
        /// than 1 and the nine default texts stay all zero bytes.
        /// </summary>
        public CSLoginReq()
        {
            szAccessToken = new byte[256];
            szPayToken = new byte[256];
            szPf = new byte[256];
            szSystemSoftware = new byte[64];
            szSystemHardware = new byte[64];
            szTelecomOper = new byte[64];
            szNetwork = new byte[64];
            szUUID = new byte[64];
            szCpuHardware = new byte[64];
            szGLRender = new byte[64];
            szGLVersion = new byte[64];
            szDeviceId = new byte[64];
            szDeviceToken = new byte[128];
        }
        /// <summary>
        /// Resets the record to its default values in field order and returns TDR_NO_ERROR. For
        /// each of nine text fields it copies the ASCII text "NULL" plus a terminator into the
        /// field's array. If a default text did not fit its capacity, the method would return
        /// TDR_ERR_STR_LEN_TOO_BIG at once and leave every later field unchanged.
        /// </summary>
        public global::tsf4g_tdr_csharp.TdrError.ErrorType construct()
        {
            global::tsf4g_tdr_csharp.TdrError.ErrorType ret = global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // The numeric resets are spread between the text blocks so that the whole method
            // follows declaration order, from iCliProtoVer through iDeviceType.
            iCliProtoVer = 0;
            dwCliVer = 0;
            {
                {
                    // The default is four ASCII bytes, so with its terminator it needs five bytes
                    // of the array.
                    string value = "NULL";
                    byte[] bytes_szSystemSoftware = System.Text.Encoding.ASCII.GetBytes(value);
                    // A worked case: the text is 4 bytes, and 4 + 1 = 5 is not more than the
                    // array's 64 bytes, so the existing array is reused and only indexes 0 to 4
                    // change. Bytes from index 5 onward keep their earlier content. That does no
                    // harm, because pack stops at the first zero.
                    if (bytes_szSystemSoftware.GetLength(0) + 1 > szSystemSoftware.GetLength(0))
                    {
                        // This branch is reached only when the current array is shorter than text
                        // plus terminator, for example after a caller assigned a smaller array.
                        // The replacement is exactly text length plus one bytes long. A text of 64
                        // bytes or more would return the error instead.
                        if (bytes_szSystemSoftware.GetLength(0) < LENGTH_szSystemSoftware)
                        {
                            szSystemSoftware = new byte[bytes_szSystemSoftware.GetLength(0) + 1];
                        }
                        else
                        {
                            return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                    }
                    // The bytes are copied one by one into the front of the array. The zero goes
                    // at the index equal to the text length, here index 4, which ends the string
                    // for cstrlen and for pack.
                    for (int i = 0; i < bytes_szSystemSoftware.GetLength(0); ++i)
                    {
                        szSystemSoftware[i] = bytes_szSystemSoftware[i];
                    }
                    szSystemSoftware[bytes_szSystemSoftware.GetLength(0)] = 0;
                }
            }
            {
                {
                    string value = "NULL";
                    byte[] bytes_szSystemHardware = System.Text.Encoding.ASCII.GetBytes(value);
                    // The same fit check as for szSystemSoftware, against szSystemHardware's own
                    // 64-byte capacity. The default needs 5 bytes, so the existing array is kept.
                    if (bytes_szSystemHardware.GetLength(0) + 1 > szSystemHardware.GetLength(0))
                    {
                        if (bytes_szSystemHardware.GetLength(0) < LENGTH_szSystemHardware)
                        {
                            szSystemHardware = new byte[bytes_szSystemHardware.GetLength(0) + 1];
                        }
                        else
                        {
                            return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                    }
                    for (int i = 0; i < bytes_szSystemHardware.GetLength(0); ++i)
                    {
                        szSystemHardware[i] = bytes_szSystemHardware[i];
                    }
                    szSystemHardware[bytes_szSystemHardware.GetLength(0)] = 0;
                }
            }
            {
                {
                    string value = "NULL";
                    byte[] bytes_szTelecomOper = System.Text.Encoding.ASCII.GetBytes(value);
                    // Fit check for szTelecomOper. Only an array shorter than 5 bytes is replaced,
                    // and never by one larger than text plus terminator.
                    if (bytes_szTelecomOper.GetLength(0) + 1 > szTelecomOper.GetLength(0))
                    {
                        if (bytes_szTelecomOper.GetLength(0) < LENGTH_szTelecomOper)
                        {
                            szTelecomOper = new byte[bytes_szTelecomOper.GetLength(0) + 1];
                        }
                        else
                        {
                            return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                    }
                    for (int i = 0; i < bytes_szTelecomOper.GetLength(0); ++i)
                    {
                        szTelecomOper[i] = bytes_szTelecomOper[i];
                    }
                    // Terminates the copied text. Without it, a longer text left in the array from
                    // an earlier unpack would run on past the new four bytes and be packed in
                    // full.
                    szTelecomOper[bytes_szTelecomOper.GetLength(0)] = 0;
                }
            }
            {
                {
                    string value = "NULL";
                    byte[] bytes_szNetwork = System.Text.Encoding.ASCII.GetBytes(value);
                    // Fit check for szNetwork, the last text field before the screen values.
                    if (bytes_szNetwork.GetLength(0) + 1 > szNetwork.GetLength(0))
                    {
                        if (bytes_szNetwork.GetLength(0) < LENGTH_szNetwork)
                        {
                            szNetwork = new byte[bytes_szNetwork.GetLength(0) + 1];
                        }
                        else
                        {
                            return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                    }
                    for (int i = 0; i < bytes_szNetwork.GetLength(0); ++i)
                    {
                        szNetwork[i] = bytes_szNetwork[i];
                    }
                    szNetwork[bytes_szNetwork.GetLength(0)] = 0;
                }
            }
            // The screen size and density are zeroed here so the resets keep the wire order:
            // szNetwork, then width, height and density, then szUUID.
            iScreenWidth = 0;
            iScreenHight = 0;
            fDensity = (float)0;
            {
                {
                    string value = "NULL";
                    byte[] bytes_szUUID = System.Text.Encoding.ASCII.GetBytes(value);
                    // Fit check for szUUID. The default "NULL" goes in the same way as in the
                    // other text fields, not a generated identifier.
                    if (bytes_szUUID.GetLength(0) + 1 > szUUID.GetLength(0))
                    {
                        if (bytes_szUUID.GetLength(0) < LENGTH_szUUID)
                        {
                            szUUID = new byte[bytes_szUUID.GetLength(0) + 1];
                        }
                        else
                        {
                            return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                    }
                    for (int i = 0; i < bytes_szUUID.GetLength(0); ++i)
                    {
                        szUUID[i] = bytes_szUUID[i];
                    }
                    szUUID[bytes_szUUID.GetLength(0)] = 0;
                }
            }
            {
                {
                    string value = "NULL";
                    byte[] bytes_szCpuHardware = System.Text.Encoding.ASCII.GetBytes(value);
                    // Fit check for szCpuHardware. If this block returned an error, iMemory and
                    // every field after it would keep their old values.
                    if (bytes_szCpuHardware.GetLength(0) + 1 > szCpuHardware.GetLength(0))
                    {
                        if (bytes_szCpuHardware.GetLength(0) < LENGTH_szCpuHardware)
                        {
                            szCpuHardware = new byte[bytes_szCpuHardware.GetLength(0) + 1];
                        }
                        else
                        {
                            return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                    }
                    for (int i = 0; i < bytes_szCpuHardware.GetLength(0); ++i)
                    {
                        szCpuHardware[i] = bytes_szCpuHardware[i];
                    }
                    szCpuHardware[bytes_szCpuHardware.GetLength(0)] = 0;
                }
            }
            // iMemory sits between the two text groups on the wire, so it is reset here and not
            // with the other numbers.
            iMemory = 0;
            {
                {
                    string value = "NULL";
                    byte[] bytes_szGLRender = System.Text.Encoding.ASCII.GetBytes(value);
                    // Fit check for szGLRender against its 64-byte capacity.
                    if (bytes_szGLRender.GetLength(0) + 1 > szGLRender.GetLength(0))
                    {
                        if (bytes_szGLRender.GetLength(0) < LENGTH_szGLRender)
                        {
                            szGLRender = new byte[bytes_szGLRender.GetLength(0) + 1];
                        }
                        else
                        {
                            return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                    }
                    for (int i = 0; i < bytes_szGLRender.GetLength(0); ++i)
                    {
                        szGLRender[i] = bytes_szGLRender[i];
                    }
                    szGLRender[bytes_szGLRender.GetLength(0)] = 0;
                }
            }
            {
                {
                    string value = "NULL";
                    byte[] bytes_szGLVersion = System.Text.Encoding.ASCII.GetBytes(value);
                    // Fit check for szGLVersion. The pattern is the same: reuse the array if 5
                    // bytes fit, otherwise replace it with one of exactly 5 bytes.
                    if (bytes_szGLVersion.GetLength(0) + 1 > szGLVersion.GetLength(0))
                    {
                        if (bytes_szGLVersion.GetLength(0) < LENGTH_szGLVersion)
                        {
                            szGLVersion = new byte[bytes_szGLVersion.GetLength(0) + 1];
                        }
                        else
                        {
                            return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                    }
                    for (int i = 0; i < bytes_szGLVersion.GetLength(0); ++i)
                    {
                        szGLVersion[i] = bytes_szGLVersion[i];
                    }
                    szGLVersion[bytes_szGLVersion.GetLength(0)] = 0;
                }
            }
            {
                {
                    string value = "NULL";
                    byte[] bytes_szDeviceId = System.Text.Encoding.ASCII.GetBytes(value);
                    // Fit check for szDeviceId, the last of the nine fields that get the default
                    // text. szDeviceToken, which follows it on the wire, is left as it is.
                    if (bytes_szDeviceId.GetLength(0) + 1 > szDeviceId.GetLength(0))
                    {
                        if (bytes_szDeviceId.GetLength(0) < LENGTH_szDeviceId)
                        {
                            szDeviceId = new byte[bytes_szDeviceId.GetLength(0) + 1];
                        }
                        else
                        {
                            return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                        }
                    }
                    for (int i = 0; i < bytes_szDeviceId.GetLength(0); ++i)
                    {
                        szDeviceId[i] = bytes_szDeviceId[i];
                    }
                    szDeviceId[bytes_szDeviceId.GetLength(0)] = 0;
                }
            }
            // bBenchmark is reset even though it is written only at cut version 51. The remaining
            // numbers are zeroed and iDeviceType is set to 1.
            wFlag = 0;
            bBenchmark = 0;
            iPlatformType = 0;
            iDeviceType = 1;
            return ret;
        }
        /// <summary>
        /// Checks the caller's array: a null array, an empty array, or a size larger than the array
        /// gives TDR_ERR_INVALID_BUFFER_PARAMETER. Otherwise it wraps the first size bytes for
        /// writing and packs into them. Only on success are buffer reassigned to getBeginPtr's
        /// result and usedSize set to the bytes written. On any error both are left as the caller
        /// passed them.
        /// </summary>
        public global::tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            global::tsf4g_tdr_csharp.TdrWriteBuf destBuf = new global::tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
            // cutVer is passed on unchanged, and the inner overload normalises it. The outer check
            // only covers the array, not whether size bytes will be enough; running out of room
            // shows up as an error from one of the writes.
            global::tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }
        /// <summary>
        /// Writes every field in declaration order and stops at the first write that fails,
        /// returning its error code. Bytes already written stay in destBuf, so after a failure the
        /// buffer holds a partial record that must not be sent as a whole one.
        /// </summary>
        public global::tsf4g_tdr_csharp.TdrError.ErrorType pack(ref global::tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
        {
            global::tsf4g_tdr_csharp.TdrError.ErrorType ret = global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // Normalises the cut version. For example, 0 becomes 51, 60 becomes 51, and 30 stays
            // 30. At 30 the record is written without bBenchmark.
            if ((0 == cutVer) || ((CURRVERSION) < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if ((BASEVERSION) > cutVer)
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            {
                // Fixed-width fields have no length prefix. The reader must take them in the same
                // order and at the same width for every later offset to match.
                ret = destBuf.writeInt32(iCliProtoVer);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // The start of the text layout used for all thirteen strings. The offset of a 4-byte
            // length slot is noted, the slot is reserved, the text and its terminator are written,
            // and the length is then filled into the slot. This is done because the size is only
            // known after writing.
            int pos_szAccessToken = destBuf.getUsedSize();
            {
                ret = destBuf.reserve(sizeof(System.UInt32));
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // Taken after the slot is reserved, so the length computed below counts only the
                // text bytes and the terminator, not the 4-byte slot.
                int pos_size = destBuf.getUsedSize();
                int iSzNstrlen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szAccessToken);
                // A cstrlen of 256 or more is rejected because text plus terminator would pass the
                // 256 bytes unpack accepts. For example, 255 characters make 256 bytes and pass,
                // while 256 characters fail with TDR_ERR_STR_LEN_TOO_BIG.
                if (iSzNstrlen >= 256)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                // Only the bytes before the first zero are written, so anything left after the
                // terminator in the array never reaches the stream.
                ret = destBuf.writeCString(szAccessToken, iSzNstrlen);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // The terminator is written on its own because writeCString was given only the
                // text length. The reader requires this zero as the last counted byte.
                ret = destBuf.writeUInt8(0);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int varEndPos = destBuf.getUsedSize();
                // The length stored in the slot. For the text "abc" it is 3 text bytes plus 1
                // terminator, giving 4. Unpack compares this against cstrlen + 1, so the two sides
                // must agree on counting the zero.
                int byteOrderSzParam__ = varEndPos - pos_size;
                // Fills the reserved slot at its noted offset with the computed length. After this
                // the next field starts right after the terminator.
                ret = destBuf.writeUInt32((System.UInt32)byteOrderSzParam__, pos_szAccessToken);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // szPayToken uses the same prefixed layout and the same 256-byte limit as
            // szAccessToken.
            int pos_szPayToken = destBuf.getUsedSize();
            {
                ret = destBuf.reserve(sizeof(System.UInt32));
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int pos_size = destBuf.getUsedSize();
                int iSzNstrlen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPayToken);
                // The same limit: at most 255 characters, so that text plus zero fits within
                // LENGTH_szPayToken.
                if (iSzNstrlen >= 256)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                ret = destBuf.writeCString(szPayToken, iSzNstrlen);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = destBuf.writeUInt8(0);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int varEndPos = destBuf.getUsedSize();
                int byteOrderSzParam__ = varEndPos - pos_size;
                ret = destBuf.writeUInt32((System.UInt32)byteOrderSzParam__, pos_szPayToken);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // szPf is the third 256-capacity text, written directly before the fixed-width
            // dwCliVer.
            int pos_szPf = destBuf.getUsedSize();
            {
                ret = destBuf.reserve(sizeof(System.UInt32));
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int pos_size = destBuf.getUsedSize();
                int iSzNstrlen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPf);
                if (iSzNstrlen >= 256)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                ret = destBuf.writeCString(szPf, iSzNstrlen);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = destBuf.writeUInt8(0);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int varEndPos = destBuf.getUsedSize();
                int byteOrderSzParam__ = varEndPos - pos_size;
                ret = destBuf.writeUInt32((System.UInt32)byteOrderSzParam__, pos_szPf);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            {
                // A fixed 32-bit value between two text fields. Its offset depends on the lengths
                // of the three texts before it.
                ret = destBuf.writeUInt32(dwCliVer);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // The first 64-byte text. After construct it holds "NULL", which packs as a length of
            // 5 followed by those four bytes and a zero.
            int pos_szSystemSoftware = destBuf.getUsedSize();
            {
                ret = destBuf.reserve(sizeof(System.UInt32));
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int pos_size = destBuf.getUsedSize();
                int iSzNstrlen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szSystemSoftware);
                // The limit here is 64, not 256: 63 characters is the longest text that packs. The
                // check runs before any text byte is written, though the 4-byte slot has already
                // been reserved.
                if (iSzNstrlen >= 64)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                ret = destBuf.writeCString(szSystemSoftware, iSzNstrlen);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = destBuf.writeUInt8(0);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int varEndPos = destBuf.getUsedSize();
                int byteOrderSzParam__ = varEndPos - pos_size;
                ret = destBuf.writeUInt32((System.UInt32)byteOrderSzParam__, pos_szSystemSoftware);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // szSystemHardware follows the same reserve, write and fill steps, with the 64-byte
            // limit.
            int pos_szSystemHardware = destBuf.getUsedSize();
            {
                ret = destBuf.reserve(sizeof(System.UInt32));
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int pos_size = destBuf.getUsedSize();
                int iSzNstrlen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szSystemHardware);
                if (iSzNstrlen >= 64)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                ret = destBuf.writeCString(szSystemHardware, iSzNstrlen);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = destBuf.writeUInt8(0);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int varEndPos = destBuf.getUsedSize();
                int byteOrderSzParam__ = varEndPos - pos_size;
                ret = destBuf.writeUInt32((System.UInt32)byteOrderSzParam__, pos_szSystemHardware);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // szTelecomOper is packed with the same layout. An empty text still takes 5 bytes: the
            // 4-byte length, which holds 1, and the lone terminator.
            int pos_szTelecomOper = destBuf.getUsedSize();
            {
                ret = destBuf.reserve(sizeof(System.UInt32));
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int pos_size = destBuf.getUsedSize();
                int iSzNstrlen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szTelecomOper);
                if (iSzNstrlen >= 64)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                ret = destBuf.writeCString(szTelecomOper, iSzNstrlen);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = destBuf.writeUInt8(0);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int varEndPos = destBuf.getUsedSize();
                int byteOrderSzParam__ = varEndPos - pos_size;
                ret = destBuf.writeUInt32((System.UInt32)byteOrderSzParam__, pos_szTelecomOper);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // szNetwork is the last text before the three screen values.
            int pos_szNetwork = destBuf.getUsedSize();
            {
                ret = destBuf.reserve(sizeof(System.UInt32));
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int pos_size = destBuf.getUsedSize();
                int iSzNstrlen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szNetwork);
                if (iSzNstrlen >= 64)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                ret = destBuf.writeCString(szNetwork, iSzNstrlen);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = destBuf.writeUInt8(0);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int varEndPos = destBuf.getUsedSize();
                int byteOrderSzParam__ = varEndPos - pos_size;
                ret = destBuf.writeUInt32((System.UInt32)byteOrderSzParam__, pos_szNetwork);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            {
                // The width and height are written as signed 32-bit values with no range check, so
                // negative values are packed as given.
                ret = destBuf.writeInt32(iScreenWidth);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            {
                ret = destBuf.writeInt32(iScreenHight);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            {
                // The density goes out through writeFloat with no length prefix, directly after
                // the height.
                ret = destBuf.writeFloat(fDensity);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // szUUID is packed like any other 64-capacity text. Nothing here checks its format
            // beyond length and termination.
            int pos_szUUID = destBuf.getUsedSize();
            {
                ret = destBuf.reserve(sizeof(System.UInt32));
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int pos_size = destBuf.getUsedSize();
                int iSzNstrlen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szUUID);
                if (iSzNstrlen >= 64)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                ret = destBuf.writeCString(szUUID, iSzNstrlen);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = destBuf.writeUInt8(0);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int varEndPos = destBuf.getUsedSize();
                int byteOrderSzParam__ = varEndPos - pos_size;
                ret = destBuf.writeUInt32((System.UInt32)byteOrderSzParam__, pos_szUUID);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // szCpuHardware uses the same layout, followed by the fixed-width iMemory.
            int pos_szCpuHardware = destBuf.getUsedSize();
            {
                ret = destBuf.reserve(sizeof(System.UInt32));
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int pos_size = destBuf.getUsedSize();
                int iSzNstrlen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szCpuHardware);
                if (iSzNstrlen >= 64)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                ret = destBuf.writeCString(szCpuHardware, iSzNstrlen);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = destBuf.writeUInt8(0);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int varEndPos = destBuf.getUsedSize();
                int byteOrderSzParam__ = varEndPos - pos_size;
                ret = destBuf.writeUInt32((System.UInt32)byteOrderSzParam__, pos_szCpuHardware);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            {
                // iMemory is written as a signed 32-bit value between two text fields.
                ret = destBuf.writeInt32(iMemory);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // szGLRender is the first of three consecutive 64-capacity texts.
            int pos_szGLRender = destBuf.getUsedSize();
            {
                ret = destBuf.reserve(sizeof(System.UInt32));
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int pos_size = destBuf.getUsedSize();
                int iSzNstrlen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szGLRender);
                if (iSzNstrlen >= 64)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                ret = destBuf.writeCString(szGLRender, iSzNstrlen);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = destBuf.writeUInt8(0);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int varEndPos = destBuf.getUsedSize();
                int byteOrderSzParam__ = varEndPos - pos_size;
                ret = destBuf.writeUInt32((System.UInt32)byteOrderSzParam__, pos_szGLRender);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // szGLVersion uses the same prefixed layout and the same 63-character maximum.
            int pos_szGLVersion = destBuf.getUsedSize();
            {
                ret = destBuf.reserve(sizeof(System.UInt32));
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int pos_size = destBuf.getUsedSize();
                int iSzNstrlen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szGLVersion);
                if (iSzNstrlen >= 64)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                ret = destBuf.writeCString(szGLVersion, iSzNstrlen);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = destBuf.writeUInt8(0);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int varEndPos = destBuf.getUsedSize();
                int byteOrderSzParam__ = varEndPos - pos_size;
                ret = destBuf.writeUInt32((System.UInt32)byteOrderSzParam__, pos_szGLVersion);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // szDeviceId is packed like the others. After construct it holds "NULL" until a caller
            // writes into it.
            int pos_szDeviceId = destBuf.getUsedSize();
            {
                ret = destBuf.reserve(sizeof(System.UInt32));
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int pos_size = destBuf.getUsedSize();
                int iSzNstrlen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szDeviceId);
                if (iSzNstrlen >= 64)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                ret = destBuf.writeCString(szDeviceId, iSzNstrlen);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = destBuf.writeUInt8(0);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int varEndPos = destBuf.getUsedSize();
                int byteOrderSzParam__ = varEndPos - pos_size;
                ret = destBuf.writeUInt32((System.UInt32)byteOrderSzParam__, pos_szDeviceId);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // szDeviceToken is the last text in the stream and the only one with a 128-byte
            // capacity.
            int pos_szDeviceToken = destBuf.getUsedSize();
            {
                ret = destBuf.reserve(sizeof(System.UInt32));
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int pos_size = destBuf.getUsedSize();
                int iSzNstrlen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szDeviceToken);
                // Rejects 128 or more characters, so at most 127 plus the terminator are written.
                if (iSzNstrlen >= 128)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                }
                ret = destBuf.writeCString(szDeviceToken, iSzNstrlen);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                ret = destBuf.writeUInt8(0);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                int varEndPos = destBuf.getUsedSize();
                int byteOrderSzParam__ = varEndPos - pos_size;
                ret = destBuf.writeUInt32((System.UInt32)byteOrderSzParam__, pos_szDeviceToken);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            {
                // The last field written for every cut version before the version-dependent byte.
                ret = destBuf.writeUInt16(wFlag);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // bBenchmark is written only when the normalised cut version is at least 51. With a
            // cut version of 50, the stream is one byte shorter and iPlatformType follows wFlag
            // directly, so the reader must also use a cut version below 51.
            if ((VERSION_bBenchmark) <= cutVer)
            {
                {
                    ret = destBuf.writeUInt8(bBenchmark);
                    if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                    {
                        return ret;
                    }
                }
            }
            {
                // The two closing int32 values are written whatever the cut version, after
                // bBenchmark when it is present.
                ret = destBuf.writeInt32(iPlatformType);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            {
                ret = destBuf.writeInt32(iDeviceType);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // At this point ret is TDR_NO_ERROR, since every failed write returned earlier.
            return ret;
        }
        /// <summary>
        /// Applies the same array checks as the packing wrapper, then reads from the first size
        /// bytes. Unlike pack, usedSize is set whether or not the inner call succeeds, so after a
        /// failure it reports the read position the buffer reached.
        /// </summary>
        public global::tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
        {
            if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            // The read buffer wraps the caller's array. The record is filled in place, field by
            // field.
            global::tsf4g_tdr_csharp.TdrReadBuf srcBuf = new global::tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
            global::tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }
        /// <summary>
        /// Reads every field in the order pack wrote them and returns at the first error. Fields
        /// read before the error hold new values and later fields keep old ones, so a failed unpack
        /// leaves a record mixing two messages.
        /// </summary>
        public global::tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref global::tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
        {
            global::tsf4g_tdr_csharp.TdrError.ErrorType ret = global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
            // The same cut-version normalisation as pack. A stream packed at 50 and read here at 0
            // (so 51) would take iPlatformType's first byte as bBenchmark.
            if ((0 == cutVer) || ((CURRVERSION) < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if ((BASEVERSION) > cutVer)
            {
                return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            {
                // Fixed-width fields are read straight into the public fields through ref, so a
                // value overwrites the old one as soon as it is read.
                ret = srcBuf.readInt32(ref iCliProtoVer);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // The start of the text-reading steps used for all thirteen strings: read the 4-byte
            // length, check it against the remaining bytes, the capacity and a minimum of 1, read
            // the bytes, and then check that the zero is exactly at the end.
            System.UInt32 szLen_szAccessToken = 0;
            {
                ret = srcBuf.readUInt32(ref szLen_szAccessToken);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // A length greater than the bytes left in the buffer fails before any text byte is
                // read, with TDR_ERR_SHORT_BUF_FOR_READ.
                if ((int)szLen_szAccessToken > srcBuf.getLeftSize())
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                // The array only grows when the incoming length does not fit, and only up to 256
                // bytes. A length above 256 returns TDR_ERR_STR_LEN_TOO_BIG. An array already
                // large enough is reused as it is.
                if ((int)szLen_szAccessToken > szAccessToken.GetLength(0))
                {
                    if ((int)szLen_szAccessToken <= LENGTH_szAccessToken)
                    {
                        szAccessToken = new byte[szLen_szAccessToken];
                    }
                    else
                    {
                        return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                // A length of 0 is rejected, because even an empty text carries its terminator, so
                // the smallest valid length is 1.
                if ((1) > szLen_szAccessToken)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                // Reads exactly the prefixed number of bytes into the front of the array. Any
                // bytes past that keep their earlier content.
                ret = srcBuf.readCString(ref szAccessToken, (int)szLen_szAccessToken);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // The last counted byte must be the terminator. For example, a length of 3 over
                // the bytes "abc" fails here with TDR_ERR_STR_LEN_CONFLICT.
                if (0 != szAccessToken[szLen_szAccessToken - 1])
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                // Rejects an early zero inside the text. With a length of 5 and bytes "ab", zero,
                // "c", zero, cstrlen gives 2, and 2 + 1 = 3 does not equal 5, so the read fails.
                // Only "abcd" plus a zero gives 5.
                System.Int32 iActStrLen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szAccessToken) + 1;
                if (szLen_szAccessToken != iActStrLen)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }
            // szPayToken goes through the same checks, with a capacity of 256.
            System.UInt32 szLen_szPayToken = 0;
            {
                ret = srcBuf.readUInt32(ref szLen_szPayToken);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if ((int)szLen_szPayToken > srcBuf.getLeftSize())
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                // If an earlier unpack grew this array, or a caller assigned a larger one, it is
                // reused as it is; it is never shrunk.
                if ((int)szLen_szPayToken > szPayToken.GetLength(0))
                {
                    if ((int)szLen_szPayToken <= LENGTH_szPayToken)
                    {
                        szPayToken = new byte[szLen_szPayToken];
                    }
                    else
                    {
                        return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                if ((1) > szLen_szPayToken)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                ret = srcBuf.readCString(ref szPayToken, (int)szLen_szPayToken);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if (0 != szPayToken[szLen_szPayToken - 1])
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                System.Int32 iActStrLen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPayToken) + 1;
                if (szLen_szPayToken != iActStrLen)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }
            // szPf is read the same way and completes the three 256-capacity texts before
            // dwCliVer.
            System.UInt32 szLen_szPf = 0;
            {
                ret = srcBuf.readUInt32(ref szLen_szPf);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if ((int)szLen_szPf > srcBuf.getLeftSize())
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                if ((int)szLen_szPf > szPf.GetLength(0))
                {
                    if ((int)szLen_szPf <= LENGTH_szPf)
                    {
                        szPf = new byte[szLen_szPf];
                    }
                    else
                    {
                        return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                if ((1) > szLen_szPf)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                ret = srcBuf.readCString(ref szPf, (int)szLen_szPf);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if (0 != szPf[szLen_szPf - 1])
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                System.Int32 iActStrLen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPf) + 1;
                if (szLen_szPf != iActStrLen)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }
            {
                // The unsigned 32-bit value sits between texts, so its position depends on the
                // three length prefixes read before it.
                ret = srcBuf.readUInt32(ref dwCliVer);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // szSystemSoftware is the first 64-capacity text. A prefix of 65 or more is refused
            // before the array is touched.
            System.UInt32 szLen_szSystemSoftware = 0;
            {
                ret = srcBuf.readUInt32(ref szLen_szSystemSoftware);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if ((int)szLen_szSystemSoftware > srcBuf.getLeftSize())
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                if ((int)szLen_szSystemSoftware > szSystemSoftware.GetLength(0))
                {
                    if ((int)szLen_szSystemSoftware <= LENGTH_szSystemSoftware)
                    {
                        szSystemSoftware = new byte[szLen_szSystemSoftware];
                    }
                    else
                    {
                        return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                if ((1) > szLen_szSystemSoftware)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                ret = srcBuf.readCString(ref szSystemSoftware, (int)szLen_szSystemSoftware);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                // A text of exactly 64 bytes including the terminator passes here, which matches
                // the 63-character limit pack enforces.
                if (0 != szSystemSoftware[szLen_szSystemSoftware - 1])
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                System.Int32 iActStrLen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szSystemSoftware) + 1;
                if (szLen_szSystemSoftware != iActStrLen)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }
            // szSystemHardware goes through the same read and termination checks.
            System.UInt32 szLen_szSystemHardware = 0;
            {
                ret = srcBuf.readUInt32(ref szLen_szSystemHardware);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if ((int)szLen_szSystemHardware > srcBuf.getLeftSize())
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                if ((int)szLen_szSystemHardware > szSystemHardware.GetLength(0))
                {
                    if ((int)szLen_szSystemHardware <= LENGTH_szSystemHardware)
                    {
                        szSystemHardware = new byte[szLen_szSystemHardware];
                    }
                    else
                    {
                        return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                if ((1) > szLen_szSystemHardware)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                ret = srcBuf.readCString(ref szSystemHardware, (int)szLen_szSystemHardware);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if (0 != szSystemHardware[szLen_szSystemHardware - 1])
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                System.Int32 iActStrLen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szSystemHardware) + 1;
                if (szLen_szSystemHardware != iActStrLen)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }
            // szTelecomOper is read the same way. A prefix of 1 followed by a single zero byte
            // gives an empty text.
            System.UInt32 szLen_szTelecomOper = 0;
            {
                ret = srcBuf.readUInt32(ref szLen_szTelecomOper);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if ((int)szLen_szTelecomOper > srcBuf.getLeftSize())
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                if ((int)szLen_szTelecomOper > szTelecomOper.GetLength(0))
                {
                    if ((int)szLen_szTelecomOper <= LENGTH_szTelecomOper)
                    {
                        szTelecomOper = new byte[szLen_szTelecomOper];
                    }
                    else
                    {
                        return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                if ((1) > szLen_szTelecomOper)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                ret = srcBuf.readCString(ref szTelecomOper, (int)szLen_szTelecomOper);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if (0 != szTelecomOper[szLen_szTelecomOper - 1])
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                System.Int32 iActStrLen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szTelecomOper) + 1;
                if (szLen_szTelecomOper != iActStrLen)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }
            // szNetwork is the last text before the fixed-width screen values.
            System.UInt32 szLen_szNetwork = 0;
            {
                ret = srcBuf.readUInt32(ref szLen_szNetwork);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if ((int)szLen_szNetwork > srcBuf.getLeftSize())
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                if ((int)szLen_szNetwork > szNetwork.GetLength(0))
                {
                    if ((int)szLen_szNetwork <= LENGTH_szNetwork)
                    {
                        szNetwork = new byte[szLen_szNetwork];
                    }
                    else
                    {
                        return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                if ((1) > szLen_szNetwork)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                ret = srcBuf.readCString(ref szNetwork, (int)szLen_szNetwork);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if (0 != szNetwork[szLen_szNetwork - 1])
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                System.Int32 iActStrLen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szNetwork) + 1;
                if (szLen_szNetwork != iActStrLen)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }
            {
                // The width and height are read as signed 32-bit values with no range check.
                ret = srcBuf.readInt32(ref iScreenWidth);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            {
                ret = srcBuf.readInt32(ref iScreenHight);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            {
                // The density is read with readFloat directly after the height.
                ret = srcBuf.readFloat(ref fDensity);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // szUUID is checked only for length and termination, not for any format.
            System.UInt32 szLen_szUUID = 0;
            {
                ret = srcBuf.readUInt32(ref szLen_szUUID);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if ((int)szLen_szUUID > srcBuf.getLeftSize())
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                if ((int)szLen_szUUID > szUUID.GetLength(0))
                {
                    if ((int)szLen_szUUID <= LENGTH_szUUID)
                    {
                        szUUID = new byte[szLen_szUUID];
                    }
                    else
                    {
                        return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                if ((1) > szLen_szUUID)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                ret = srcBuf.readCString(ref szUUID, (int)szLen_szUUID);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if (0 != szUUID[szLen_szUUID - 1])
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                System.Int32 iActStrLen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szUUID) + 1;
                if (szLen_szUUID != iActStrLen)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }
            // szCpuHardware is read the same way, then the fixed-width iMemory follows.
            System.UInt32 szLen_szCpuHardware = 0;
            {
                ret = srcBuf.readUInt32(ref szLen_szCpuHardware);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if ((int)szLen_szCpuHardware > srcBuf.getLeftSize())
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                if ((int)szLen_szCpuHardware > szCpuHardware.GetLength(0))
                {
                    if ((int)szLen_szCpuHardware <= LENGTH_szCpuHardware)
                    {
                        szCpuHardware = new byte[szLen_szCpuHardware];
                    }
                    else
                    {
                        return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                if ((1) > szLen_szCpuHardware)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                ret = srcBuf.readCString(ref szCpuHardware, (int)szLen_szCpuHardware);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if (0 != szCpuHardware[szLen_szCpuHardware - 1])
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                System.Int32 iActStrLen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szCpuHardware) + 1;
                if (szLen_szCpuHardware != iActStrLen)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }
            {
                // iMemory is read as a signed 32-bit value between two texts.
                ret = srcBuf.readInt32(ref iMemory);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // szGLRender is the first of three consecutive 64-capacity texts.
            System.UInt32 szLen_szGLRender = 0;
            {
                ret = srcBuf.readUInt32(ref szLen_szGLRender);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if ((int)szLen_szGLRender > srcBuf.getLeftSize())
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                if ((int)szLen_szGLRender > szGLRender.GetLength(0))
                {
                    if ((int)szLen_szGLRender <= LENGTH_szGLRender)
                    {
                        szGLRender = new byte[szLen_szGLRender];
                    }
                    else
                    {
                        return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                if ((1) > szLen_szGLRender)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                ret = srcBuf.readCString(ref szGLRender, (int)szLen_szGLRender);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if (0 != szGLRender[szLen_szGLRender - 1])
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                System.Int32 iActStrLen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szGLRender) + 1;
                if (szLen_szGLRender != iActStrLen)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }
            // szGLVersion goes through the same length, capacity and terminator checks.
            System.UInt32 szLen_szGLVersion = 0;
            {
                ret = srcBuf.readUInt32(ref szLen_szGLVersion);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if ((int)szLen_szGLVersion > srcBuf.getLeftSize())
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                if ((int)szLen_szGLVersion > szGLVersion.GetLength(0))
                {
                    if ((int)szLen_szGLVersion <= LENGTH_szGLVersion)
                    {
                        szGLVersion = new byte[szLen_szGLVersion];
                    }
                    else
                    {
                        return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                if ((1) > szLen_szGLVersion)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                ret = srcBuf.readCString(ref szGLVersion, (int)szLen_szGLVersion);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if (0 != szGLVersion[szLen_szGLVersion - 1])
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                System.Int32 iActStrLen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szGLVersion) + 1;
                if (szLen_szGLVersion != iActStrLen)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }
            // szDeviceId is read the same way and may replace a shorter array the caller assigned.
            System.UInt32 szLen_szDeviceId = 0;
            {
                ret = srcBuf.readUInt32(ref szLen_szDeviceId);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if ((int)szLen_szDeviceId > srcBuf.getLeftSize())
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                if ((int)szLen_szDeviceId > szDeviceId.GetLength(0))
                {
                    if ((int)szLen_szDeviceId <= LENGTH_szDeviceId)
                    {
                        szDeviceId = new byte[szLen_szDeviceId];
                    }
                    else
                    {
                        return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                if ((1) > szLen_szDeviceId)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                ret = srcBuf.readCString(ref szDeviceId, (int)szLen_szDeviceId);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if (0 != szDeviceId[szLen_szDeviceId - 1])
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                System.Int32 iActStrLen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szDeviceId) + 1;
                if (szLen_szDeviceId != iActStrLen)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }
            // szDeviceToken is the last text. Its capacity of 128 caps the accepted prefix at 128.
            System.UInt32 szLen_szDeviceToken = 0;
            {
                ret = srcBuf.readUInt32(ref szLen_szDeviceToken);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if ((int)szLen_szDeviceToken > srcBuf.getLeftSize())
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                }
                if ((int)szLen_szDeviceToken > szDeviceToken.GetLength(0))
                {
                    if ((int)szLen_szDeviceToken <= LENGTH_szDeviceToken)
                    {
                        szDeviceToken = new byte[szLen_szDeviceToken];
                    }
                    else
                    {
                        return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                }
                if ((1) > szLen_szDeviceToken)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                }
                ret = srcBuf.readCString(ref szDeviceToken, (int)szLen_szDeviceToken);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
                if (0 != szDeviceToken[szLen_szDeviceToken - 1])
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
                System.Int32 iActStrLen = global::tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szDeviceToken) + 1;
                if (szLen_szDeviceToken != iActStrLen)
                {
                    return global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                }
            }
            {
                // wFlag is the last field read for every cut version before the version-dependent
                // byte.
                ret = srcBuf.readUInt16(ref wFlag);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // bBenchmark is read only when the normalised cut version is 51. Otherwise the next
            // bytes in the stream belong to iPlatformType.
            if ((VERSION_bBenchmark) <= cutVer)
            {
                {
                    ret = srcBuf.readUInt8(ref bBenchmark);
                    if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                    {
                        return ret;
                    }
                }
            }
            else
            {
                // Zeroed for older cut versions so that no value from an earlier unpack of a newer
                // message survives in the record.
                bBenchmark = 0;
            }
            {
                // The two closing int32 values are read whatever the cut version, as pack writes
                // them.
                ret = srcBuf.readInt32(ref iPlatformType);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            {
                ret = srcBuf.readInt32(ref iDeviceType);
                if (global::tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // ret is TDR_NO_ERROR at this point, since every failed read returned earlier. Any
            // bytes after iDeviceType in the buffer are not read.
            return ret;
        }
    }
}
