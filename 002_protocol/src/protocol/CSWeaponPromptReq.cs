/*
 * Packs and unpacks a request holding an Int32 iTarget and an SByte count chItemCnt, followed by
 * that many CSItemEntry records, via the TDR write and read buffers. The byte-array overloads
 * check the array and size, wrap them in a buffer object and call the buffer overloads. Those
 * overloads handle the header, check the count and then loop over the entries, returning at the
 * first error. unpack reallocates astItem to match the count it reads, so the array length after
 * unpacking follows the data.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
public class CSWeaponPromptReq: tsf4g_csharp_interface, IPackable, IUnpackable
{
    public CSWeaponPromptReq ()
    {
      // Six entries exist from construction, letting pack send the maximum count without the
      // caller allocating.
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

// The caller's buffer and usedSize change only when pack returns success.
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

    // A cutVer of 0 or above CURRVERSION is clamped to CURRVERSION before the fields and nested
    // entries are written.
    if (0 == cutVer || CURRVERSION < cutVer)
    {
        cutVer = CURRVERSION;
    }

    if (BASEVERSION > cutVer)
    {
        return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
    }


    // The header is 4+1 = 5 bytes; a count of 0 writes only these five bytes.
    ret = destBuf.writeInt32((Int32)this.iTarget);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    ret = destBuf.writeInt8((SByte)this.chItemCnt);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    // A signed count outside 0 to 6 is refused: negatives with TDR_ERR_MINUS_REFER_VALUE, and 7
    // and above with TDR_ERR_REFER_SURPASS_COUNT.
    if ((SByte)0 > this.chItemCnt)
    {
      return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }

    if ((SByte)6 < this.chItemCnt)
    {
      return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }

    // If unpack left an array of length 2 and chItemCnt is later set to 5, pack returns
    // TDR_ERR_VAR_ARRAY_CONFLICT here.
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
// usedSize is set from the read buffer even when the returned code is an error.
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

    ret = srcBuf.readInt8(ref this.chItemCnt);
    if (ret != TdrError.ErrorType.TDR_NO_ERROR)
    {
      return ret;
    }

    // Both range checks run before allocation, so the count read from the bytes can size astItem
    // only when it is between 0 and 6.
    if ((SByte)0 > this.chItemCnt)
    {
      return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
    }

    if ((SByte)6 < this.chItemCnt)
    {
      return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
    }
    // The constructor's array is dropped and replaced with exactly chItemCnt new entries, each
    // filled by its own unpack in order.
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
  public SByte chItemCnt;
  public CSItemEntry[] astItem;
};
};
