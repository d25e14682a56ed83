/*
 * Converts a room-join request to and from a byte buffer in a fixed field order. The order is a
 * length-prefixed, zero-terminated password, then a 32-bit reserve value, then two single-byte
 * fields that appear only when the effective version reaches their thresholds. The byte-array
 * overloads of pack and unpack check the buffer, wrap it in a TdrWriteBuf or TdrReadBuf, and call
 * the stream overload. The stream overload clamps cutVer, walks the fields in order and returns at
 * the first error. Pack and unpack must use the same cutVer, because the encoded bytes do not
 * record which optional fields were written.
 */
using System;
using tsf4g_tdr_csharp;
 namespace protocol {

public class CSRoomJoinReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
  /// <summary>
  /// Password held as a zero-terminated byte string. Pack accepts at most 9 bytes before the first
  /// zero, so the terminator still fits within LENGTH_szRoomPasswd.
  /// </summary>
  public byte[] szRoomPasswd;
  public int iReserve;
  public byte bIsFriendInvite;
  public byte bRoomLoginType;
  /// <summary>
  /// Version thresholds: a field is encoded only when the effective cutVer is at least this value.
  /// For example, cutVer 400 includes bIsFriendInvite (388) but not bRoomLoginType (431).
  /// </summary>
  public static readonly uint VERSION_bIsFriendInvite = 388;

  public static readonly uint VERSION_bRoomLoginType = 431;
  public static readonly uint LENGTH_szRoomPasswd = 10;


  public CSRoomJoinReq()
  {
    szRoomPasswd = new byte[10];
  }

  public static readonly uint BASEVERSION = 1;
  public static readonly uint CURRVERSION = 431;
  /// <summary>
  /// Does no setup and returns success.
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

    if (TdrError.ErrorType.TDR_NO_ERROR == ret)
    {
       // The caller gets the buffer reference and byte count only on success; on failure usedSize
       // is left as it was.
       buffer = destBuf.getBeginPtr();
       usedSize = destBuf.getUsedSize();
    }

    return ret;
  }

  public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
  {
    TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;

    // A cutVer of 0, or one above CURRVERSION, asks for the newest layout, so it becomes 431
    // before any field threshold is compared.
    if ((0 == cutVer) || (CSRoomJoinReq.CURRVERSION < cutVer))
    {
       cutVer = CSRoomJoinReq.CURRVERSION;
    }

    if (CSRoomJoinReq.BASEVERSION > cutVer)
    {
       return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

    

    // The length prefix precedes the string but is known only afterwards. Four bytes are reserved
    // here and their offset is kept so the real count can be written back later.
    int szRoomPasswdLenPos = destBuf.getUsedSize();

    tdr_error = destBuf.reserve(sizeof(UInt32));
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    int szRoomPasswdBegPos = destBuf.getUsedSize();

    // pack struct field member szRoomPasswd
    int szRoomPasswdLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szRoomPasswd);

    // Rejects a string whose length reaches 10, because the terminator written below would push
    // the count past the declared array length.
    if (szRoomPasswdLen >= CSRoomJoinReq.LENGTH_szRoomPasswd)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }

    tdr_error = destBuf.writeCString(szRoomPasswd, szRoomPasswdLen);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    tdr_error = destBuf.writeUInt8((byte)0);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // The count includes the terminator. For "abc" it is 3 + 1 = 4, and that value is written into
    // the reserved slot.
    int szRoomPasswdCount = destBuf.getUsedSize() - szRoomPasswdBegPos;

    tdr_error = destBuf.writeUInt32((UInt32)szRoomPasswdCount, szRoomPasswdLenPos);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // pack struct field member iReserve
    tdr_error = destBuf.writeInt32(iReserve);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    if (CSRoomJoinReq.VERSION_bIsFriendInvite <= cutVer)
    {
        // pack struct field member bIsFriendInvite
        tdr_error = destBuf.writeUInt8(bIsFriendInvite);
        if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_error;
        }
    }

    if (CSRoomJoinReq.VERSION_bRoomLoginType <= cutVer)
    {
        // pack struct field member bRoomLoginType
        tdr_error = destBuf.writeUInt8(bRoomLoginType);
        if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_error;
        }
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

    // usedSize is set even when unpacking fails, showing how many bytes were consumed before the
    // error.
    usedSize = srcBuf.getUsedSize();

    return ret;
  }

  public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
  {
    TdrError.ErrorType tdr_error = TdrError.ErrorType.TDR_NO_ERROR;

    if ((0 == cutVer) || (CSRoomJoinReq.CURRVERSION < cutVer))
    {
       cutVer = CSRoomJoinReq.CURRVERSION;
    }

    if (CSRoomJoinReq.BASEVERSION > cutVer)
    {
       return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }
    

    // unpack field member szRoomPasswd

    uint szRoomPasswdCount = 0;

    // unpack field member szRoomPasswdCount

    tdr_error = srcBuf.readUInt32(ref szRoomPasswdCount);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // Compares the declared count with the unread bytes before touching the array, so an oversized
    // prefix stops here.
    if (szRoomPasswdCount > srcBuf.getLeftSize())
    {
        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
    }

    // An array shorter than the count is replaced by one of exactly count bytes, but only if the
    // count is at most LENGTH_szRoomPasswd; a count of 11 or more is rejected.
    if (szRoomPasswdCount > szRoomPasswd.GetLength(0))
    {
        if(szRoomPasswdCount <= CSRoomJoinReq.LENGTH_szRoomPasswd)
        {
           szRoomPasswd = new byte[szRoomPasswdCount];
        }
        else 
        {
          return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
    }

    // A count of 0 cannot hold even the terminator, and the check below reads index count - 1.
    if (1 > szRoomPasswdCount)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
    }

    tdr_error = srcBuf.readCString(ref szRoomPasswd, (int)szRoomPasswdCount);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    // The last byte read must be the terminator.
    if (0 != szRoomPasswd[szRoomPasswdCount - 1])
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }

    // No earlier byte may be zero either. For count 5 with bytes "ab\0c\0", cstrlen gives 2, and 2
    // + 1 ≠ 5, so the check fails.
    int szRoomPasswdLen = tsf4g_tdr_csharp.TdrTypeUtil.cstrlen(szRoomPasswd) + 1;

    if (szRoomPasswdCount != szRoomPasswdLen)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }

    // unpack field member iReserve

    tdr_error = srcBuf.readInt32(ref iReserve);
    if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return tdr_error;
    }

    if (CSRoomJoinReq.VERSION_bIsFriendInvite <= cutVer)
    {
        // unpack field member bIsFriendInvite

        tdr_error = srcBuf.readUInt8(ref bIsFriendInvite);
        if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_error;
        }
    }
    else
    {
         // Older layouts lack this byte, so it is reset to 0 instead of keeping a value from an
         // earlier unpack.
         bIsFriendInvite = 0;
    }

    if (CSRoomJoinReq.VERSION_bRoomLoginType <= cutVer)
    {
        // unpack field member bRoomLoginType

        tdr_error = srcBuf.readUInt8(ref bRoomLoginType);
        if (tdr_error != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_error;
        }
    }
    else
    {
         bRoomLoginType = 0;
    }

    return tdr_error;
  }
}
}
