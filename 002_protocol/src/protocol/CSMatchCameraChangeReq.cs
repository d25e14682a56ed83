/*
 * Serializes a request carrying a counted list of camera change records to and from the tdr binary
 * format. The byte-array pack and unpack overloads wrap the caller's buffer in a TdrWriteBuf or
 * TdrReadBuf and delegate to the buffer overloads. Those overloads write or read a 32-bit count
 * followed by that many CameraChangeData entries, each handled by the entry's own pack or unpack.
 * The count is bounded to 0..60 in both directions, and unpack replaces astDataList with an array
 * sized exactly to the received count.
 */
using System;  
using tsf4g_tdr_csharp;  
  
namespace protocol  
{  
public class CSMatchCameraChangeReq: tsf4g_csharp_interface  
{  
  public int iDataCount;
  public CameraChangeData[] astDataList;
  public static readonly UInt32 BASEVERSION = 1;
  public static readonly UInt32 CURRVERSION = 1;
  public CSMatchCameraChangeReq()
  {
      // Preallocates all 60 slots, each with a fresh CameraChangeData, so a caller can fill
      // entries and set iDataCount without allocating; unpack later replaces this array.
      astDataList = new CameraChangeData[60];
      for(int i = 0; i < 60; ++i)
      {
        astDataList[i] = new CameraChangeData();
      }
  }

  public TdrError.ErrorType construct()
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
  return ret;
  }

  public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
  {
    // Rejects a null or empty buffer, or a size larger than the array, before any writing happens.
    if(buffer == null || ((buffer.GetLength(0) ==0 || size > buffer.GetLength(0))))
    {
	    return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
    }

      TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
      TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);
      if(ret == TdrError.ErrorType.TDR_NO_ERROR)
      {
      // buffer and usedSize are assigned only on success; on failure usedSize keeps whatever value
      // the caller passed in.
      buffer = destBuf.getBeginPtr();
      usedSize = destBuf.getUsedSize();
      }

    return ret;
  }
  public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
      // A cutVer of 0 or above CURRVERSION is clamped to CURRVERSION, so with both constants at 1
      // every call encodes version 1.
      if( cutVer == 0 || CURRVERSION < cutVer)
      {
          cutVer = CURRVERSION;
      }

      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    // The count is written before it is validated, so when it is negative or over 60 the buffer
    // already holds it when the error returns.
    ret = destBuf.writeInt32(iDataCount);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }

    if(iDataCount < 0)
    {
        return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }
    if(iDataCount > 60)
    {
        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }
    // Catches iDataCount exceeding the array, for example after unpack shrank astDataList to 3
    // entries and the count was then raised to 5.
    if(astDataList.Length < iDataCount)
    {
        return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
    }
    for(int i = 0; i < iDataCount; ++i)
    {
       ret = astDataList[i].pack(ref destBuf, cutVer);
       if(ret != TdrError.ErrorType.TDR_NO_ERROR)
       {
            return ret;
       }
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

      // usedSize is set even when unpack fails, reporting how far reading got.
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

    ret = srcBuf.readInt32(ref iDataCount);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    if(iDataCount < 0)
    {
        return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }
    if(iDataCount > 60)
    {
        return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }
    // Reallocating to exactly iDataCount entries means a received count of 0 leaves an empty array
    // rather than the 60 slots from the constructor.
    astDataList = new CameraChangeData[iDataCount];
    for( int i = 0; i < this.iDataCount; i++)
    {
      astDataList[i] = new CameraChangeData();
    }
    for(int i = 0; i < iDataCount; ++i)
    {
       // Entries are unpacked in order; after the first failure the remaining slots stay
       // default-constructed.
       ret = astDataList[i].unpack(ref srcBuf, cutVer);
       if(ret != TdrError.ErrorType.TDR_NO_ERROR)
       {
            return ret;
       }
    }
    return ret;
  }
};
};  
