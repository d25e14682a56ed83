/*
 * Converts a fixed-size response record of five numeric fields to and from bytes with the TDR
 * buffer types; it has no nested list and no constructor. The byte-array overloads check the array
 * and size and wrap them in a buffer object. The buffer overloads write or read iEno, iTarget,
 * chPart, wLevel and iCombatScore in that order, stopping at the first failing call. Pack and
 * unpack must keep this order for a record to round-trip.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSWeaponPartLevelUpRsp: tsf4g_csharp_interface, IPackable, IUnpackable
{
public static readonly uint BASEVERSION = 1;
public static readonly uint CURRVERSION = 1;
public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
{
TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
return ret;
}
public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
{

// A null or empty array, or a size beyond the array's length, is refused before any buffer object
// is made.
if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
{
 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
}

TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);

// buffer and usedSize are updated only when packing succeeded.
if (TdrError.ErrorType.TDR_NO_ERROR == ret)
{
  buffer = destBuf.getBeginPtr();
  usedSize = destBuf.getUsedSize();
}

return ret;
}
public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer) 
{
    tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

    // A cutVer of 0 or greater than CURRVERSION is treated as CURRVERSION, which is 1.
    if (0 == cutVer || CURRVERSION < cutVer)
    {
        cutVer = CURRVERSION;
    }

    if (BASEVERSION > cutVer)
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }


    // Each record takes 4+4+1+2+4 = 15 bytes, with chPart as one signed byte and wLevel as two
    // unsigned bytes.
    ret = destBuf.writeInt32((Int32)this.iEno);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeInt32((Int32)this.iTarget);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeInt8((SByte)this.chPart);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeUInt16((UInt16)this.wLevel);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeInt32((Int32)this.iCombatScore);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }


return ret;
}
public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
{

if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
{
	return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
}

TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
TdrError.ErrorType ret = this.unpack(ref srcBuf, cutVer);
// usedSize is taken from the read buffer even when unpack failed, so the returned code must be
// checked before the fields are trusted.
usedSize = srcBuf.getUsedSize();

return ret;
}
public tsf4g_tdr_csharp.TdrError.ErrorType unpack(ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer) 
{
    tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;

    if (0 == cutVer || CURRVERSION < cutVer)
    {
        cutVer = CURRVERSION;
    }

    if (BASEVERSION > cutVer)
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }

    // Fields are filled one at a time. On a read error, the fields before the failing one already
    // hold new values and the rest keep their old ones.
    ret = srcBuf.readInt32(ref this.iEno);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readInt32(ref this.iTarget);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readInt8(ref this.chPart);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readUInt16(ref this.wLevel);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readInt32(ref this.iCombatScore);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }


return ret;
}
  public Int32 iEno;
  public Int32 iTarget;
  public SByte chPart;
  public UInt16 wLevel;
  public Int32 iCombatScore;
};
};
