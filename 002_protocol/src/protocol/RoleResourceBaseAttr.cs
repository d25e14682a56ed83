/*
 * Six record classes serialize their public fields to and from TDR byte buffers, each in a fixed
 * field order. Each direction has two entry points: a byte-array overload checks the array, wraps
 * it in a TdrWriteBuf or TdrReadBuf and delegates to a buffer overload. The buffer overload clamps
 * the cut version, then handles fields in declaration order and returns at the first error code.
 * RoleResource owns an ActorPhysicalStrengthData and forwards to it, so the child's bytes are its
 * whole encoding. RoleBaseAttr alone has variable-length data: two length-prefixed,
 * zero-terminated byte strings ahead of its fixed-width integers.
 */
using System;
using System.Collections.Generic;using tsf4g_tdr_csharp;
namespace protocol
{
  /// <summary>
  /// Two unsigned 32-bit fields written back to back with no tags or length prefix, 8 bytes per
  /// record; pack and unpack must keep the same order for the reader to stay aligned.
  /// </summary>
  public class GoldBuyInfo : tsf4g_csharp_interface,IPackable,IUnpackable
  {
    public uint dwGoldBuyCount;
    public uint dwGoldLastBuyTime;
    /// <summary>
    /// Both version bounds are 1. The clamp in pack and unpack maps any cutVer to 1 (0 becomes 1, 5
    /// becomes 1), so TDR_ERR_CUTVER_TOO_SMALL cannot be returned while the two values stay equal.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    /// <summary>
    /// Sets nothing and returns TDR_NO_ERROR, so the fields keep their C# defaults of zero until
    /// assigned or unpacked.
    /// </summary>
    public TdrError.ErrorType construct()
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      return iRet;
    }

    public TdrError.ErrorType  pack(
      ref byte[] buffer,
      int size,
      ref int usedSize,
      uint cutVer
      )
    {
      // Rejects a null or empty array, and a size larger than the array; for example, a 16-byte
      // array with size 20 fails here before any buffer object is built.
      if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrWriteBuf writeBuf = new TdrWriteBuf (ref buffer, size);
      TdrError.ErrorType iRet = pack(ref writeBuf, cutVer);
      if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
      {
        // Only on success is the caller's array reference reassigned to the write buffer's begin
        // pointer and usedSize set to the bytes written. On any error code, both ref arguments are
        // left as passed in.
        buffer = writeBuf.getBeginPtr();
        usedSize = writeBuf.getUsedSize();
      }
      return iRet;
    }

    public TdrError.ErrorType pack(
      ref TdrWriteBuf destBuf,
      uint cutVer
      )
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      // A cutVer of 0, or one above CURRVERSION, is replaced by CURRVERSION, so callers can pass 0
      // without knowing the current version.
      if(0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // Each value goes out at its declared width in declaration order; unpack reads the same
      // widths in the same order, so reordering here without reordering there shifts every later
      // field.
      iRet = destBuf.writeUInt32((uint)dwGoldBuyCount);
      // On a write error the method returns at once. Bytes already written stay in the buffer, and
      // the byte-array overload then leaves usedSize unchanged.
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      iRet = destBuf.writeUInt32((uint)dwGoldLastBuyTime);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      return iRet;
    }     //end of pack

    public TdrError.ErrorType unpack(
      ref byte[] buffer,
      int size,
      ref int usedSize,
      uint cutVer
      )
    {
      if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      // The read buffer is built over the same array with size as its bound, after the same null,
      // empty and oversize checks as pack.
      TdrReadBuf readBuf = new TdrReadBuf (ref buffer, size);
      TdrError.ErrorType iRet = unpack(ref readBuf, cutVer);
      // Unlike pack, usedSize is assigned even when unpacking fails, so it reflects the read
      // buffer's position at the point the error was returned.
      usedSize = readBuf.getUsedSize();
      return iRet;
    }
    public TdrError.ErrorType unpack(
      ref TdrReadBuf srcBuf,
      uint cutVer
      )
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      if(0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // Reads overwrite the fields in place. If the second read fails, dwGoldBuyCount already
      // holds the new value while dwGoldLastBuyTime keeps its old one.
      iRet=srcBuf.readUInt32(ref dwGoldBuyCount);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      iRet=srcBuf.readUInt32(ref dwGoldLastBuyTime);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      return iRet;
    }//end of unpack
  } // public class GoldBuyInfo
}

namespace protocol
{
  /// <summary>
  /// A signed byte followed by an unsigned 32-bit value, 5 bytes per record, written and read in
  /// that order.
  /// </summary>
  public class ActorPhysicalStrengthData : tsf4g_csharp_interface,IPackable,IUnpackable
  {
    public sbyte chPhysicalStrengthNum;
    public uint dwNextCompleteTime;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public TdrError.ErrorType construct()
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      return iRet;
    }

    public TdrError.ErrorType  pack(
      ref byte[] buffer,
      int size,
      ref int usedSize,
      uint cutVer
      )
    {
      if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrWriteBuf writeBuf = new TdrWriteBuf (ref buffer, size);
      TdrError.ErrorType iRet = pack(ref writeBuf, cutVer);
      if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
      {
        // Same success-only update of buffer and usedSize as the other byte-array pack overloads;
        // with the 5-byte layout, a successful pack into a fresh buffer leaves usedSize at 5.
        buffer = writeBuf.getBeginPtr();
        usedSize = writeBuf.getUsedSize();
      }
      return iRet;
    }

    public TdrError.ErrorType pack(
      ref TdrWriteBuf destBuf,
      uint cutVer
      )
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      if(0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // The field is written as one signed byte, so it holds -128 to 127.
      iRet = destBuf.writeInt8((sbyte)chPhysicalStrengthNum);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      iRet = destBuf.writeUInt32((uint)dwNextCompleteTime);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      return iRet;
    }     //end of pack

    public TdrError.ErrorType unpack(
      ref byte[] buffer,
      int size,
      ref int usedSize,
      uint cutVer
      )
    {
      if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf readBuf = new TdrReadBuf (ref buffer, size);
      TdrError.ErrorType iRet = unpack(ref readBuf, cutVer);
      usedSize = readBuf.getUsedSize();
      return iRet;
    }
    public TdrError.ErrorType unpack(
      ref TdrReadBuf srcBuf,
      uint cutVer
      )
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      if(0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // Read order mirrors pack, one byte then four; swapping them would misread both fields.
      iRet=srcBuf.readInt8(ref chPhysicalStrengthNum);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      iRet=srcBuf.readUInt32(ref dwNextCompleteTime);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      return iRet;
    }//end of unpack
  } // public class ActorPhysicalStrengthData
}

namespace protocol
{
  /// <summary>
  /// Wraps a single ActorPhysicalStrengthData and adds no bytes of its own, so its encoding is
  /// exactly the child's 5 bytes.
  /// </summary>
  public class RoleResource : tsf4g_csharp_interface,IPackable,IUnpackable
  {
    public ActorPhysicalStrengthData stPhysicalStrengthData;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public RoleResource()
    {
      // The child is allocated here so pack and unpack can call into it directly; if the field is
      // later set to null, both would throw a NullReferenceException on the forwarding call.
      stPhysicalStrengthData = new ActorPhysicalStrengthData();
    }
    /// <summary>
    /// Leaves stPhysicalStrengthData as the constructor made it and returns TDR_NO_ERROR without
    /// any further setup.
    /// </summary>
    public TdrError.ErrorType construct()
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      return iRet;
    }

    public TdrError.ErrorType  pack(
      ref byte[] buffer,
      int size,
      ref int usedSize,
      uint cutVer
      )
    {
      if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrWriteBuf writeBuf = new TdrWriteBuf (ref buffer, size);
      TdrError.ErrorType iRet = pack(ref writeBuf, cutVer);
      if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
      {
        buffer = writeBuf.getBeginPtr();
        usedSize = writeBuf.getUsedSize();
      }
      return iRet;
    }

    public TdrError.ErrorType pack(
      ref TdrWriteBuf destBuf,
      uint cutVer
      )
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      if(0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // The clamped cutVer is passed down, so the child receives CURRVERSION rather than a
      // caller's 0, and the child's error code is returned unchanged.
      iRet = this.stPhysicalStrengthData.pack(ref destBuf, cutVer);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      return iRet;
    }     //end of pack

    public TdrError.ErrorType unpack(
      ref byte[] buffer,
      int size,
      ref int usedSize,
      uint cutVer
      )
    {
      if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf readBuf = new TdrReadBuf (ref buffer, size);
      TdrError.ErrorType iRet = unpack(ref readBuf, cutVer);
      usedSize = readBuf.getUsedSize();
      return iRet;
    }
    public TdrError.ErrorType unpack(
      ref TdrReadBuf srcBuf,
      uint cutVer
      )
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      if(0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // The child reads from the shared buffer's current position; if it fails partway, the
      // child's first field may already be updated.
      iRet = this.stPhysicalStrengthData.unpack(ref srcBuf, cutVer);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      return iRet;
    }//end of unpack
  } // public class RoleResource
}

namespace protocol
{
  /// <summary>
  /// Three signed 32-bit values written in declaration order, 12 bytes per record.
  /// </summary>
  public class MouseData : tsf4g_csharp_interface,IPackable,IUnpackable
  {
    public int iHitTimes;
    public int iDeadTimes;
    public int iLastFreshTime;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public TdrError.ErrorType construct()
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      return iRet;
    }

    public TdrError.ErrorType  pack(
      ref byte[] buffer,
      int size,
      ref int usedSize,
      uint cutVer
      )
    {
      if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrWriteBuf writeBuf = new TdrWriteBuf (ref buffer, size);
      TdrError.ErrorType iRet = pack(ref writeBuf, cutVer);
      if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
      {
        buffer = writeBuf.getBeginPtr();
        usedSize = writeBuf.getUsedSize();
      }
      return iRet;
    }

    public TdrError.ErrorType pack(
      ref TdrWriteBuf destBuf,
      uint cutVer
      )
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      if(0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // Written as signed 32-bit values, so negative numbers round-trip unchanged through unpack.
      iRet = destBuf.writeInt32((int)iHitTimes);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      iRet = destBuf.writeInt32((int)iDeadTimes);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      iRet = destBuf.writeInt32((int)iLastFreshTime);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      return iRet;
    }     //end of pack

    public TdrError.ErrorType unpack(
      ref byte[] buffer,
      int size,
      ref int usedSize,
      uint cutVer
      )
    {
      if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrReadBuf readBuf = new TdrReadBuf (ref buffer, size);
      TdrError.ErrorType iRet = unpack(ref readBuf, cutVer);
      usedSize = readBuf.getUsedSize();
      return iRet;
    }
    public TdrError.ErrorType unpack(
      ref TdrReadBuf srcBuf,
      uint cutVer
      )
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      if(0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // Each failed read returns at once; fields after the failing one keep whatever values they
      // held before the call.
      iRet=srcBuf.readInt32(ref iHitTimes);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      iRet=srcBuf.readInt32(ref iDeadTimes);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      iRet=srcBuf.readInt32(ref iLastFreshTime);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      return iRet;
    }//end of unpack
  } // public class MouseData
}

namespace protocol
{
  /// <summary>
  /// Encodes two strings, each as a 4-byte count followed by that many bytes ending in zero. A
  /// fixed 33-byte tail follows: seven int32 values, one int8 and a last int32. With both strings
  /// empty, a record takes 4 + 1 + 4 + 1 + 33 = 43 bytes.
  /// </summary>
  public class RoleBaseAttr : tsf4g_csharp_interface,IPackable,IUnpackable
  {
    /// <summary>
    /// Treated as a zero-terminated byte string. Pack refuses content of 32 bytes or more, and
    /// unpack accepts a count of 1 to 32 that includes the terminator.
    /// </summary>
    public byte[] szName;
    /// <summary>
    /// Same string form as szName with a 256-byte limit: at most 255 content bytes plus the
    /// terminator.
    /// </summary>
    public byte[] szHeadImgUrl;
    public int iCreateTime;
    public int iFightCapacity;
    public int iRank;
    public int iCredit;
    public int iHighestCreditInBattle;
    public int iWeekHighestCreditInBattle;
    public int iLastFreshDebrisTime;
    public sbyte chRefuseBoxFlag;
    public int a;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    /// <summary>
    /// These bounds are used by unpack only; pack tests the literals 32 and 256, and the
    /// constructor allocates those sizes, so a change to a limit must be made in all three places.
    /// </summary>
    public static readonly uint LENGTH_szName = 32;
    public static readonly uint LENGTH_szHeadImgUrl = 256;
    public RoleBaseAttr()
    {
      // Both arrays start at their full limit, so unpack, which allocates only when a count
      // exceeds the current length, reuses them for every count it accepts.
      szName = new byte[32];
      szHeadImgUrl = new byte[256];
    }
    public TdrError.ErrorType construct()
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      return iRet;
    }

    public TdrError.ErrorType  pack(
      ref byte[] buffer,
      int size,
      ref int usedSize,
      uint cutVer
      )
    {
      if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      // The caller supplies the array and its usable size; a string record needs at least 43 bytes
      // of room to pack successfully.
      TdrWriteBuf writeBuf = new TdrWriteBuf (ref buffer, size);
      TdrError.ErrorType iRet = pack(ref writeBuf, cutVer);
      if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
      {
        buffer = writeBuf.getBeginPtr();
        usedSize = writeBuf.getUsedSize();
      }
      return iRet;
    }

    public TdrError.ErrorType pack(
      ref TdrWriteBuf destBuf,
      uint cutVer
      )
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      if(0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // need to pre-write count;
      int szNameBeginPos = destBuf.getUsedSize();
      // Four bytes are skipped at szNameBeginPos because the count is known only after the content
      // and terminator are written; the count is then back-filled into that slot.
      iRet = destBuf.reserve (TdrTypeUtil.SIZEOF_UINT32);
      if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      int szNameOriginPos = destBuf.getUsedSize();
      // The cstrlen result must stay below 32 so that content plus the added terminator is at most
      // 32 bytes, the largest count unpack accepts.
      int szNameLen = TdrTypeUtil.cstrlen (this.szName);
      if (szNameLen >= 32)
      {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
      }

      // Only szNameLen bytes of the array are written; bytes in the array after that length are
      // not sent.
      iRet = destBuf.writeCString (this.szName, szNameLen);
      if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // The terminator is written as a separate byte, so the wire string ends in zero whether or
      // not the array has a zero right after its content.
      byte scstrTerm = 0;
      iRet = destBuf.writeUInt8 (scstrTerm);
      if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      int currentPos = destBuf.getUsedSize();
      // The count includes the terminator. For a 3-byte name it is 3 + 1 = 4, which is written
      // back at szNameBeginPos, so the name occupies 4 + 4 = 8 bytes.
      int szNameLen1 = currentPos - szNameOriginPos;

      iRet = destBuf.writeUInt32 ((uint)szNameLen1, szNameBeginPos);
      if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // need to pre-write count;
      int szHeadImgUrlBeginPos = destBuf.getUsedSize();
      // The URL uses the same reserve, write, terminate and back-fill steps as the name, with
      // content limited to 255 bytes.
      iRet = destBuf.reserve (TdrTypeUtil.SIZEOF_UINT32);
      if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      int szHeadImgUrlOriginPos = destBuf.getUsedSize();
      int szHeadImgUrlLen = TdrTypeUtil.cstrlen (this.szHeadImgUrl);
      if (szHeadImgUrlLen >= 256)
      {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
      }

      iRet = destBuf.writeCString (this.szHeadImgUrl, szHeadImgUrlLen);
      if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      scstrTerm = 0;
      iRet = destBuf.writeUInt8 (scstrTerm);
      if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      int currentPos1 = destBuf.getUsedSize();
      // For an empty URL this is 0 + 1 = 1, so the URL costs 5 bytes: the 4-byte count plus the
      // terminator.
      int szHeadImgUrlLen1 = currentPos1 - szHeadImgUrlOriginPos;

      iRet = destBuf.writeUInt32 ((uint)szHeadImgUrlLen1, szHeadImgUrlBeginPos);
      if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // The fixed-width tail starts here, and these nine writes must stay in the same order as the
      // reads in unpack.
      iRet = destBuf.writeInt32((int)iCreateTime);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      iRet = destBuf.writeInt32((int)iFightCapacity);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      iRet = destBuf.writeInt32((int)iRank);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      iRet = destBuf.writeInt32((int)iCredit);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      iRet = destBuf.writeInt32((int)iHighestCreditInBattle);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      iRet = destBuf.writeInt32((int)iWeekHighestCreditInBattle);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      iRet = destBuf.writeInt32((int)iLastFreshDebrisTime);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      // The flag is the tail's only single-byte value, so the int32 written after it starts at an
      // odd offset from the tail's start.
      iRet = destBuf.writeInt8((sbyte)chRefuseBoxFlag);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      iRet = destBuf.writeInt32((int)a);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      return iRet;
    }     //end of pack

    public TdrError.ErrorType unpack(
      ref byte[] buffer,
      int size,
      ref int usedSize,
      uint cutVer
      )
    {
      if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      // As in the other classes, the byte-array overload only validates and wraps; all string
      // checks are in the buffer overload.
      TdrReadBuf readBuf = new TdrReadBuf (ref buffer, size);
      TdrError.ErrorType iRet = unpack(ref readBuf, cutVer);
      usedSize = readBuf.getUsedSize();
      return iRet;
    }
    public TdrError.ErrorType unpack(
      ref TdrReadBuf srcBuf,
      uint cutVer
      )
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      if(0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }


      // Reads the count that pack back-filled. It includes the terminator, so with the checks
      // below only 1 to 32 is accepted.
      uint szNameCount = 0;
      iRet = srcBuf.readUInt32 (ref szNameCount);
      if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // A count larger than the bytes left fails before any allocation or string read, so a
      // corrupt count does not trigger a large allocation.
      if (szNameCount > srcBuf.getLeftSize())
      {
        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
      }

      // The array is replaced only when the count exceeds its current length and stays within
      // LENGTH_szName. For example, a count of 20 into a 10-byte array allocates a new 20-byte
      // array, and a count of 40 returns TDR_ERR_STR_LEN_TOO_BIG.
      if (szNameCount > this.szName.GetLength(0))
      {
        if (szNameCount <= LENGTH_szName)
        {
          this.szName = new byte[(int)szNameCount];
      
        }
        else
        {
          return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
      }
      // A count of 0 is refused because a valid string carries at least its terminator; this also
      // keeps the index count - 1 below from going negative.
      if (1 > szNameCount)
      {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
      }

      iRet = srcBuf.readCString (ref this.szName, (int)szNameCount);
      if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // The last byte read must be the zero that pack appends; for example, a count of 4 over the
      // bytes B, o, b, x fails here.
      if ((sbyte)this.szName[((int)szNameCount - 1)] != 0)
      {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
      }
   
      // The count must equal cstrlen + 1. If cstrlen stops at the first zero, this rejects an
      // early zero: bytes B, 0, b, 0 with count 4 give 1 + 1 = 2, not 4.
      int szNameLen = TdrTypeUtil.cstrlen (this.szName) + 1;
      if ((int)szNameCount != szNameLen)
      {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
      }

      // The URL goes through the same checks as the name, bounded by LENGTH_szHeadImgUrl instead
      // of LENGTH_szName.
      uint szHeadImgUrlCount = 0;
      iRet = srcBuf.readUInt32 (ref szHeadImgUrlCount);
      if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      if (szHeadImgUrlCount > srcBuf.getLeftSize())
      {
        return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
      }

      // A count of 300 returns TDR_ERR_STR_LEN_TOO_BIG even if 300 bytes remain in the buffer.
      if (szHeadImgUrlCount > this.szHeadImgUrl.GetLength(0))
      {
        if (szHeadImgUrlCount <= LENGTH_szHeadImgUrl)
        {
          this.szHeadImgUrl = new byte[(int)szHeadImgUrlCount];
      
        }
        else
        {
          return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
      }
      if (1 > szHeadImgUrlCount)
      {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
      }

      iRet = srcBuf.readCString (ref this.szHeadImgUrl, (int)szHeadImgUrlCount);
      if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
      {
        return iRet;
      }

      // As with the name, a URL whose last counted byte is not zero fails with
      // TDR_ERR_STR_LEN_CONFLICT.
      if ((sbyte)this.szHeadImgUrl[((int)szHeadImgUrlCount - 1)] != 0)
      {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
      }
   
      // As with the name, a zero before the last counted byte makes this comparison fail.
      int szHeadImgUrlLen = TdrTypeUtil.cstrlen (this.szHeadImgUrl) + 1;
      if ((int)szHeadImgUrlCount != szHeadImgUrlLen)
      {
        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
      }

      // The fixed tail is read in pack's order. A failure partway leaves both strings and the
      // earlier integers updated and the later fields unchanged.
      iRet=srcBuf.readInt32(ref iCreateTime);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      iRet=srcBuf.readInt32(ref iFightCapacity);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      iRet=srcBuf.readInt32(ref iRank);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      iRet=srcBuf.readInt32(ref iCredit);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      iRet=srcBuf.readInt32(ref iHighestCreditInBattle);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      iRet=srcBuf.readInt32(ref iWeekHighestCreditInBattle);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      iRet=srcBuf.readInt32(ref iLastFreshDebrisTime);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      iRet=srcBuf.readInt8(ref chRefuseBoxFlag);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      iRet=srcBuf.readInt32(ref a);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      return iRet;
    }//end of unpack
  } // public class RoleBaseAttr
}

namespace protocol
{
  /// <summary>
  /// An unsigned 64-bit value followed by an unsigned 32-bit value, 12 bytes per record.
  /// </summary>
  public class SendVigorRecord : tsf4g_csharp_interface,IPackable,IUnpackable
  {
    public UInt64 ullFriendGID;
    public uint dwSendTime;
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public TdrError.ErrorType construct()
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      return iRet;
    }

    public TdrError.ErrorType  pack(
      ref byte[] buffer,
      int size,
      ref int usedSize,
      uint cutVer
      )
    {
      if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      TdrWriteBuf writeBuf = new TdrWriteBuf (ref buffer, size);
      TdrError.ErrorType iRet = pack(ref writeBuf, cutVer);
      if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
      {
        buffer = writeBuf.getBeginPtr();
        usedSize = writeBuf.getUsedSize();
      }
      return iRet;
    }

    public TdrError.ErrorType pack(
      ref TdrWriteBuf destBuf,
      uint cutVer
      )
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      if(0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // The casts match the fields' own types, so the values are written as stored: 8 bytes, then
      // 4.
      iRet = destBuf.writeUInt64((UInt64)ullFriendGID);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      iRet = destBuf.writeUInt32((uint)dwSendTime);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet ) 
      {
        return iRet;
      }

      return iRet;
    }     //end of pack

    public TdrError.ErrorType unpack(
      ref byte[] buffer,
      int size,
      ref int usedSize,
      uint cutVer
      )
    {
      if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
      {
        return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
      }
      // The same validation and wrapping as the other unpack overloads; usedSize is set whether or
      // not the inner unpack succeeds.
      TdrReadBuf readBuf = new TdrReadBuf (ref buffer, size);
      TdrError.ErrorType iRet = unpack(ref readBuf, cutVer);
      usedSize = readBuf.getUsedSize();
      return iRet;
    }
    public TdrError.ErrorType unpack(
      ref TdrReadBuf srcBuf,
      uint cutVer
      )
    {
      TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

      if(0 == cutVer || CURRVERSION < cutVer)
      {
        cutVer = CURRVERSION;
      }
      if(BASEVERSION > cutVer)
      {
        return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
      }

      // Reads back in pack's order, 8 bytes then 4. If the second read fails, ullFriendGID already
      // holds the new value while dwSendTime keeps its old one.
      iRet=srcBuf.readUInt64(ref ullFriendGID);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      iRet=srcBuf.readUInt32(ref dwSendTime);
      if( TdrError.ErrorType.TDR_NO_ERROR != iRet )
      {
        return iRet;
      }

      return iRet;
    }//end of unpack
  } // public class SendVigorRecord
}
