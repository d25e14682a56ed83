/*
 * Packs and unpacks a request made of an Int32 iTarget, an SByte chPart and an SByte count
 * chItemCnt, followed by that many CSItemEntry records, through the TDR buffer types. The
 * byte-array overloads validate the array and size, then hand a TdrWriteBuf or TdrReadBuf to the
 * buffer overloads. Those overloads process fields in a fixed order and return the first error
 * code met. chItemCnt ties the header to astItem: pack reads only that many entries from the
 * array, and unpack rebuilds the array to exactly that length.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSWeaponPartLevelUpReq: tsf4g_csharp_interface, IPackable, IUnpackable
{
    public CSWeaponPartLevelUpReq ()
    {
      // Six empty entries are preallocated so pack can send up to the maximum of six without the
      // caller sizing the array.
      astItem = new CSItemEntry[6];
        for (int i = 0; i < 6; ++i)
        {
            astItem[i] = new CSItemEntry();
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

if(null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
{
 return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
}

TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);

TdrError.ErrorType ret = this.pack(ref destBuf, cutVer);

// The outputs change only on success; a failed pack leaves usedSize as it was.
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

    // cutVer 0 or above CURRVERSION becomes CURRVERSION here, and each nested CSItemEntry is
    // packed with that clamped value.
    if (0 == cutVer || CURRVERSION < cutVer)
    {
        cutVer = CURRVERSION;
    }

    if (BASEVERSION > cutVer)
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }


    // The header is 4+1+1 = 6 bytes before the item records.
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

    ret = destBuf.writeInt8((SByte)this.chItemCnt);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    // Because chItemCnt is signed, -128 to -1 are refused with TDR_ERR_MINUS_REFER_VALUE and 7 to
    // 127 with TDR_ERR_REFER_SURPASS_COUNT, which leaves 0 to 6.
    if ((SByte)0 > this.chItemCnt)
    {
      return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }

    if ((SByte)6 < this.chItemCnt)
    {
      return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }

    // An array shorter than the count fails here rather than being indexed past its end. For
    // example, unpack leaves a length of 3; if chItemCnt is then raised to 4, pack stops at this
    // check.
    if (astItem.Length < this.chItemCnt)
    {
      return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
    }
    for (uint j = 0; j < this.chItemCnt; ++j)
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
// usedSize is reported from the read buffer whether or not unpack succeeded.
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

    ret = srcBuf.readInt8(ref this.chItemCnt);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    // The same 0 to 6 range as pack is enforced before the count is used to size the array.
    if ((SByte)0 > this.chItemCnt)
    {
      return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }

    if ((SByte)6 < this.chItemCnt)
    {
      return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }
    // The preallocated six entries are replaced with exactly chItemCnt fresh ones, so after a
    // successful unpack astItem.Length equals chItemCnt.
    this.astItem = new CSItemEntry[this.chItemCnt];
    for (int i = 0; i < this.chItemCnt; ++i)
    {
        this.astItem[i] = new CSItemEntry();
    }
    for (uint j = 0; j < this.chItemCnt; ++j)
    {
        ret = this.astItem[j].unpack(ref srcBuf, cutVer);
        if (ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
          return ret;
        }
    }

return ret;
}
  public Int32 iTarget;
  public SByte chPart;
  public SByte chItemCnt;
  public CSItemEntry[] astItem;
};
};
