/*
 * Serializes a friend record, and a list of up to 200 such records, to and from a byte stream
 * through the TDR write and read buffers. Each type has two pack and two unpack entry points. The
 * byte-array overloads validate the array, wrap it in a TdrWriteBuf or TdrReadBuf, and call the
 * buffer overloads, which do the field-by-field work. The list's buffer overloads call each
 * record's buffer overload in turn, so one buffer cursor advances through the whole list. Strings
 * go on the wire as a 4-byte length, then the bytes and a terminating zero, and unpack checks that
 * the two agree.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
    /// <summary>
    /// Fixed-capacity record whose three strings are zero-terminated byte arrays. The LENGTH
    /// constants are the array capacities including the terminator, so the usable text is at most
    /// 63, 31 and 255 bytes.
    /// </summary>
    public class MsdkFriendInfo : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public byte[] szOpenId;
        public byte[] szNickName;
        public Int32 iSex;
        public byte[] szPicture;
        /// <summary>
        /// Version window for cutVer: pack and unpack turn 0, or anything above CURRVERSION, into
        /// CURRVERSION, and reject values below BASEVERSION.
        /// </summary>
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;
        public static readonly UInt32 LENGTH_szOpenId = 64;
        public static readonly UInt32 LENGTH_szNickName = 32;
        public static readonly UInt32 LENGTH_szPicture = 256;

        /// <summary>
        /// Allocates each string array at its full capacity, so pack can scan it and unpack can
        /// read into it without resizing.
        /// </summary>
        public MsdkFriendInfo()
        {
            szOpenId = new byte[64];
            szNickName = new byte[32];
            szPicture = new byte[256];
        }

        /// <summary>
        /// Returns success without touching any field; all setup happens in the constructor.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        /// <summary>
        /// Rejects a null or empty array, or a size larger than the array, then packs into the
        /// first size bytes. Only on success are buffer and usedSize updated, so on failure
        /// usedSize keeps the caller's value.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) { return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        /// <summary>
        /// Writes openId, nickname, sex and picture in that order, each string with a length
        /// prefix. Example: szOpenId holding "abc" then zeros gives cstrlen 3, so 3 bytes plus one
        /// zero byte are written and the prefix records 4, eight bytes in all for that field.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) { cutVer = CURRVERSION; }
            if (BASEVERSION > cutVer) { return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; }

            // Saves where the length prefix goes, reserves its 4 bytes, then saves where the
            // string starts. After writing, the difference between the current size and that start
            // is the prefix value, patched back at the reserved offset.
            int iCurUsedSize1 = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            int iCurUsedSize0 = destBuf.getUsedSize();
            int ix157 = TdrTypeUtil.cstrlen(szOpenId);
            // The terminator must fit inside the 64-byte field, so a text length of 64 or more is
            // rejected.
            if (ix157 >= 64) { return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; }
            ret = destBuf.writeCString(szOpenId, ix157);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            // Explicit terminator: cstrlen did not count it, and unpack requires the last counted
            // byte to be zero.
            ret = destBuf.writeUInt8(0);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }

            int iLen157 = destBuf.getUsedSize() - iCurUsedSize0;
            // Back-patches the prefix at the offset saved before reserve; the string bytes already
            // written stay where they are.
            ret = destBuf.writeUInt32((UInt32)(iLen157), iCurUsedSize1);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }

            int iCurUsedSize5 = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            int iCurUsedSize4 = destBuf.getUsedSize();
            int ix158 = TdrTypeUtil.cstrlen(szNickName);
            if (ix158 >= 32) { return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; }
            ret = destBuf.writeCString(szNickName, ix158);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            ret = destBuf.writeUInt8(0);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }

            int iLen158 = destBuf.getUsedSize() - iCurUsedSize4;
            ret = destBuf.writeUInt32((UInt32)(iLen158), iCurUsedSize5);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            // iSex sits between nickname and picture as a plain 4-byte integer with no prefix.
            ret = destBuf.writeInt32(iSex);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }

            int iCurUsedSize9 = destBuf.getUsedSize();
            ret = destBuf.reserve(4);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            int iCurUsedSize8 = destBuf.getUsedSize();
            int ix159 = TdrTypeUtil.cstrlen(szPicture);
            if (ix159 >= 256) { return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; }
            ret = destBuf.writeCString(szPicture, ix159);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            ret = destBuf.writeUInt8(0);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }

            int iLen159 = destBuf.getUsedSize() - iCurUsedSize8;
            ret = destBuf.writeUInt32((UInt32)(iLen159), iCurUsedSize9);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }

            return ret;
        }

        /// <summary>
        /// Unlike pack, this sets usedSize even when unpacking fails, reporting how far the read
        /// buffer got.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) { return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Reads fields in the same order pack writes them. Each string's prefix is checked against
        /// the bytes left, the field's capacity and a minimum of 1 for the terminator. The bytes
        /// are then read and must end with exactly one zero, at the last position.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) { cutVer = CURRVERSION; }
            if (BASEVERSION > cutVer) { return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; }

            UInt32 iLen160 = 0;
            ret = srcBuf.readUInt32(ref iLen160);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            // Refuses a prefix longer than what is left, so the read stays within the supplied
            // size.
            if ((int)iLen160 > srcBuf.getLeftSize()) { return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ; }
            // The array is replaced only when the prefix exceeds its current length and stays
            // within LENGTH_szOpenId. With the constructor's 64-byte array, any prefix up to 64
            // fits without reallocation, and a prefix above 64 is rejected.
            if ((int)iLen160 > szOpenId.GetLength(0))
            {
                if ((int)iLen160 <= LENGTH_szOpenId) { szOpenId = new byte[iLen160]; }
                else { return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; }
            }
            // A zero prefix cannot hold the terminator, and the unsigned iLen160 - 1 used below
            // would wrap around.
            if (1 > iLen160) { return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL; }
            ret = srcBuf.readCString(ref szOpenId, (int)iLen160);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            // The last byte read must be the terminator.
            if (0 != szOpenId[iLen160 - 1]) { return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; }
            int ix160 = TdrTypeUtil.cstrlen(szOpenId) + 1;
            // No earlier zero may exist either. For prefix 4, the bytes "ab\0\0" give cstrlen 2,
            // and 2 + 1 = 3 is not 4, so this returns a conflict.
            if (iLen160 != ix160) { return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; }

            UInt32 iLen161 = 0;
            ret = srcBuf.readUInt32(ref iLen161);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            if ((int)iLen161 > srcBuf.getLeftSize()) { return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ; }
            if ((int)iLen161 > szNickName.GetLength(0))
            {
                if ((int)iLen161 <= LENGTH_szNickName) { szNickName = new byte[iLen161]; }
                else { return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; }
            }
            if (1 > iLen161) { return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL; }
            ret = srcBuf.readCString(ref szNickName, (int)iLen161);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            if (0 != szNickName[iLen161 - 1]) { return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; }
            int ix161 = TdrTypeUtil.cstrlen(szNickName) + 1;
            if (iLen161 != ix161) { return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; }
            // Sex is read between nickname and picture, matching pack.
            ret = srcBuf.readInt32(ref iSex);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }

            UInt32 iLen162 = 0;
            ret = srcBuf.readUInt32(ref iLen162);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            if ((int)iLen162 > srcBuf.getLeftSize()) { return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ; }
            if ((int)iLen162 > szPicture.GetLength(0))
            {
                if ((int)iLen162 <= LENGTH_szPicture) { szPicture = new byte[iLen162]; }
                else { return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG; }
            }
            if (1 > iLen162) { return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL; }
            ret = srcBuf.readCString(ref szPicture, (int)iLen162);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            if (0 != szPicture[iLen162 - 1]) { return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; }
            int ix162 = TdrTypeUtil.cstrlen(szPicture) + 1;
            if (iLen162 != ix162) { return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT; }

            return ret;
        }

    };

    /// <summary>
    /// Count-prefixed list of friend records with room for 200.
    /// </summary>
    public class MsdkFriendInfoList : tsf4g_csharp_interface, IPackable, IUnpackable
    {
        public Int32 iNum;
        /// <summary>
        /// The constructor fills all 200 slots. Unpack replaces the array with exactly iNum fresh
        /// records, so after an unpack only iNum slots exist.
        /// </summary>
        public MsdkFriendInfo[] astInfos;
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 1;

        public MsdkFriendInfoList()
        {
            astInfos = new MsdkFriendInfo[200];
            for (int i = 0; i < 200; ++ i)
            {
                astInfos[i] = new MsdkFriendInfo();
            }
        }

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }

        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) { return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; }

            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
            TdrError.ErrorType ret = pack(ref destBuf, cutVer);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return ret;
        }

        /// <summary>
        /// Writes iNum, then that many records back to back with no per-record prefix. iNum is
        /// written before its range is checked, so on a range error the count is already in the
        /// buffer.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) { cutVer = CURRVERSION; }
            if (BASEVERSION > cutVer) { return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; }

            ret = destBuf.writeInt32(iNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            if (0 > iNum) { return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE; }
            if (200 < iNum) { return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT; }
            Int32 ix163 = 0;
            // An iNum larger than astInfos.Length, which can happen after an unpack shrank the
            // array, is reported as an array conflict instead of an index error.
            if (astInfos.Length < iNum) { return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT; }
            for (ix163 = 0; ix163 < iNum; ++ ix163)
            {
                // Each record packs into the same destBuf, so it starts right where the previous
                // one ended.
                ret = astInfos[ix163].pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            }

            return ret;
        }

        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
        {
            if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0)) { return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER; }

            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
            TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize();
            return ret;
        }

        /// <summary>
        /// Reads iNum and checks it lies in 0..200. It then discards the old array and builds iNum
        /// fresh records before filling them in order. If a record fails, the earlier ones keep
        /// their unpacked values and the later ones stay default.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (0 == cutVer || CURRVERSION < cutVer) { cutVer = CURRVERSION; }
            if (BASEVERSION > cutVer) { return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL; }

            ret = srcBuf.readInt32(ref iNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            if (0 > iNum) { return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE; }
            if (200 < iNum) { return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT; }
            astInfos = new MsdkFriendInfo[iNum];
            for (int i = 0; i < iNum; ++ i)
            {
                astInfos[i] = new MsdkFriendInfo();
            }
            Int32 ix164 = 0;
            for (ix164 = 0; ix164 < iNum; ++ ix164)
            {
                ret = astInfos[ix164].unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret) { return ret; }
            }

            return ret;
        }

    };
}
