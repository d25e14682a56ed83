/*
 * Turns a record into bytes on a TDR buffer and reads it back: a reset time, a signed 16-bit day
 * count, then a nested BattleChestList. The byte-array pack and unpack wrap the caller's array in
 * a TdrWriteBuf or TdrReadBuf and delegate to the stream overloads. Those write or read
 * dwResetTime, then nDayLeftNum, then hand the same buffer object to stChestList, so its bytes
 * follow straight after. Pack and unpack must keep the same field order, so a change to one has to
 * be mirrored in the other. Every step stops at the first error code the buffer returns and passes
 * it up.
 */
using System;

namespace protocol
{
public class BattleChestInfo : tsf4g_csharp_interface  ,tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public BattleChestInfo ()
    {
        // stChestList is created here so pack and unpack can call into it without a null check;
        // unpack fills this instance rather than replacing it.
        stChestList = new BattleChestList();
    }

    /// <summary>
    /// Both versions are 1, so the clamp below turns a cutVer of 0, or of 2 and above, into 1, and
    /// serialization proceeds with version 1.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    
    public tsf4g_tdr_csharp.TdrError.ErrorType construct ()
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        
        return ret;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // A null or empty array is rejected, and so is a size larger than the array; size is how
        // many bytes the buffer object may use, which can be less than the array length.
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrWriteBuf destBuf = new tsf4g_tdr_csharp.TdrWriteBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType ret = pack(ref destBuf, cutVer);
        
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR == ret)
        {
            // buffer and usedSize change only on success; when packing fails, the caller's
            // variables keep their earlier values.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        
        return ret;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType pack ( ref tsf4g_tdr_csharp.TdrWriteBuf destBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        
        //版本兼容性检测
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        //dwResetTime 

        ret = destBuf.writeUInt32(dwResetTime);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }


        //nDayLeftNum 

        ret = destBuf.writeInt16(nDayLeftNum);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }


        //stChestList 


        ret = stChestList.pack(ref destBuf, cutVer);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        return ret;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        tsf4g_tdr_csharp.TdrReadBuf srcBuf = new tsf4g_tdr_csharp.TdrReadBuf(ref buffer, size);
        tsf4g_tdr_csharp.TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
        // usedSize is set even when unpacking fails, so the caller learns the reader's position at
        // the point it stopped.
        usedSize = srcBuf.getUsedSize();
        
        return ret;
    }

    public tsf4g_tdr_csharp.TdrError.ErrorType unpack ( ref tsf4g_tdr_csharp.TdrReadBuf srcBuf, uint cutVer)
    {
        tsf4g_tdr_csharp.TdrError.ErrorType ret = tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR;
        
        //版本兼容性检测

        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer)
        {
            return tsf4g_tdr_csharp.TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        //dwResetTime 

        ret = srcBuf.readUInt32(ref dwResetTime);
        
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        //nDayLeftNum 

        ret = srcBuf.readInt16(ref nDayLeftNum);
        
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }


        //stChestList 
        ret = stChestList.unpack(ref srcBuf, cutVer);
        if (tsf4g_tdr_csharp.TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        
        return ret;
    }

    //元数据属性定义  dwResetTime
    
    //元数据属性定义  nDayLeftNum
    
    //元数据属性定义  stChestList

    public uint  dwResetTime;
    public Int16  nDayLeftNum;
    public BattleChestList  stChestList;
}
}
