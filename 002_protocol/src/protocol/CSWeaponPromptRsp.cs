/*
 * Serializes and deserializes a response record with six numeric header fields, a UInt16 count
 * wReturnCnt, and that many PropItem entries, using TdrWriteBuf and TdrReadBuf. The byte-array
 * overloads validate the array and size, build a buffer object and delegate to the buffer
 * overloads. Those overloads process fields in declaration order and return the first non-success
 * code. pack takes entries from astItem up to the count, while unpack sizes astItem from the count
 * it reads, so a round trip keeps just the counted entries.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSWeaponPromptRsp: tsf4g_csharp_interface, IPackable, IUnpackable
{
    public CSWeaponPromptRsp ()
    {
      // Five PropItem objects are built here so astItem can be filled and packed up to the limit
      // of five at once.
      astItem = new PropItem[5];
        for (int i = 0; i < 5; ++i)
        {
            astItem[i] = new PropItem();
        }
    }
public static readonly uint BASEVERSION = 1;
public static readonly uint CURRVERSION = 1;
public tsf4g_tdr_csharp.TdrError.ErrorType construct() 
{
TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
return ret;
}
public tsf4g_tdr_csharp.TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) 
{

// The array must be non-null and non-empty, and size may not exceed its length.
if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
{
 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
}

TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);

// Only a successful pack hands back the buffer and usedSize; on failure both keep their previous
// values.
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

    // cutVer values of 0 or above CURRVERSION are clamped to CURRVERSION, so passing 0 or 9 both
    // give version 1 for the header and every PropItem.
    if (0 == cutVer || CURRVERSION < cutVer)
    {
        cutVer = CURRVERSION;
    }

    if (BASEVERSION > cutVer)
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }


    // The header before the entries is 4+4+4+4+2+4+2 = 24 bytes.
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

    // The count is capped at five to match unpack, and astItem must be at least that long. A
    // length-3 array from unpack with wReturnCnt raised to 4 returns TDR_ERR_VAR_ARRAY_CONFLICT.
    if ((UInt16)5 < this.wReturnCnt)
    {
      return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }

    if (astItem.Length < this.wReturnCnt)
    {
      return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
    }
    // Entries at index wReturnCnt and above are not written, so the array may be longer than the
    // count.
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
// The read buffer's used size is copied out whether or not unpack succeeded.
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

    // This cap applies before allocation, so a count above five read from the data is refused
    // instead of sizing the array.
    if ((UInt16)5 < this.wReturnCnt)
    {
      return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }
    // astItem now holds exactly wReturnCnt fresh PropItem objects, replacing the constructor's
    // five; a count of 0 leaves it empty.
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
