/*
 * Converts a notification to and from a byte buffer in a fixed order. The fields are a server
 * address string, a server id, a 64-bit room id, a room type and a one-byte mode, with no optional
 * fields. The byte-array overloads of pack and unpack check the buffer, wrap it in a TdrWriteBuf
 * or TdrReadBuf, and call the stream overloads, which stop at the first failing write or read.
 * Since CURRVERSION and BASEVERSION are both 1, the layout never varies. It is a 4-byte count, the
 * string bytes with their terminator, then the int, ulong, int and byte fields.
 */
using System;
using tsf4g_tdr_csharp;
 namespace protocol {

public class CSRoomOnlookFriNotify : tsf4g_csharp_interface, IPackable, IUnpackable
{
  /// <summary>
  /// Zero-terminated byte string allocated at LENGTH_szPvpSvrUrl bytes. Pack allows at most 127
  /// bytes before the terminator.
  /// </summary>
  public byte[] szPvpSvrUrl;
  public int iPvpSvrId;
  public UInt64 ullRoomID;
  public int iRoomType;
  public byte bRoomMode;
  public static readonly uint LENGTH_szPvpSvrUrl = 128;


  public CSRoomOnlookFriNotify()
  {
    szPvpSvrUrl = new byte[128];
  }

  public static readonly uint BASEVERSION = 1;
  public static readonly uint CURRVERSION = 1;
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

    if (TdrError.ErrorType.TDR_NO_ERROR == ret)
    {
       // buffer and usedSize are updated only when the whole message was written.
       buffer = destBuf.getBeginPtr();
       usedSize = destBuf.getUsedSize();
    }

    return ret;
  }

  public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
  {
    TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;

    // With CURRVERSION equal to 1, both 0 and any larger value become 1, so every layout decision
    // in this class sees cutVer 1.
    if ((0 == cutVer) || (CSRoomOnlookFriNotify.CURRVERSION < cutVer))
    {
       cutVer = CSRoomOnlookFriNotify.CURRVERSION;
    }

    if (CSRoomOnlookFriNotify.BASEVERSION > cutVer)
    {
       return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

    

    // Reserves the four-byte count slot ahead of the string and remembers its offset. The count is
    // written back into it once the string and terminator are in place.
    int szPvpSvrUrlLenPos = destBuf.getUsedSize();

    tdr_error = destBuf.reserve(sizeof(UInt32));
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    int szPvpSvrUrlBegPos = destBuf.getUsedSize();

    // pack struct field member szPvpSvrUrl
    int szPvpSvrUrlLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPvpSvrUrl);

    // A string of 128 or more non-zero bytes is refused, which keeps room for the terminator
    // within LENGTH_szPvpSvrUrl.
    if (szPvpSvrUrlLen >= CSRoomOnlookFriNotify.LENGTH_szPvpSvrUrl)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }

    tdr_error = destBuf.writeCString(szPvpSvrUrl, szPvpSvrUrlLen);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    tdr_error = destBuf.writeUInt8((byte)0);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // The count covers the string plus its terminator, so a 20-byte address gives 21.
    int szPvpSvrUrlCount = destBuf.getUsedSize() - szPvpSvrUrlBegPos;

    tdr_error = destBuf.writeUInt32((UInt32)szPvpSvrUrlCount, szPvpSvrUrlLenPos);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // pack struct field member iPvpSvrId
    tdr_error = destBuf.writeInt32(iPvpSvrId);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // pack struct field member ullRoomID
    tdr_error = destBuf.writeUInt64(ullRoomID);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // pack struct field member iRoomType
    tdr_error = destBuf.writeInt32(iRoomType);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // pack struct field member bRoomMode
    tdr_error = destBuf.writeUInt8(bRoomMode);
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

    // usedSize is set whether or not unpacking succeeded.
    usedSize = srcBuf.getUsedSize();

    return ret;
  }

  public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
  {
    TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;

    if ((0 == cutVer) || (CSRoomOnlookFriNotify.CURRVERSION < cutVer))
    {
       cutVer = CSRoomOnlookFriNotify.CURRVERSION;
    }

    if (CSRoomOnlookFriNotify.BASEVERSION > cutVer)
    {
       return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }
    

    // unpack field member szPvpSvrUrl

    uint szPvpSvrUrlCount = 0;

    // unpack field member szPvpSvrUrlCount

    tdr_error = srcBuf.readUInt32(ref szPvpSvrUrlCount);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // Rejects a count larger than the unread remainder before any array is allocated.
    if (szPvpSvrUrlCount > srcBuf.getLeftSize())
    {
        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
    }

    // Grows the array to exactly count bytes when it is too short, up to 128; a larger count is an
    // error.
    if (szPvpSvrUrlCount > szPvpSvrUrl.GetLength(0))
    {
        if(szPvpSvrUrlCount <= CSRoomOnlookFriNotify.LENGTH_szPvpSvrUrl)
        {
           szPvpSvrUrl = new byte[szPvpSvrUrlCount];
        }
        else 
        {
          return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
    }

    // Zero is refused because the terminator check reads index count - 1.
    if (1 > szPvpSvrUrlCount)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
    }

    tdr_error = srcBuf.readCString(ref szPvpSvrUrl, (int)szPvpSvrUrlCount);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // Requires the final byte to be zero. The cstrlen check below also requires that no earlier
    // byte is zero, so the decoded length matches the count exactly.
    if (0 != szPvpSvrUrl[szPvpSvrUrlCount - 1])
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }

    int szPvpSvrUrlLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szPvpSvrUrl) + 1;

    if (szPvpSvrUrlCount != szPvpSvrUrlLen)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }

    // unpack field member iPvpSvrId

    tdr_error = srcBuf.readInt32(ref iPvpSvrId);
    // The fixed fields follow the string in the order pack wrote them. Any failing read returns at
    // once, so fields after it are not assigned by this call.
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // unpack field member ullRoomID

    tdr_error = srcBuf.readUInt64(ref ullRoomID);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // unpack field member iRoomType

    tdr_error = srcBuf.readInt32(ref iRoomType);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // unpack field member bRoomMode

    tdr_error = srcBuf.readUInt8(ref bRoomMode);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    return tdr_error;
  }
}
}
