/*
 * Encodes a request whose only content is the one-byte chNotuse field, written with writeInt8 and
 * read with readInt8. Callers use the byte[] overloads, which validate and wrap the buffer, or the
 * stream overloads when the request is nested in a larger message.
 */
using tsf4g_tdr_csharp;
namespace protocol{
public class CSBetSoloDetailReq : tsf4g_csharp_interface ,  tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// Signed byte, so its range is -128..127, and the value is written unchanged.
	/// </summary>
	public sbyte    chNotuse;     /* 没啥用*/
    public static readonly uint    BASEVERSION = 1;
    public static readonly uint    CURRVERSION = 1;


    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;


        return _error;
    }
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // A null or empty array, or a size larger than the array, fails before a TdrWriteBuf is
        // created.
        if ( buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0) )
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType _error = this.pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == _error)
        {
            // Reached only when the byte was written; otherwise buffer and usedSize keep their
            // incoming values.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }

        return _error;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType _error = TdrError.ErrorType.TDR_NO_ERROR;


        // With both constants at 1, a cutVer of 0 or anything above 1 is clamped to 1.
        if (cutVer == 0 || cutVer > CURRVERSION)
            cutVer = CURRVERSION;

        if (cutVer < BASEVERSION)
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;

        _error = destBuf.writeInt8(chNotuse);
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
        // usedSize is assigned even if the read failed.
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

        _error = srcBuf.readInt8(ref chNotuse);
        if (TdrError.ErrorType.TDR_NO_ERROR != _error)
            return _error; 


        return _error;
    }
}
}
