/*
 * Encodes and decodes a request made of two 64-bit unsigned identifiers, written and read in a
 * fixed order with no version-dependent fields. The byte-array overloads check and wrap the
 * caller's buffer and hand it to the buffer overloads. Those overloads clamp cutVer to CURRVERSION
 * and then move the two values.
 */
using System;  
using tsf4g_tdr_csharp;  
  
namespace protocol  
{  
public class CSMatchOnlookFriOpReq: tsf4g_csharp_interface  
{  
  public ulong ullOnlookerRoleID;
  public ulong ullRealPlayerID;
  public static readonly UInt32 BASEVERSION = 1;
  public static readonly UInt32 CURRVERSION = 1;
  public TdrError.ErrorType construct()
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
  return ret;
  }

  public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
  {
    // Null, empty, or undersized buffers yield TDR_ERR_INVALID_BUFFER_PARAMETER before any write.
    if(buffer == null || ((buffer.GetLength(0) ==0 || size > buffer.GetLength(0))))
    {
	    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    }

      TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
      TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
      if(ret == TdrError.ErrorType.TDR_NO_ERROR)
      {
      // The buffer reference and usedSize are assigned only when packing succeeds.
      buffer = destBuf.getBeginPtr();
      usedSize = destBuf.getUsedSize();
      }

    return ret;
  }
  public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
      // Since both version constants are 1, every cutVer resolves to 1 and the BASEVERSION check
      // never fails.
      if( cutVer == 0 || CURRVERSION < cutVer)
      {
          cutVer = CURRVERSION;
      }

      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    // ullOnlookerRoleID precedes ullRealPlayerID, and unpack reads them in the same order;
    // changing the order on one side only would exchange the two identifiers.
    ret = destBuf.writeUInt64(ullOnlookerRoleID);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    ret = destBuf.writeUInt64(ullRealPlayerID);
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

      // usedSize is assigned whatever the result, so after a failed read it shows how many bytes
      // were consumed.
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

    ret = srcBuf.readUInt64(ref ullOnlookerRoleID);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    ret = srcBuf.readUInt64(ref ullRealPlayerID);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    return ret;
  }
};
};  
