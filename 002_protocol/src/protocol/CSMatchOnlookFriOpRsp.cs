/*
 * Encodes and decodes a reply whose first field is a length-prefixed, NUL-terminated string of up
 * to 128 bytes. It is followed by a server id, a 64-bit room id, a room type and two fields added
 * in versions 473 and 621. Pack reserves a 4-byte slot, writes the string and its terminator, then
 * fills the slot with the number of bytes written. Unpack reads that length, checks it against the
 * remaining input and the 128-byte limit, reads the string and verifies that its terminator sits
 * exactly at the stated end. Fields newer than the clamped cutVer are skipped when packing and
 * zeroed when unpacking.
 */
using System;  
using tsf4g_tdr_csharp;  
  
namespace protocol  
{  
public class CSMatchOnlookFriOpRsp: tsf4g_csharp_interface  
{  
  public byte[] szPvpSvrUrl;
  public int iPvpSvrId;
  public ulong ullRoomID;
  public int iRoomType;
  public byte bJustTestReach;
  public int iMatchSubType;
  public static readonly UInt32 BASEVERSION = 1;
  public static readonly UInt32 CURRVERSION = 621;
  public static readonly UInt32 VERSION_bJustTestReach = 473;
  public static readonly UInt32 VERSION_iMatchSubType = 621;
  /// <summary>
  /// Upper bound on the string's encoded length including its terminator; the constructor allocates
  /// this many bytes.
  /// </summary>
  public static readonly UInt32 LENGTH_szPvpSvrUrl = 128;
  public CSMatchOnlookFriOpRsp()
  {
      szPvpSvrUrl = new byte[128];
  }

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
      if( cutVer == 0 || CURRVERSION < cutVer)
      {
          cutVer = CURRVERSION;
      }

      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

    // Remembers where the length prefix goes so it can be patched once the string has been
    // written.
    int usedSizeOfcstrlen = destBuf.getUsedSize();
    ret = destBuf.reserve(4);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
         return ret;
    }
    int usedSize_szPvpSvrUrl = destBuf.getUsedSize();
    int cstrlenOfszPvpSvrUrl = TdrTypeUtil.cstrlen(szPvpSvrUrl);
    // The terminator must fit inside the 128-byte field, so at most 127 string bytes are accepted.
    if(cstrlenOfszPvpSvrUrl >= 128)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
    }
    ret = destBuf.writeCString(szPvpSvrUrl, cstrlenOfszPvpSvrUrl);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    //write '\0'
    ret = destBuf.writeUInt8(0);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    // The stored length counts the terminator: a 10-character string gives 11, which is written
    // back at the reserved offset.
    UInt32 selectedByOtherVar_length_szPvpSvrUrl = (UInt32)((UInt32)destBuf.getUsedSize() - usedSize_szPvpSvrUrl);
    ret =  destBuf.writeUInt32((UInt32)selectedByOtherVar_length_szPvpSvrUrl, usedSizeOfcstrlen);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }

    ret = destBuf.writeInt32(iPvpSvrId);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    ret = destBuf.writeUInt64(ullRoomID);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    ret = destBuf.writeInt32(iRoomType);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    // Version-gated fields follow the fixed ones in version order; a cutVer of 500 writes
    // bJustTestReach but not iMatchSubType.
    if(VERSION_bJustTestReach <= cutVer)
    {
    ret = destBuf.writeUInt8(bJustTestReach);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
  }
    if(VERSION_iMatchSubType <= cutVer)
    {
    ret = destBuf.writeInt32(iMatchSubType);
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

    UInt32 selectedByOtherVar_length_szPvpSvrUrl = 0;
    ret = srcBuf.readUInt32(ref selectedByOtherVar_length_szPvpSvrUrl);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    // Fails before allocating or copying if the declared length exceeds the unread input.
    if((int)selectedByOtherVar_length_szPvpSvrUrl > srcBuf.getLeftSize())
    {
       return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
    }
    // The array grows only when the incoming length exceeds it and stays within 128; an existing
    // array that is large enough is reused as is.
    if((int)selectedByOtherVar_length_szPvpSvrUrl > (int)szPvpSvrUrl.GetLength(0))
    {
          if((int)selectedByOtherVar_length_szPvpSvrUrl <= LENGTH_szPvpSvrUrl)
          {
            szPvpSvrUrl = new byte[selectedByOtherVar_length_szPvpSvrUrl];
          }
          else
          {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
          }
    }
    // The terminator check below needs at least one byte, so a zero length is rejected here.
    if(selectedByOtherVar_length_szPvpSvrUrl < 1)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
    }
    ret = srcBuf.readCString(ref szPvpSvrUrl, (int)selectedByOtherVar_length_szPvpSvrUrl);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    //check last char '\0'
    if(szPvpSvrUrl[selectedByOtherVar_length_szPvpSvrUrl - 1] != 0)
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }
    // Together with the last-byte check above, this requires the only zero byte to be the final
    // one: for a length of 11, bytes 0..9 must be non-zero and byte 10 zero, otherwise
    // TDR_ERR_STR_LEN_CONFLICT.
    int iStrLenOfszPvpSvrUrl = TdrTypeUtil.cstrlen(szPvpSvrUrl);
    if(selectedByOtherVar_length_szPvpSvrUrl != (UInt32)(iStrLenOfszPvpSvrUrl + 1))
    {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
    }

    ret = srcBuf.readInt32(ref iPvpSvrId);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    ret = srcBuf.readUInt64(ref ullRoomID);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    ret = srcBuf.readInt32(ref iRoomType);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
    if(VERSION_bJustTestReach <= cutVer)
    {
    ret = srcBuf.readUInt8(ref bJustTestReach);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
  }
    else
    {
        // Absent fields are reset to zero so a reused object does not keep values from an earlier
        // decode at a newer version.
        bJustTestReach = (byte)0;
    }
    if(VERSION_iMatchSubType <= cutVer)
    {
    ret = srcBuf.readInt32(ref iMatchSubType);
    if(ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
        return ret;
    }
  }
    else
    {
        iMatchSubType = 0;
    }
    return ret;
  }
};
};  
