/*
 * Serializes a timed-activity configuration: a count followed by up to 200 entries. Each entry
 * holds a 32-bit id, a length-prefixed remark under 128 bytes, a 16-bit type, a time segment and a
 * parameter block. The container writes its count and then packs each entry in order into the same
 * buffer. Each entry writes its remark by reserving a 4-byte length slot, writing the characters
 * and a zero byte, then patching the slot with the byte count. On read, the prefix is checked
 * against the remaining buffer and the remark capacity. The parameter block receives wActType as
 * an extra argument on both sides.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
public class TimeActConfigOne : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    /// <summary>
    /// This capacity includes the terminator. pack refuses a cstrlen of 128 or more, so at most 127
    /// characters plus the zero byte are written.
    /// </summary>
    public static readonly uint LENGTH_szRemark = 128;


    public uint dwID = 0;
    /// <summary>
    /// Starts as a 128-byte array. unpack reallocates it only when an incoming length exceeds the
    /// current size, so it never shrinks.
    /// </summary>
    public byte[] szRemark;
    public ushort wActType = 0;
    public TimeActTimeSeg stActTime;
    public TimeActParam stActParam;

    public TimeActConfigOne()
    {
        this.szRemark = new byte[128];
        this.stActTime = new TimeActTimeSeg();
        this.stActParam = new TimeActParam();
    }

    public TdrError.ErrorType construct()
    {

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

        TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        if ((0 == cutVer) || (CURRVERSION < cutVer))
            cutVer = CURRVERSION;

        if (BASEVERSION > cutVer)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        iRet = destBuf.writeUInt32(this.dwID);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        // Saves the offset of the length prefix and reserves its 4 bytes. The remark's encoded
        // size is known only after it has been written.
        int nPackLenUsedSizeOldCharucAbstract = destBuf.getUsedSize();
        iRet = destBuf.reserve(4);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        // This offset marks where the remark bytes begin, and the count below is measured from it.
        int nPackLenOldCharucAbstract = destBuf.getUsedSize();


        int iCharLenOldCharucAbstract = 0;
        iCharLenOldCharucAbstract = TdrTypeUtil.cstrlen(szRemark);

        // At cstrlen 128 or more, no slot remains for the terminator, so the remark is refused.
        if (LENGTH_szRemark <= iCharLenOldCharucAbstract)
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;

        iRet = destBuf.writeCString(szRemark, iCharLenOldCharucAbstract);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        // The zero byte follows the characters. unpack requires the prefix to equal cstrlen + 1,
        // so "abc" must carry a prefix of 4.
        iRet = destBuf.writeUInt8(0);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;



        // Patches the reserved slot at its saved offset with the remark's byte count, terminator
        // included. The 4 slot bytes themselves are not counted.
        int nPackLenNowCharucAbstract = destBuf.getUsedSize() - nPackLenOldCharucAbstract;
        iRet = destBuf.writeUInt32((uint)nPackLenNowCharucAbstract, nPackLenUsedSizeOldCharucAbstract);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
        iRet = destBuf.writeUInt16(this.wActType);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        iRet = this.stActTime.pack(ref destBuf, cutVer);

        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        // wActType is widened to long and passed with the buffer. It must hold the value written
        // just above, so that writer and reader pass the same argument.
        long nUnionInterfaceTmpVarCharucAbstract = this.wActType;
        iRet = this.stActParam.pack(nUnionInterfaceTmpVarCharucAbstract, ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

    	return iRet;
    }

    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


        if ((0 == cutVer) || (CURRVERSION < cutVer))
            cutVer = CURRVERSION;

        if (BASEVERSION > cutVer)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        iRet = srcBuf.readUInt32(ref this.dwID);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        // The prefix counts the remark bytes including the terminator.
        uint iPackLenOldCharucAbstract = 0;
        iRet = srcBuf.readUInt32(ref iPackLenOldCharucAbstract);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        // A prefix larger than the unread bytes is rejected before any remark byte is read.
        if (iPackLenOldCharucAbstract > srcBuf.getLeftSize())
        {
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        
        
        // Grows szRemark only up to 128. For example, a prefix of 60 into a 40-byte array
        // allocates 60 bytes, while a prefix of 200 fails with STR_LEN_TOO_BIG.
        if (iPackLenOldCharucAbstract > szRemark.GetLength(0))
        {
            if (iPackLenOldCharucAbstract <= LENGTH_szRemark)
            {
               szRemark = new byte[iPackLenOldCharucAbstract];
            }
            else
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        
        
        }
        
        // A zero prefix cannot hold even the terminator.
        if (1 > iPackLenOldCharucAbstract)
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;



        iRet = srcBuf.readCString(ref szRemark, (int)iPackLenOldCharucAbstract);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;
        // The last byte of the declared span must be zero, and it must be the first zero. "ab\0"
        // with prefix 3 passes, while a zero earlier in the span makes cstrlen + 1 smaller than
        // the prefix, which fails.
        if (0 != szRemark[iPackLenOldCharucAbstract - 1])
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;

        int iLenOldCharucAbstract = TdrTypeUtil.cstrlen(szRemark) + 1;
        if (iPackLenOldCharucAbstract != iLenOldCharucAbstract)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }


        iRet = srcBuf.readUInt16(ref this.wActType);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        iRet = this.stActTime.unpack(ref srcBuf, cutVer);

        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        // The same argument as in pack, taken from the type just read.
        long nUnionInterfaceTmpVarCharucAbstract = this.wActType;
        iRet = this.stActParam.unpack(nUnionInterfaceTmpVarCharucAbstract, ref srcBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

    	return iRet;
    }
}

/// <summary>
/// The top-level container: the count is written first, then each entry in turn with no per-entry
/// length.
/// </summary>
public class TimeActConfig : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    

    public ushort wCount = 0;	/**<活动配置文件中活动的个数>*/
    public TimeActConfigOne[] astActs;	/**<活动配置>*/

    public TimeActConfig()
    {
        // Allocates all 200 entries, each with its own 128-byte remark, so callers can fill
        // entries by index up to wCount.
        this.astActs = new TimeActConfigOne[200];
        for (int i = 0; i < 200; ++i )
        {
            this.astActs[i] = new TimeActConfigOne();
        }
    }

    public TdrError.ErrorType construct()
    {

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        return iRet;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

        TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        if ((0 == cutVer) || (CURRVERSION < cutVer))
            cutVer = CURRVERSION;

        if (BASEVERSION > cutVer)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        iRet = destBuf.writeUInt16(this.wCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;



        // Counts above 200, or beyond astActs.Length, fail before any entry is packed. An array
        // shortened by unpack therefore limits later packs to its new length.
        if (200 < this.wCount)
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

        if (this.astActs.Length < wCount)
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;

        // Entries sit back to back with no separator. Each one is delimited only by its own field
        // layout, which the matching unpack must follow.
        for (int i = 0; i < this.wCount; i++)
        {
            iRet = this.astActs[i].pack(ref destBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
        }

    	return iRet;
    }

    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if ((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();

        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {

        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;


        if ((0 == cutVer) || (CURRVERSION < cutVer))
            cutVer = CURRVERSION;

        if (BASEVERSION > cutVer)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        iRet = srcBuf.readUInt16(ref this.wCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            return iRet;

        // A count above 200 is refused before allocation.
        if (200 < this.wCount)
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;

        // Replaces the array with exactly wCount fresh entries, dropping earlier content. wCount 0
        // gives an empty array.
        this.astActs = new TimeActConfigOne[this.wCount];
        for (int i = 0; i < this.wCount; i++)
        {
            this.astActs[i] = new TimeActConfigOne();
        }

        for (int i = 0; i < this.wCount; i++)
        {
            // The first failing entry ends the read. Entries after it remain default-constructed.
            iRet = this.astActs[i].unpack(ref srcBuf, cutVer);

            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                return iRet;
        }

    	return iRet;
    }
}


}
