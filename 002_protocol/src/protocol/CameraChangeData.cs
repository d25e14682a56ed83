/*
 * Encodes and decodes one camera change entry: a CSVector3s value followed by a 32-bit unsigned
 * change time. The nested vector is packed and unpacked by its own methods, which receive the
 * already clamped cutVer, and the time is written or read after it. CSMatchCameraChangeReq calls
 * the buffer overloads here once per listed entry, while the byte-array overloads let a single
 * entry be handled on its own.
 */
using System;  
using tsf4g_tdr_csharp;  
  
namespace protocol  
{  
public class CameraChangeData: tsf4g_csharp_interface  
{  
  public CSVector3s stLookface;
  public UInt32 dwChangeTime;
  public static readonly UInt32 BASEVERSION = 1;
  public static readonly UInt32 CURRVERSION = 1;
  public CameraChangeData()
  {
      // stLookface is created up front because pack and unpack call its methods directly, with no
      // null check.
      stLookface = new CSVector3s();
  }

  public TdrError.ErrorType construct()
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
  return ret;
  }

  public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
  {
    // Invalid buffer arguments are rejected before a TdrWriteBuf is created.
    if(buffer == null || ((buffer.GetLength(0) ==0 || size > buffer.GetLength(0))))
    {
	    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    }

      TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
      TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
      if(ret == TdrError.ErrorType.TDR_NO_ERROR)
      {
      buffer = destBuf.getBeginPtr();
      usedSize = destBuf.getUsedSize();
      }

    return ret;
  }
  public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
      // The clamped cutVer, always 1 here, is what stLookface receives, not the caller's original
      // value.
      if( cutVer == 0 || CURRVERSION < cutVer)
      {
          cutVer = CURRVERSION;
      }

      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    // If the vector fails to pack, dwChangeTime is not written and the vector's error is returned
    // unchanged.
    ret = stLookface.pack(ref destBuf, cutVer);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    ret = destBuf.writeUInt32(dwChangeTime);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
      return ret;
  }

  public TdrError.ErrorType unpack(ref byte[] buffer,  int size, ref int usedSize, UInt32 cutVer)
  {
    if(buffer == null || ((buffer.GetLength(0) ==0 || size > buffer.GetLength(0))))
    {
	    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    }

      TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
      TdrError.ErrorType ret = this.unpack (ref srcBuf, cutVer);

      // usedSize reflects the bytes consumed even when unpack returns an error.
      usedSize = srcBuf.getUsedSize();
  return ret;
  }
  public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
      if( cutVer == 0 || CURRVERSION < cutVer)
      {
          cutVer = CURRVERSION;
      }

      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    // The read order must match pack: the vector first, then the time.
    ret = stLookface.unpack(ref srcBuf, cutVer);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    ret = srcBuf.readUInt32(ref dwChangeTime);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    return ret;
  }
};
};  
