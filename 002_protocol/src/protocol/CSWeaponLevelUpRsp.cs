/*
 * Serializes and deserializes a response record made of seven numeric fields followed by a counted
 * list of PropItem entries, using the TDR write and read buffers. Each byte-array overload checks
 * its arguments, wraps them in a TdrWriteBuf or TdrReadBuf and delegates to the buffer overload.
 * The buffer overload handles fields in declaration order and returns the first non-success code
 * it meets. wReturnCnt decides how many astItem entries travel, so pack and unpack must keep the
 * same field order for a record to round-trip.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSWeaponLevelUpRsp: tsf4g_csharp_interface, IPackable, IUnpackable
{
    public CSWeaponLevelUpRsp ()
    {
      // Five entries are created up front so a caller can fill astItem and pack up to the limit of
      // five without allocating. unpack replaces this array.
      astItem = new PropItem[5];
        for (int i = 0; i < 5; ++i)
        {
            astItem[i] = new PropItem();
        }
    }
public static readonly uint BASEVERSION = 1;
public static readonly uint CURRVERSION = 1;
/// <summary>
/// Does no work and reports success; the fields keep whatever values they already hold.
/// </summary>
public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
{
TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
return ret;
}
public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
{

// Rejects a null or empty array and any size larger than the array, so the write buffer cannot be
// told to span past the array's end.
if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
{
 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
}

TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);

// buffer and usedSize are assigned only on success; after a failed pack the caller's usedSize
// keeps its previous value.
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

    // A cutVer of 0 or above CURRVERSION is clamped, so 0 and 7 both pack as version 1, and every
    // nested PropItem receives that clamped value.
    if (0 == cutVer || CURRVERSION < cutVer)
    {
        cutVer = CURRVERSION;
    }

    if (BASEVERSION > cutVer)
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }


    // The fixed header is 4+4+4+4+2+4+2 = 24 bytes, with the two UInt16 fields at two bytes each,
    // before any astItem entries.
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

    ret = destBuf.writeInt32((Int32)this.iQuality);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeInt32((Int32)this.iExp);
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

    ret = destBuf.writeUInt16((UInt16)this.wReturnCnt);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    // The count must be at most five, the same limit unpack enforces, and astItem must hold at
    // least that many entries. For example, unpack leaves an array of length 2; if wReturnCnt is
    // then set to 3, pack returns TDR_ERR_VAR_ARRAY_CONFLICT.
    if ((UInt16)5 < this.wReturnCnt)
    {
      return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }

    if (astItem.Length < this.wReturnCnt)
    {
      return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
    }
    // Only the first wReturnCnt entries are packed and further slots are ignored, so a count of 0
    // writes just the 24-byte header.
    for (uint j = 0; j < this.wReturnCnt; ++j)
    {

        ret = this.astItem[j].pack(ref destBuf, cutVer);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
          return ret;
        }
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
// usedSize is taken from the read buffer even when unpack fails, so callers should check the
// returned code first.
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

    ret = srcBuf.readInt32(ref this.iQuality);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = srcBuf.readInt32(ref this.iExp);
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

    ret = srcBuf.readUInt16(ref this.wReturnCnt);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    // The count is range-checked before it sizes the array, so a count above five read from the
    // bytes cannot drive allocation.
    if ((UInt16)5 < this.wReturnCnt)
    {
      return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }
    // astItem is replaced by an array of exactly wReturnCnt new PropItem objects, dropping the
    // constructor's five. After reading a count of 0 the array is empty.
    this.astItem = new PropItem[this.wReturnCnt];
    for (int i = 0; i < this.wReturnCnt; ++i)
    {
        this.astItem[i] = new PropItem();
    }
    for (uint j = 0; j < this.wReturnCnt; ++j)
    {
        ret = this.astItem[j].unpack(ref srcBuf, cutVer);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
          return ret;
        }
    }

return ret;
}
  public Int32 iEno;
  public Int32 iTarget;
  public Int32 iQuality;
  public Int32 iExp;
  public UInt16 wLevel;
  public Int32 iCombatScore;
  /// <summary>
  /// Number of astItem entries on the wire; pack and unpack accept 0 to 5.
  /// </summary>
  public UInt16 wReturnCnt;
  public PropItem[] astItem;
};
};
