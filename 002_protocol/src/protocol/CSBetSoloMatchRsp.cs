/*
 * Encodes a reply of two 32-bit fields, iEno then iLeftPunishTime, to and from a TDR stream. The
 * byte[] overloads check the buffer arguments, wrap them in a TdrWriteBuf or TdrReadBuf, and call
 * the stream overloads, which clamp cutVer and then handle the two fields in order. There is no
 * count, array or nested record.
 */
using tsf4g_tdr_csharp;
namespace protocol{
public class CSBetSoloMatchRsp : tsf4g_csharp_interface ,  tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public int    iEno;
	public int    iLeftPunishTime;
    public static readonly uint    BASEVERSION = 1;
    public static readonly uint    CURRVERSION = 1;


    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;


        return _error;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // Fails fast on a null or empty buffer, or on a size larger than the array.
        if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType _error = this.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == _error)
        {
            // On success, buffer is replaced by destBuf.getBeginPtr() and usedSize becomes the
            // byte count; on error both are unchanged.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return _error;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;


        // Both constants are 1, so every cutVer is normalised to 1 here.
        if (cutVer == 0 || cutVer > CURRVERSION)
            cutVer = CURRVERSION;

        if (cutVer < BASEVERSION)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        // If this first write fails, nothing more is written and that error is returned.
        _error = destBuf.writeInt32(iEno);
        if (TdrError.ErrorType.TDR_NO_ERROR != _error)
            return _error; 

        // unpack must read this second field in the same position.
        _error = destBuf.writeInt32(iLeftPunishTime);
        if (TdrError.ErrorType.TDR_NO_ERROR != _error)
            return _error; 


        return _error;
    }

    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
		TdrError.ErrorType _error = this.unpack(ref srcBuf, cutVer);
        // usedSize is reported even when reading stops early on an error.
        usedSize = srcBuf.getUsedSize();

        return _error;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;

        if (cutVer == 0 || cutVer > CURRVERSION)
            cutVer = CURRVERSION;

        if (cutVer < BASEVERSION)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        _error = srcBuf.readInt32(ref iEno);
        if (TdrError.ErrorType.TDR_NO_ERROR != _error)
            return _error; 

        // If only this read fails, iEno has already been replaced by the value read from the
        // stream.
        _error = srcBuf.readInt32(ref iLeftPunishTime);
        if (TdrError.ErrorType.TDR_NO_ERROR != _error)
            return _error; 


        return _error;
    }
}
}
