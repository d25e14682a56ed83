/*
 * Serializes a pair of 32-bit fields, iBetId followed by iTodayTimes, to and from a TDR stream,
 * with no count and no nested records. CSBetSoloDetailRsp packs and unpacks one of these for each
 * list entry, passing down its own cutVer. The byte[] overloads validate the buffer, wrap it, and
 * call the stream overloads.
 */
using tsf4g_tdr_csharp;
namespace protocol{
public class CSBetSoloDetailItem : tsf4g_csharp_interface ,  tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public int    iBetId;
	public int    iTodayTimes;
    public static readonly uint    BASEVERSION = 1;
    public static readonly uint    CURRVERSION = 1;


    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;


        return _error;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // A null or empty buffer, or a size beyond the array length, returns an error before
        // anything is written.
        if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType _error = this.pack(ref destBuf, cutVer);
        // On success, buffer takes destBuf.getBeginPtr() and usedSize takes the number of bytes
        // written; on failure neither is touched.
        if (TdrError.ErrorType.TDR_NO_ERROR == _error)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return _error;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;


        // Both constants are 1, so any cutVer, including 0, ends up as 1.
        if (cutVer == 0 || cutVer > CURRVERSION)
            cutVer = CURRVERSION;

        if (cutVer < BASEVERSION)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        // unpack reads the fields back in this same order, so reordering one side breaks the
        // other.
        _error = destBuf.writeInt32(iBetId);
        if (TdrError.ErrorType.TDR_NO_ERROR != _error)
            return _error; 

        _error = destBuf.writeInt32(iTodayTimes);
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
        // usedSize is reported whether or not reading succeeded.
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

        _error = srcBuf.readInt32(ref iBetId);
        if (TdrError.ErrorType.TDR_NO_ERROR != _error)
            return _error; 

        // If this read fails, iBetId has already been overwritten by the earlier read.
        _error = srcBuf.readInt32(ref iTodayTimes);
        if (TdrError.ErrorType.TDR_NO_ERROR != _error)
            return _error; 


        return _error;
    }
}
}
