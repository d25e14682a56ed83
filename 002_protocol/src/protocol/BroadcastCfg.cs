/*
 * Converts a broadcast configuration record to and from TDR bytes. The layout is a fixed sequence
 * of integers with four strings placed among them. Each string is stored as a 4-byte byte count
 * followed by its bytes and a zero terminator. The buffer overloads of pack and unpack walk the
 * fields in the same order, and the byte-array wrappers only set up a TdrWriteBuf or TdrReadBuf
 * around the caller's array. Both versions are 1, so cutVer never changes the layout. Packing
 * backfills each string's count after writing the string. Unpacking checks each count against the
 * bytes left, the field's maximum and the string's actual terminator.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol
{
public class BroadcastCfg : tsf4g_csharp_interface, IPackable, IUnpackable
{
  /// <summary>
  /// The arrays start at each field's maximum size, including the terminator, so any string that
  /// fits the limits can be copied in before packing.
  /// </summary>
  public BroadcastCfg()
  {
    szBeginTime = new byte[32];
    szEndTime = new byte[32];
    szContent = new byte[512];
    szComment = new byte[64];
  }
  public static readonly uint BASEVERSION = 1;
  /// <summary>
  /// With both versions equal to 1, every cutVer, including 0, is clamped to 1, and no field
  /// depends on the version.
  /// </summary>
  public static readonly uint CURRVERSION = 1;
  public static readonly uint LENGTH_szBeginTime = 32;
  public static readonly uint LENGTH_szEndTime = 32;
  public static readonly uint LENGTH_szContent = 512;
  public static readonly uint LENGTH_szComment = 64;
  public int iBroadcastID;
  public sbyte chType;
  public sbyte chStatus;
  public byte[] szBeginTime;
  public byte[] szEndTime;
  public int iCycleType;
  public int iScrollForm;
  public int iSpeed;
  public int iTimes;
  public int iColor;
  public byte[] szContent;
  public byte[] szComment;
  public uint dwBeginTimeStamp;
  public uint dwEndTimeStamp;

  public TdrError.ErrorType construct()
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
    return ret;
  }

  /// <summary>
  /// buffer and usedSize change only when packing succeeds.
  /// </summary>
  public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int  usedSize,  uint cutVer)
  {
    if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
    {
      return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    }

    TdrWriteBuf hostWriteBuf =new TdrWriteBuf(ref buffer, size);
    TdrError.ErrorType ret = this.pack(ref hostWriteBuf, cutVer);
    if (ret == TdrError.ErrorType.TDR_NO_ERROR)
    {
      buffer = hostWriteBuf.getBeginPtr();
      usedSize =hostWriteBuf.getUsedSize();
    }

    return ret;
  }

  public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

    // These hold the write offset of each string's 4-byte count slot, taken before reserve, so the
    // count can be filled in once the string's length on the wire is known.
    int iBeginTime = 0;
    int iEndTime = 0;
    int iContent = 0;
    int iComment = 0;

    if (cutVer == 0 || CURRVERSION < cutVer)
    {
      cutVer = CURRVERSION;
    }

    if (BASEVERSION > cutVer)
    {
      return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

    ret = destBuf.writeInt32((Int32)iBroadcastID);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeInt8((SByte)chType);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeInt8((SByte)chStatus);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }


    // The count slot is reserved first and the string's start position taken right after it. The
    // count later written into the slot covers only the string bytes and terminator, not the slot
    // itself.
    iBeginTime = destBuf.getUsedSize();
    ret = destBuf.reserve((uint)sizeof(UInt32));
    int iBeginTimeStartPos = destBuf.getUsedSize();
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    // cstrlen must be below 32, so at most 31 characters are sent and the count, terminator
    // included, never exceeds LENGTH_szBeginTime.
    int szBeginTimeLen = TdrTypeUtil.cstrlen(szBeginTime);
    if ( szBeginTimeLen >= 32)
    {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }
    // Only the reported length is written from the array, and the terminating zero is added
    // separately by the next call. Anything after the first zero in szBeginTime is never sent.
    ret = destBuf.writeCString( szBeginTime,szBeginTimeLen);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    ret = destBuf.writeUInt8((Byte)0);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    // Example: a 5-character value writes 5 bytes plus the zero, so the count is 6. It goes into
    // the reserved slot at the offset saved in iBeginTime, which is passed as the second argument.
    int iBeginTimeCount = destBuf.getUsedSize() - iBeginTimeStartPos;
    ret = destBuf.writeUInt32((UInt32)iBeginTimeCount,(int)iBeginTime);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    iEndTime = destBuf.getUsedSize();
    ret = destBuf.reserve((uint)sizeof(UInt32));
    int iEndTimeStartPos = destBuf.getUsedSize();
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    int szEndTimeLen = TdrTypeUtil.cstrlen(szEndTime);
    if ( szEndTimeLen >= 32)
    {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }
    ret = destBuf.writeCString( szEndTime,szEndTimeLen);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    ret = destBuf.writeUInt8((Byte)0);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    int iEndTimeCount = destBuf.getUsedSize() - iEndTimeStartPos;
    ret = destBuf.writeUInt32((UInt32)iEndTimeCount,(int)iEndTime);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeInt32((Int32)iCycleType);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeInt32((Int32)iScrollForm);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeInt32((Int32)iSpeed);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeInt32((Int32)iTimes);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeInt32((Int32)iColor);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }


    // The content string follows the same reserve-write-backfill steps, with a limit of 511
    // characters, giving a count of at most 512.
    iContent = destBuf.getUsedSize();
    ret = destBuf.reserve((uint)sizeof(UInt32));
    int iContentStartPos = destBuf.getUsedSize();
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    int szContentLen = TdrTypeUtil.cstrlen(szContent);
    if ( szContentLen >= 512)
    {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }
    ret = destBuf.writeCString( szContent,szContentLen);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    ret = destBuf.writeUInt8((Byte)0);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    int iContentCount = destBuf.getUsedSize() - iContentStartPos;
    ret = destBuf.writeUInt32((UInt32)iContentCount,(int)iContent);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    // The comment string uses the same steps, with a limit of 63 characters.
    iComment = destBuf.getUsedSize();
    ret = destBuf.reserve((uint)sizeof(UInt32));
    int iCommentStartPos = destBuf.getUsedSize();
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    int szCommentLen = TdrTypeUtil.cstrlen(szComment);
    if ( szCommentLen >= 64)
    {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }
    ret = destBuf.writeCString( szComment,szCommentLen);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    ret = destBuf.writeUInt8((Byte)0);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    int iCommentCount = destBuf.getUsedSize() - iCommentStartPos;
    ret = destBuf.writeUInt32((UInt32)iCommentCount,(int)iComment);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    // The two timestamps are plain 4-byte values after the last string, and unpack reads them in
    // the same order.
    ret = destBuf.writeUInt32((UInt32)dwBeginTimeStamp);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeUInt32((UInt32)dwEndTimeStamp);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    return ret;
  }

  public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int  usedSize,  uint cutVer)
  {
    if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
    {
      return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    }

    TdrReadBuf hostBuf = new TdrReadBuf(ref buffer, size);
    TdrError.ErrorType ret = this.unpack(ref hostBuf, cutVer);
    // usedSize is set whether or not unpacking succeeded, so a failure still reports how far the
    // reader got.
    usedSize = hostBuf.getUsedSize();
    return ret;
  }

  public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

    // These receive each string's declared byte count from the wire, terminator included.
    UInt32 iBeginTime = 0;
    UInt32 iEndTime = 0;
    UInt32 iContent = 0;
    UInt32 iComment = 0;

    if (cutVer == 0 || CURRVERSION < cutVer)
    {
      cutVer = CURRVERSION;
    }

    if (BASEVERSION > cutVer)
    {
      return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

    ret = srcBuf.readInt32(ref iBroadcastID);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readInt8(ref chType);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readInt8(ref chStatus);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readUInt32(ref iBeginTime);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    // A declared count larger than the bytes remaining fails at once, before any array is
    // allocated or read.
    if (iBeginTime > srcBuf.getLeftSize())
    {
        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
    }
    // The array is only reallocated when the count exceeds its current length and is still within
    // the 32-byte maximum. Otherwise the existing array is reused, so after a short value it can
    // be shorter than 32 bytes. A count of 40 fails with TDR_ERR_STR_LEN_TOO_BIG.
    if (iBeginTime > szBeginTime.GetLength(0))
    {
        if(iBeginTime <= LENGTH_szBeginTime)
        {
            szBeginTime = new byte[iBeginTime];
        }
        else
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
    }

    // A count of 0 is rejected because even an empty string carries its terminator, so the
    // smallest valid count is 1.
    if (1 > iBeginTime)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
    }
    ret = srcBuf.readCString(ref szBeginTime, (int)iBeginTime);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    // The last byte covered by the count must be the terminator.
    if (szBeginTime[iBeginTime - 1] != 0)
    {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }
    {
      // The reported length plus one must equal the count. A count of 6 needs a 5-character
      // string; a zero earlier in the bytes gives a shorter length, and the record is rejected.
      int iLen = TdrTypeUtil.cstrlen(szBeginTime);
      if (iBeginTime != (iLen + 1))
      {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
      }
    }


    // The end-time string is checked in the same steps, against the same 32-byte maximum.
    ret = srcBuf.readUInt32(ref iEndTime);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    if (iEndTime > srcBuf.getLeftSize())
    {
        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
    }
    if (iEndTime > szEndTime.GetLength(0))
    {
        if(iEndTime <= LENGTH_szEndTime)
        {
            szEndTime = new byte[iEndTime];
        }
        else
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
    }

    if (1 > iEndTime)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
    }
    ret = srcBuf.readCString(ref szEndTime, (int)iEndTime);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    if (szEndTime[iEndTime - 1] != 0)
    {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }
    {
      int iLen = TdrTypeUtil.cstrlen(szEndTime);
      if (iEndTime != (iLen + 1))
      {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
      }
    }


    ret = srcBuf.readInt32(ref iCycleType);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readInt32(ref iScrollForm);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readInt32(ref iSpeed);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readInt32(ref iTimes);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readInt32(ref iColor);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readUInt32(ref iContent);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    // For content, the count must fit the remaining bytes and the 512-byte maximum before the same
    // terminator checks run.
    if (iContent > srcBuf.getLeftSize())
    {
        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
    }
    if (iContent > szContent.GetLength(0))
    {
        if(iContent <= LENGTH_szContent)
        {
            szContent = new byte[iContent];
        }
        else
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
    }

    if (1 > iContent)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
    }
    ret = srcBuf.readCString(ref szContent, (int)iContent);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    if (szContent[iContent - 1] != 0)
    {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }
    {
      int iLen = TdrTypeUtil.cstrlen(szContent);
      if (iContent != (iLen + 1))
      {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
      }
    }


    ret = srcBuf.readUInt32(ref iComment);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    // The comment count is held to the remaining bytes and the 64-byte maximum.
    if (iComment > srcBuf.getLeftSize())
    {
        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
    }
    if (iComment > szComment.GetLength(0))
    {
        if(iComment <= LENGTH_szComment)
        {
            szComment = new byte[iComment];
        }
        else
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
    }

    if (1 > iComment)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
    }
    ret = srcBuf.readCString(ref szComment, (int)iComment);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    if (szComment[iComment - 1] != 0)
    {
      return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }
    {
      int iLen = TdrTypeUtil.cstrlen(szComment);
      if (iComment != (iLen + 1))
      {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
      }
    }


    // Both timestamps are read only after all four strings have passed their length checks.
    ret = srcBuf.readUInt32(ref dwBeginTimeStamp);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readUInt32(ref dwEndTimeStamp);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    return ret;

  }

}
}
