/*
 * Encodes and decodes a single signed byte flag, chIsStartTalking, through the tdr write and read
 * buffers. The byte-array overloads validate the caller's buffer, wrap it and delegate to the
 * buffer overloads, which clamp the version and then write or read the one value.
 */
using System;  
using tsf4g_tdr_csharp;  
  
namespace protocol  
{  
public class CSMatchChangeVoipStateReq: tsf4g_csharp_interface  
{  
  public sbyte chIsStartTalking;
  public static readonly UInt32 BASEVERSION = 1;
  public static readonly UInt32 CURRVERSION = 1;
  public TdrError.ErrorType construct()
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
  return ret;
  }

  public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
  {
    // A buffer that is null, empty, or shorter than size is rejected before it is wrapped.
    if(buffer == null || ((buffer.GetLength(0) ==0 || size > buffer.GetLength(0))))
    {
	    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    }

      TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
      TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
      if(ret == TdrError.ErrorType.TDR_NO_ERROR)
      {
      // The caller's buffer reference and usedSize are refreshed only when packing succeeds.
      buffer = destBuf.getBeginPtr();
      usedSize = destBuf.getUsedSize();
      }

    return ret;
  }
  public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
      // With BASEVERSION and CURRVERSION both 1, a cutVer of 0 or any larger value becomes 1, so
      // the too-small check below cannot fail here.
      if( cutVer == 0 || CURRVERSION < cutVer)
      {
          cutVer = CURRVERSION;
      }

      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    ret = destBuf.writeInt8(chIsStartTalking);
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

      // usedSize is reported even when unpack fails.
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

    // The value is taken as-is; nothing restricts it to 0 or 1.
    ret = srcBuf.readInt8(ref chIsStartTalking);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    return ret;
  }
};
};  
