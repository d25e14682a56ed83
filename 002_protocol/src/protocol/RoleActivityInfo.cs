/*
 * Serialises a role's list of activities as a signed count byte followed by that many ActivityUnit
 * records. Both byte-array wrappers set up a TdrWriteBuf or TdrReadBuf and delegate to the buffer
 * overloads. Those overloads clamp cutVer and pass it to each ActivityUnit, so every unit in the
 * list is written or read with the same layout.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol
{
public class RoleActivityInfo : tsf4g_csharp_interface, IPackable, IUnpackable
{
  /// <summary>
  /// All 100 slots are filled in advance, so any chNum from 0 to 100 can be packed straight away.
  /// </summary>
  public RoleActivityInfo()
  {
    astActivityList = new ActivityUnit[100];
    for (int i = 0;i < 100;i++)
    {
    	astActivityList[i] = new ActivityUnit();
    }
  }
  public static readonly uint BASEVERSION = 1;
  public static readonly uint CURRVERSION = 12;
  public sbyte chNum;
  public ActivityUnit[] astActivityList;

  public TdrError.ErrorType construct()
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
    return ret;
  }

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

    if (cutVer == 0 || CURRVERSION < cutVer)
    {
      cutVer = CURRVERSION;
    }

    if (BASEVERSION > cutVer)
    {
      return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

    ret = destBuf.writeInt8((SByte)chNum);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    // These checks follow the count byte already written: chNum must be 0 to 100 and within
    // astActivityList, which a prior unpack may have shortened.
    if (0 > chNum)
    {
      return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }
    if (100 < chNum)
    {
      return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }
    if (astActivityList.Length < chNum)
    {
      return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
    }

    for (int i = 0; i < chNum; i++)
    {
      // Each unit gets the clamped cutVer, so a cutVer below 10 also drops every unit's update
      // time.
      ret =astActivityList[i].pack(ref destBuf, cutVer);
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
    // usedSize is set even after a failed unpack.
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

    ret = srcBuf.readInt8(ref chNum);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }
    if (0 > chNum)
    {
      return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }
    if (100 < chNum)
    {
      return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }
    // The list is replaced by one of exactly chNum new units. After unpacking 2 activities,
    // packing with chNum 4 fails with TDR_ERR_VAR_ARRAY_CONFLICT unless the array is rebuilt.
    astActivityList = new ActivityUnit[(int)chNum];
    for (int i=0;i<chNum;i++)
    {
      astActivityList[i] = new ActivityUnit();
    }

    for (int i = 0; i < chNum; i++)
    {
      // The first unit that fails stops the loop; units already read keep their data and later
      // ones stay freshly constructed.
      ret = astActivityList[i].unpack(ref srcBuf, cutVer);
      if (ret != TdrError.ErrorType.TDR_NO_ERROR)
      {
        return ret;
      }
    }

    return ret;

  }

}
}
