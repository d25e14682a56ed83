/*
 * Serialises one activity entry to and from a TDR buffer and reads it back. The entry holds an id,
 * three signed bytes, a counted list of UserData records and, from version 10 on, an update time.
 * Both byte-array wrappers build a TdrWriteBuf or TdrReadBuf and hand it to the buffer overloads,
 * which do the field-by-field work. Both overloads clamp cutVer the same way. The clamped value
 * decides whether the trailing field is present and is passed down to every UserData, so pack and
 * unpack must use the same cutVer for the layouts to match.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol
{
public class ActivityUnit : tsf4g_csharp_interface, IPackable, IUnpackable
{
  /// <summary>
  /// Ten UserData objects are created up front, so a caller can fill entries and set chNum to any
  /// value up to 10 before packing without allocating anything.
  /// </summary>
  public ActivityUnit()
  {
    astUserData = new UserData[10];
    for (int i = 0;i < 10;i++)
    {
    	astUserData[i] = new UserData();
    }
  }
  public static readonly uint BASEVERSION = 1;
  public static readonly uint CURRVERSION = 12;
  public int iID;
  public sbyte chFlag;
  public sbyte chType;
  public sbyte chNum;
  public UserData[] astUserData;
  /// <summary>
  /// dwLastUpdateTime is on the wire only when the clamped cutVer is at least 10; with cutVer 9 the
  /// record ends right after the last UserData.
  /// </summary>
  public static readonly uint VERSION_dwLastUpdateTime = 10;
  public uint dwLastUpdateTime;

  public TdrError.ErrorType construct()
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
    return ret;
  }

  /// <summary>
  /// buffer and usedSize are only updated when packing succeeds; on any error they keep the
  /// caller's values.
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

    // A cutVer of 0, or one above 12, means the current layout: 0 becomes 12 and 20 becomes 12,
    // while 9 stays 9 and drops the update time.
    if (cutVer == 0 || CURRVERSION < cutVer)
    {
      cutVer = CURRVERSION;
    }

    if (BASEVERSION > cutVer)
    {
      return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

    ret = destBuf.writeInt32((Int32)iID);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeInt8((SByte)chFlag);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeInt8((SByte)chType);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeInt8((SByte)chNum);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    // These checks run after the count byte has been written: chNum must be between 0 and 10 and
    // no larger than astUserData, whose length unpack may have shrunk.
    if (0 > chNum)
    {
      return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }
    if (10 < chNum)
    {
      return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }
    if (astUserData.Length < chNum)
    {
      return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
    }

    // Only the first chNum entries are written; any further preallocated UserData objects are
    // ignored.
    for (int i = 0; i < chNum; i++)
    {
      ret =astUserData[i].pack(ref destBuf, cutVer);
      if (ret != TdrError.ErrorType.TDR_NO_ERROR)
      {
        return ret;
      }
    }

    if (VERSION_dwLastUpdateTime <= cutVer)
    {
      ret = destBuf.writeUInt32((UInt32)dwLastUpdateTime);
      if (ret != TdrError.ErrorType.TDR_NO_ERROR)
      {
        return ret;
      }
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
    // usedSize is set even when unpacking fails, so it shows how many bytes were consumed before
    // the error.
    usedSize = hostBuf.getUsedSize();
    return ret;
  }

  public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

    if (cutVer == 0 || CURRVERSION < cutVer)
    {
      cutVer = CURRVERSION;
    }

    if (BASEVERSION > cutVer)
    {
      return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

    ret = srcBuf.readInt32(ref iID);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readInt8(ref chFlag);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readInt8(ref chType);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readInt8(ref chNum);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    if (0 > chNum)
    {
      return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }
    if (10 < chNum)
    {
      return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }
    // The list is replaced by one of exactly chNum fresh entries. After unpacking a count of 3,
    // setting chNum to 5 and packing fails with TDR_ERR_VAR_ARRAY_CONFLICT because the array holds
    // only 3.
    astUserData = new UserData[(int)chNum];
    for (int i=0;i<chNum;i++)
    {
      astUserData[i] = new UserData();
    }

    for (int i = 0; i < chNum; i++)
    {
      ret = astUserData[i].unpack(ref srcBuf, cutVer);
      if (ret != TdrError.ErrorType.TDR_NO_ERROR)
      {
        return ret;
      }
    }

    if (VERSION_dwLastUpdateTime <= cutVer)
    {
      ret = srcBuf.readUInt32(ref dwLastUpdateTime);
      if (ret != TdrError.ErrorType.TDR_NO_ERROR)
      {
        return ret;
      }
    }
    else
    {
      // An older layout carries no update time, so the field is reset to 0 rather than keeping a
      // value left over from an earlier unpack.
      dwLastUpdateTime =  0;
    }

    return ret;

  }

}
}
