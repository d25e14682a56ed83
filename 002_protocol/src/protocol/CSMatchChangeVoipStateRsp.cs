/*
 * Encodes and decodes a reply holding a 16-bit speaker value and two 32-bit second counts, where
 * the last count exists only from version 467 on. Both pack and unpack clamp the requested version
 * to CURRVERSION. They include iCoolDownTimeSecs only when that clamped version reaches
 * VERSION_iCoolDownTimeSecs. The byte-array overloads check and wrap the caller's buffer and
 * delegate to the TdrWriteBuf and TdrReadBuf overloads.
 */
using System;  
using tsf4g_tdr_csharp;  
  
namespace protocol  
{  
public class CSMatchChangeVoipStateRsp: tsf4g_csharp_interface  
{  
  public UInt16 wCurrSpeaker;
  public int iSpeakTimeSecs;
  public int iCoolDownTimeSecs;
  public static readonly UInt32 BASEVERSION = 1;
  /// <summary>
  /// CURRVERSION equals the version of the newest field, so a cutVer of 0 encodes all three fields.
  /// </summary>
  public static readonly UInt32 CURRVERSION = 467;
  public static readonly UInt32 VERSION_iCoolDownTimeSecs = 467;
  public TdrError.ErrorType construct()
  {
    TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
  return ret;
  }

  public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
  {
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
      // For example cutVer 300 stays 300 and omits the cooldown field, while cutVer 0 or 1000
      // becomes 467 and includes it.
      if( cutVer == 0 || CURRVERSION < cutVer)
      {
          cutVer = CURRVERSION;
      }

      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    ret = destBuf.writeUInt16(wCurrSpeaker);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    ret = destBuf.writeInt32(iSpeakTimeSecs);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    // The version-gated field is written after the fixed fields, matching the order in which
    // unpack reads them.
    if(VERSION_iCoolDownTimeSecs <= cutVer)
    {
    ret = destBuf.writeInt32(iCoolDownTimeSecs);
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

    ret = srcBuf.readUInt16(ref wCurrSpeaker);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    ret = srcBuf.readInt32(ref iSpeakTimeSecs);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    // Reader and writer must use the same cutVer: if unpack gets a lower version than the sender
    // used, the trailing cooldown value is left unread in the buffer.
    if(VERSION_iCoolDownTimeSecs <= cutVer)
    {
    ret = srcBuf.readInt32(ref iCoolDownTimeSecs);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
  }
    else
    {
        // When the field is absent for the decoded version it is reset to 0 rather than keeping a
        // value from an earlier decode.
        iCoolDownTimeSecs = 0;
    }
    return ret;
  }
};
};  
