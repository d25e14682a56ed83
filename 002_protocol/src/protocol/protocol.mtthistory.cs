/*
 * Encodes one match-history record: a 64-bit round id, a type, a length-prefixed zero-terminated
 * match name, a time, rank and score, then a nested MttAwardInfo. pack and unpack walk these
 * fields in the same order. The byte[] overloads only check the caller's array and wrap it for the
 * stream overloads. The name is the only variable-length field. pack reserves a length slot,
 * writes the bytes and a terminator, then patches the slot. unpack reads that length and checks it
 * against the remaining buffer, the field capacity and the terminator before accepting the string.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol{
public class MttHistory : tsf4g_csharp_interface, IPackable, IUnpackable{
    public MttHistory(){
        // szMatchName starts as a 64-byte array matching LENGTH_szMatchName; unpack may later
        // replace it with a shorter one.
        szMatchName = new byte[64];
        stAward = new MttAwardInfo();
    }
    public ulong ullRoundID;
    public Int32 iType;
    public byte[] szMatchName;
    public uint dwTime;
    public Int32 iRank;
    public Int32 iScore;
    public MttAwardInfo stAward;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public static readonly uint LENGTH_szMatchName = 64; 
    
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
    }
    /// <summary>
    /// buffer and usedSize change only when packing succeeds.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref  buffer, size);
        TdrError.ErrorType ret = pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == ret)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return  ret;
    }
    
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        if ( 0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        ret = destBuf.writeUInt64(this.ullRoundID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeInt32(this.iType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // Remembers where the length slot starts, then reserves sizeof(UInt32), which is 4 bytes,
        // for it. The real length is known only after the string is written.
        int iLenBegin1 = destBuf.getUsedSize();
        ret = destBuf.reserve(sizeof(UInt32));
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // Length is measured from here, after the slot. The prefix therefore counts the string
        // bytes and their terminator but not itself.
        int iLenBegin = destBuf.getUsedSize();
        int iStrLen = TdrTypeUtil.cstrlen(this.szMatchName);
        // At most 63 bytes of text are allowed, so text plus terminator never exceeds the 64 that
        // unpack accepts.
        if (64 <= iStrLen)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        ret = destBuf.writeCString(this.szMatchName,iStrLen);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // Appends the terminating zero byte that unpack requires as the last byte of the field.
        ret = destBuf.writeUInt8(0); 
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        int iLenEnd = destBuf.getUsedSize();
        // Example: if cstrlen reports 3, three bytes plus the zero are written, iLen is 4, and 4
        // is patched into the slot at iLenBegin1.
        uint iLen = (uint)(iLenEnd - iLenBegin);
        ret = destBuf.writeUInt32(iLen, iLenBegin1);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeUInt32(this.dwTime);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeInt32(this.iRank);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeInt32(this.iScore);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // The award is packed with this method's clamped cutVer, which MttAwardInfo clamps again
        // to its own version 1.
        ret = this.stAward.pack(ref destBuf, cutVer);;
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        return ret;
    }
    
    /// <summary>
    /// usedSize is set even when unpacking fails.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref  buffer, size);
        TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return ret;
    }
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        if ( 0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }    
        ret = srcBuf.readUInt64(ref this.ullRoundID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt32(ref this.iType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // udwStrLen receives the prefix pack wrote, which counts the string bytes plus the
        // terminator.
        uint udwStrLen = 0;
        ret = srcBuf.readUInt32(ref udwStrLen);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // This check comes before any allocation, so a prefix larger than the unread bytes fails
        // without touching szMatchName.
        if (udwStrLen > srcBuf.getLeftSize())
        {
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        // The array is replaced only when it is too small. A length up to 64 gets a new array of
        // exactly that size, a larger length is refused, and an array already big enough is reused
        // as is.
        if (udwStrLen > this.szMatchName.GetLength(0))
        {
            if (udwStrLen <= LENGTH_szMatchName)
            {
                this.szMatchName= new byte[(int)udwStrLen];
            }
            else
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }
        // A zero length is refused because a valid field holds at least the terminator.
        if (1 > udwStrLen)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }
        ret = srcBuf.readCString(ref this.szMatchName, (int)udwStrLen);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // The last byte must be zero, and cstrlen plus one must equal the prefix. With a prefix of
        // 4 this accepts 3 bytes of text. It rejects a zero inside the text: a zero after 1 byte
        // gives 2, not 4.
        if (0 != this.szMatchName[udwStrLen - 1])
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        int iStrLen = TdrTypeUtil.cstrlen(this.szMatchName) + 1;
        if ((uint)iStrLen != udwStrLen)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        ret = srcBuf.readUInt32(ref this.dwTime);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt32(ref this.iRank);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt32(ref this.iScore);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // The award is read last, matching pack, with the same clamped cutVer.
        ret = this.stAward.unpack(ref srcBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        return ret;
    }
}
}
