/*
 * Encodes and decodes a one-byte response whose single field, chReserve, is written and read as a
 * signed 8-bit value. The byte-array overloads validate the buffer and call the stream overloads.
 * cutVer always ends up as 1, because both version bounds are 1.
 */
using tsf4g_tdr_csharp;
 namespace protocol {

public class CSRoomOnlookFriRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
  public sbyte chReserve;


  public CSRoomOnlookFriRsp()
  {
  }

  public static readonly uint BASEVERSION = 1;
  public static readonly uint CURRVERSION = 1;
  /// <summary>
  /// Does nothing beyond returning success.
  /// </summary>
  public TdrError.ErrorType construct()
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

    return ret;
  }
  public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
  {
    if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
    {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    }

    TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);

    TdrError.ErrorType ret = pack(ref destBuf, cutVer);

    // The caller's buffer and usedSize change only when packing succeeds.
    if (TdrError.ErrorType.TDR_NO_ERROR == ret)
    {
       buffer = destBuf.getBeginPtr();
       usedSize = destBuf.getUsedSize();
    }

    return ret;
  }

  public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
  {
    TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;

    // 0, or any value above 1, becomes 1, so the BASEVERSION check below always passes.
    if ((0 == cutVer) || (CSRoomOnlookFriRsp.CURRVERSION < cutVer))
    {
       cutVer = CSRoomOnlookFriRsp.CURRVERSION;
    }

    if (CSRoomOnlookFriRsp.BASEVERSION > cutVer)
    {
       return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

    

    // pack struct field member chReserve
    tdr_error = destBuf.writeInt8(chReserve);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    return tdr_error;
  }

  public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
  {
    if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
    {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    }

    TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);

    TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);

    // usedSize reflects the bytes consumed even if the read failed.
    usedSize = srcBuf.getUsedSize();

    return ret;
  }

  public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
  {
    TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;

    if ((0 == cutVer) || (CSRoomOnlookFriRsp.CURRVERSION < cutVer))
    {
       cutVer = CSRoomOnlookFriRsp.CURRVERSION;
    }

    if (CSRoomOnlookFriRsp.BASEVERSION > cutVer)
    {
       return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }
    

    // unpack field member chReserve

    tdr_error = srcBuf.readInt8(ref chReserve);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    return tdr_error;
  }
}
}
