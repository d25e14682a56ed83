/*
 * Defines message types that convert to and from TDR byte buffers. Each type has two pairs of pack
 * and unpack methods. The byte-array overloads check the buffer, wrap it in a TdrWriteBuf or
 * TdrReadBuf, and call the buffer overloads. Those first settle cutVer against BASEVERSION and
 * CURRVERSION, then write or read the fields in one fixed order and stop at the first error code.
 * Variable arrays follow a count field that is checked against a fixed maximum. Nested structures
 * are packed and unpacked with the same cutVer, so fields newer than cutVer are left out when
 * packing and defaulted when unpacking; the write order in pack must match the read order in
 * unpack.
 */
using System.Runtime.CompilerServices;
using tsf4g_tdr_csharp;


namespace protocol
{
/// <summary>
/// Wire order: iEno, iSavePlayerInfoNum, that many SavePlayerInfo records, iSavePlayerSuccessNum,
/// iSavePlayerGiftReceiveInfoNum, then that many gift records. The count fields decide how many
/// array slots are used; the array lengths are not sent.
/// </summary>
public class CSSavePlayerGetPlayerListRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public   int iEno;
    public   int iSavePlayerInfoNum;
    public   SavePlayerInfo[] astSavePlayerInfo;
    public   int iSavePlayerSuccessNum;
    public   int iSavePlayerGiftReceiveInfoNum;
    public   SavePlayerGiftReceiveInfo[] astSavePlayerGiftReceiveInfo;
    /// <summary>
    /// Allocates arrays at the full maximums of 200 and 20 with every slot filled, so callers can
    /// fill entries and set the counts before packing. Unpack later replaces both arrays with
    /// arrays sized exactly to the counts it reads.
    /// </summary>
    public CSSavePlayerGetPlayerListRsp ()
    {
        astSavePlayerInfo = new SavePlayerInfo[200];
        for (int i = 0; i < 200; i++)
        {
            astSavePlayerInfo[i] = new SavePlayerInfo();

        }
        astSavePlayerGiftReceiveInfo = new SavePlayerGiftReceiveInfo[20];
        for (int i = 0; i < 20; i++)
        {
            astSavePlayerGiftReceiveInfo[i] = new SavePlayerGiftReceiveInfo();

        }

    }

    /// <summary>
    /// cutVer is clamped to the range these two constants define before any field is touched.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 633;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }


    /// <summary>
    /// Rejects a null or empty buffer, or a size larger than the array. buffer and usedSize are
    /// assigned only when packing succeeds; on any error usedSize keeps its value from before the
    /// call.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer /*= 0*/)
    {
        if( (buffer == null) || (buffer.GetLength(0)==0) || (size > buffer.GetLength(0))){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
            // The caller's array reference is replaced by the writer's begin pointer, so the
            // caller should read the output through the ref argument after the call.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer /*= 0*/)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        // A cutVer of 0, or one above 633, becomes 633. For example, 0 gives 633, 900 gives 633,
        // and 607 stays 607.
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }


        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        iRet = destBuf.writeInt32(this.iEno );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        // The count is written before it is checked, so an invalid count returns an error after
        // four more bytes have already gone into destBuf.
        iRet = destBuf.writeInt32(this.iSavePlayerInfoNum );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        // Three checks come before the loop: a negative count, a count above the maximum of 200,
        // and an array too short for the count. Example: after unpack read 5 records the array
        // length is 5, so setting the count to 6 and packing returns TDR_ERR_VAR_ARRAY_CONFLICT.
        if( 0 > this.iSavePlayerInfoNum)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }

        if( 200 < this.iSavePlayerInfoNum){
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        if( this.astSavePlayerInfo.Length < this.iSavePlayerInfoNum){
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        // Only the first iSavePlayerInfoNum entries are written; any later slots are ignored.
        for( int i = 0; i < this.iSavePlayerInfoNum; i++ )
        {

            iRet = this.astSavePlayerInfo[i].pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        iRet = destBuf.writeInt32(this.iSavePlayerSuccessNum );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = destBuf.writeInt32(this.iSavePlayerGiftReceiveInfoNum );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        // These checks do the same job for the gift array, with a maximum of 20.
        if( 0 > this.iSavePlayerGiftReceiveInfoNum)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }

        if( 20 < this.iSavePlayerGiftReceiveInfoNum){
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        if( this.astSavePlayerGiftReceiveInfo.Length < this.iSavePlayerGiftReceiveInfoNum){
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        for( int i = 0; i < this.iSavePlayerGiftReceiveInfoNum; i++ )
        {

            iRet = this.astSavePlayerGiftReceiveInfo[i].pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }


        return iRet;
    }

    /// <summary>
    /// Unlike pack, usedSize is set even when unpack fails, so it shows how many bytes were
    /// consumed before the error.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer /*= 0*/)
    {
        if( (buffer == null) || (buffer.GetLength(0)==0) || (size > buffer.GetLength(0))){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer /*= 0*/)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        // Same clamping as in pack, so data packed with a given cutVer must be unpacked with that
        // same cutVer to read the same fields.
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }


        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        iRet = srcBuf.readInt32(ref this.iEno );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iSavePlayerInfoNum );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        // The count is checked before anything is allocated, so a negative or oversized count from
        // the wire never allocates an array.
        if( 0 > this.iSavePlayerInfoNum)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }


        if( 200 < this.iSavePlayerInfoNum){
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }


        // Replaces the preallocated 200-slot array with one of exactly the count read, so later
        // packing cannot use more entries than this unless the caller reallocates. If a record in
        // the loop below fails, the count and array stay partly filled.
        this.astSavePlayerInfo = new SavePlayerInfo[this.iSavePlayerInfoNum];
        for (int i = 0; i < this.iSavePlayerInfoNum; i++)
        {
            this.astSavePlayerInfo[i] = new SavePlayerInfo();
        }
        for( int i = 0; i < this.iSavePlayerInfoNum; i++ )
        {

            iRet = this.astSavePlayerInfo[i].unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        // The success count sits between the two arrays on the wire, so it can only be read after
        // every player record has been consumed.
        iRet = srcBuf.readInt32(ref this.iSavePlayerSuccessNum );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iSavePlayerGiftReceiveInfoNum );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        if( 0 > this.iSavePlayerGiftReceiveInfoNum)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }


        if( 20 < this.iSavePlayerGiftReceiveInfoNum){
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }


        // As with the player array, this reallocates to the exact gift count, which has already
        // been checked to be from 0 to 20.
        this.astSavePlayerGiftReceiveInfo = new SavePlayerGiftReceiveInfo[this.iSavePlayerGiftReceiveInfoNum];
        for (int i = 0; i < this.iSavePlayerGiftReceiveInfoNum; i++)
        {
            this.astSavePlayerGiftReceiveInfo[i] = new SavePlayerGiftReceiveInfo();
        }
        for( int i = 0; i < this.iSavePlayerGiftReceiveInfoNum; i++ )
        {

            iRet = this.astSavePlayerGiftReceiveInfo[i].unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }


        return iRet;
    }


}
}

namespace protocol
{
/// <summary>
/// Carries a single int32. Both version constants are 1, so cutVer always ends up as 1 and the
/// layout is always four bytes.
/// </summary>
public class CSSavePlayerGetSavedDataReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public   int iReserved;
    public CSSavePlayerGetSavedDataReq ()
    {

    }

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }


    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer /*= 0*/)
    {
        if( (buffer == null) || (buffer.GetLength(0)==0) || (size > buffer.GetLength(0))){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer /*= 0*/)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        // For example, a cutVer of 633 passed down from a caller becomes 1 here.
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }


        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        // This single four-byte write is the whole payload; any error from the writer is returned
        // as is.
        iRet = destBuf.writeInt32(this.iReserved );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        return iRet;
    }

    /// <summary>
    /// Same checks as pack, but usedSize is always assigned from the reader, even when the read
    /// fails.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer /*= 0*/)
    {
        if( (buffer == null) || (buffer.GetLength(0)==0) || (size > buffer.GetLength(0))){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer /*= 0*/)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }


        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        iRet = srcBuf.readInt32(ref this.iReserved );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        return iRet;
    }


}
}

namespace protocol
{
/// <summary>
/// Wire order: chDay, chIsReceive, a four-byte length prefix and a zero-terminated szDesc. From
/// version 633 on, it is followed by iAwardCount and up to 3 SavePlayerAwardInfo records.
/// </summary>
public class SavePlayerDailyAwardReceiveInfo : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public   sbyte chDay;
    public   sbyte chIsReceive;
    public   byte[] szDesc;
    public   int iAwardCount;
    public   SavePlayerAwardInfo[] astAwards;
    public SavePlayerDailyAwardReceiveInfo ()
    {
        // szDesc starts at the 256-byte limit and astAwards at 3 filled slots, matching the
        // maximums enforced in pack and unpack.
        szDesc = new byte[256];
        astAwards = new SavePlayerAwardInfo[3];
        for (int i = 0; i < 3; i++)
        {
            astAwards[i] = new SavePlayerAwardInfo();

        }

    }
    /// <summary>
    /// The award fields exist only from version 633. With a smaller cutVer, pack leaves them out
    /// and unpack sets the count to 0.
    /// </summary>
    public static readonly uint VERSION_iAwardCount = 633;
    public static readonly uint VERSION_astAwards = 633;

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 633;


    /// <summary>
    /// The limit includes the terminator, so at most 255 bytes of text come before the zero.
    /// </summary>
    public static readonly uint LENGTH_szDesc = 256;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }


    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer /*= 0*/)
    {
        if( (buffer == null) || (buffer.GetLength(0)==0) || (size > buffer.GetLength(0))){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer /*= 0*/)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }


        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        iRet = destBuf.writeInt8(this.chDay );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = destBuf.writeInt8(this.chIsReceive );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        // Four bytes are reserved for the string length and their offset is kept, because the
        // length is known only after the string has been written.
        int iReserveOff = destBuf.getUsedSize();
          iRet = destBuf.reserve(4);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        int iOffBeforeStr = destBuf.getUsedSize();



        // A cstrlen result of 256 or more is rejected, because the text plus its terminator must
        // fit in LENGTH_szDesc.
        int szDescStrLen = TdrTypeUtil.cstrlen(this.szDesc);
        if (szDescStrLen >= 256)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        iRet = destBuf.writeCString(this.szDesc, szDescStrLen);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        // An explicit zero byte ends the string, so the length prefix counts the terminator.
        iRet = destBuf.writeUInt8(0);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        // The prefix is the number of bytes added since the reservation. If writeCString adds 3
        // bytes and the terminator adds 1, then 4 is written into the reserved slot at
        // iReserveOff.
        int iStrLen = destBuf.getUsedSize() - iOffBeforeStr;
        iRet = destBuf.writeUInt32((uint)iStrLen, iReserveOff);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        // Example: with cutVer 607 the record ends right after szDesc; with 633 the count and the
        // awards follow.
        if (VERSION_iAwardCount <= cutVer)
        {
            iRet = destBuf.writeInt32(this.iAwardCount );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        if (VERSION_astAwards <= cutVer)
        {

            // These checks run only when the awards are packed, so with an older cutVer an
            // out-of-range iAwardCount is not an error.
            if( 0 > this.iAwardCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }


            if( 3 < this.iAwardCount){
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            if( this.astAwards.Length < this.iAwardCount){
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for( int i = 0; i < this.iAwardCount; i++ )
            {

                iRet = this.astAwards[i].pack(ref destBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
        }


        return iRet;
    }

    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer /*= 0*/)
    {
        if( (buffer == null) || (buffer.GetLength(0)==0) || (size > buffer.GetLength(0))){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer /*= 0*/)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }


        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        // Reads follow exactly the order pack wrote them: two signed bytes, then the string length
        // prefix.
        iRet = srcBuf.readInt8(ref this.chDay );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt8(ref this.chIsReceive );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        uint unSzDescStrLen = 0;
        iRet = srcBuf.readUInt32(ref unSzDescStrLen);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        // The prefix is checked against the bytes left before any allocation, so a large prefix
        // fails with TDR_ERR_SHORT_BUF_FOR_READ first.
        if ((int)unSzDescStrLen > srcBuf.getLeftSize())
        {
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        // szDesc is reallocated only to grow, and only up to 256 bytes. It is never shrunk, so
        // bytes past the new terminator can remain from an earlier read.
        if ((int)unSzDescStrLen > this.szDesc.GetLength(0))
        {
            if ((int)unSzDescStrLen <= LENGTH_szDesc)
            {
                this.szDesc = new byte[unSzDescStrLen];
            }
            else
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }

        // A prefix of 0 is rejected because every encoded string has at least its terminator.
        if (1 > unSzDescStrLen)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }
        iRet = srcBuf.readCString(ref this.szDesc, (int)unSzDescStrLen);
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }
        // The last byte counted by the prefix must be zero, and the first zero must be that byte.
        // Example: prefix 4 with bytes a, b, c, 0 passes; a, 0, c, 0 gives cstrlen 1, so 2 does
        // not equal 4 and the result is TDR_ERR_STR_LEN_CONFLICT.
        if (szDesc[unSzDescStrLen - 1] != 0)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        int szDescStrLen = TdrTypeUtil.cstrlen(this.szDesc) + 1;
        if (unSzDescStrLen != (uint)szDescStrLen)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        if (VERSION_iAwardCount <= cutVer)
        {
            iRet = srcBuf.readInt32(ref this.iAwardCount );
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        else
        {
            // Data from before version 633 carries no count, so the count is set to 0.
            this.iAwardCount  = 0;
        }
        if (VERSION_astAwards <= cutVer)
        {

            // A count from the wire is checked against the maximum of 3 before astAwards is
            // replaced by an array of exactly that size.
            if( 0 > this.iAwardCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }


            if( 3 < this.iAwardCount){
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }


            this.astAwards = new SavePlayerAwardInfo[this.iAwardCount];
            for (int i = 0; i < this.iAwardCount; i++)
            {
                this.astAwards[i] = new SavePlayerAwardInfo();
            }
            for( int i = 0; i < this.iAwardCount; i++ )
            {

                // Each award is read with the same cutVer, so its own version-gated fields follow
                // the same cut.
                iRet = this.astAwards[i].unpack(ref srcBuf, cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
        }
        else
        {
            if( 0 > this.iAwardCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }


            if( 3 < this.iAwardCount){
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }

            for( int i = 0; i < this.iAwardCount; i++)
            {

                iRet = this.astAwards[i].construct();
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }


            }
        }

        return iRet;
    }


}
}

namespace protocol
{
/// <summary>
/// Wire order: iEno, dwBackTime, iContributionValue, iLoginDays, iDailyAwardReceiveInfoNum, that
/// many daily records, then stRandTaskSet only when cutVer is at least 607.
/// </summary>
public class CSSavePlayerGetSavedDataRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public   int iEno;
    public   uint dwBackTime;
    public   int iContributionValue;
    public   int iLoginDays;
    public   int iDailyAwardReceiveInfoNum;
    public   SavePlayerDailyAwardReceiveInfo[] astSavePlayerDailyAwardReceiveInfo;
    public   RandTaskSet stRandTaskSet;
    public CSSavePlayerGetSavedDataRsp ()
    {
        // Ten filled daily records and a RandTaskSet are created up front, so pack can run on a
        // fresh instance once the count is set.
        astSavePlayerDailyAwardReceiveInfo = new SavePlayerDailyAwardReceiveInfo[10];
        for (int i = 0; i < 10; i++)
        {
            astSavePlayerDailyAwardReceiveInfo[i] = new SavePlayerDailyAwardReceiveInfo();

        }
        stRandTaskSet = new RandTaskSet();
    }
    /// <summary>
    /// Two versions matter in this message: 607 gates stRandTaskSet here, and 633 gates the award
    /// fields inside each daily record.
    /// </summary>
    public static readonly uint VERSION_stRandTaskSet = 607;

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 633;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }


    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer /*= 0*/)
    {
        if( (buffer == null) || (buffer.GetLength(0)==0) || (size > buffer.GetLength(0))){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer /*= 0*/)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }


        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        iRet = destBuf.writeInt32(this.iEno );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = destBuf.writeUInt32(this.dwBackTime );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = destBuf.writeInt32(this.iContributionValue );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = destBuf.writeInt32(this.iLoginDays );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        // As in the other list messages, the count is written before it is checked against 0 and
        // 10.
        iRet = destBuf.writeInt32(this.iDailyAwardReceiveInfoNum );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        if( 0 > this.iDailyAwardReceiveInfoNum)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }

        if( 10 < this.iDailyAwardReceiveInfoNum){
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        // The check against the array length matters after an unpack, which leaves the array only
        // as long as the count received.
        if( this.astSavePlayerDailyAwardReceiveInfo.Length < this.iDailyAwardReceiveInfoNum){
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        for( int i = 0; i < this.iDailyAwardReceiveInfoNum; i++ )
        {

            iRet = this.astSavePlayerDailyAwardReceiveInfo[i].pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        // Example: cutVer 607 writes stRandTaskSet, but each daily record leaves out its award
        // fields. cutVer 600 also leaves out stRandTaskSet. cutVer 0 writes everything.
        if (VERSION_stRandTaskSet <= cutVer)
        {
            iRet = this.stRandTaskSet.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }


        return iRet;
    }

    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer /*= 0*/)
    {
        if( (buffer == null) || (buffer.GetLength(0)==0) || (size > buffer.GetLength(0))){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer /*= 0*/)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }


        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        iRet = srcBuf.readInt32(ref this.iEno );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readUInt32(ref this.dwBackTime );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iContributionValue );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        iRet = srcBuf.readInt32(ref this.iLoginDays );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }

        // The count is read and checked from 0 to 10 before the array is reallocated to that exact
        // size.
        iRet = srcBuf.readInt32(ref this.iDailyAwardReceiveInfoNum );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        if( 0 > this.iDailyAwardReceiveInfoNum)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }


        if( 10 < this.iDailyAwardReceiveInfoNum){
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }


        this.astSavePlayerDailyAwardReceiveInfo = new SavePlayerDailyAwardReceiveInfo[this.iDailyAwardReceiveInfoNum];
        for (int i = 0; i < this.iDailyAwardReceiveInfoNum; i++)
        {
            this.astSavePlayerDailyAwardReceiveInfo[i] = new SavePlayerDailyAwardReceiveInfo();
        }
        for( int i = 0; i < this.iDailyAwardReceiveInfoNum; i++ )
        {

            // Each daily record gets the clamped cutVer, so version-633 award fields are read only
            // when this message was also unpacked at 633.
            iRet = this.astSavePlayerDailyAwardReceiveInfo[i].unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        // Without stRandTaskSet in the data, stRandTaskSet.construct() is called instead, and a
        // non-success result from it is returned as the unpack error.
        if (VERSION_stRandTaskSet <= cutVer)
        {
            iRet = this.stRandTaskSet.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        else
        {
            iRet = this.stRandTaskSet.construct();
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        return iRet;
    }


}
}

namespace protocol
{
/// <summary>
/// Carries a single int32. With both versions at 1, the layout does not depend on the caller's
/// cutVer.
/// </summary>
public class CSSavePlayerGetAwardReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public   int iSuccessNum;
    public CSSavePlayerGetAwardReq ()
    {

    }

    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }


    /// <summary>
    /// The buffer checks are the same as in the other messages. On success, usedSize is 4 bytes
    /// plus whatever TdrWriteBuf reports for its own use.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer /*= 0*/)
    {
        if( (buffer == null) || (buffer.GetLength(0)==0) || (size > buffer.GetLength(0))){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer /*= 0*/)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }


        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        // Writes the one field; the writer's error is returned unchanged when the buffer has no
        // room.
        iRet = destBuf.writeInt32(this.iSuccessNum );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        return iRet;
    }

    /// <summary>
    /// usedSize is assigned from the reader even when the read fails.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer /*= 0*/)
    {
        if( (buffer == null) || (buffer.GetLength(0)==0) || (size > buffer.GetLength(0))){
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer /*= 0*/)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }


        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        // A buffer shorter than four bytes yields the reader's error here, which is passed back to
        // the caller.
        iRet = srcBuf.readInt32(ref this.iSuccessNum );
        if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
        {
            return iRet;
        }


        return iRet;
    }


}
}
