/*
 * Defines five message classes that each turn their public fields into a byte stream and back
 * through the TDR write and read buffers. Every class has two entry points. The byte-array
 * overloads of pack and unpack check the caller's array, wrap it in a TdrWriteBuf or TdrReadBuf,
 * and hand off to the buffer overloads. Those overloads clamp the requested cut version and then
 * write or read the fields one after another, in the same fixed order in both directions.
 * CSAlarmGetInfoRsp nests an AlarmDataInfo and passes its own clamped version down to that child.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
//ITEM: 闹钟请求
public class CSAlarmGetInfoReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
    /// <summary>
    /// BASEVERSION and CURRVERSION bound the cut version that the buffer overloads accept. Both are
    /// 1 here, so every request resolves to version 1.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    //构造函数
	public CSAlarmGetInfoReq()
	{
	}
	
	/// <summary>
	/// Leaves every field as it is and returns TDR_NO_ERROR unconditionally, so nothing has to be
	/// set up here before pack or unpack is called.
	/// </summary>
	public TdrError.ErrorType construct()
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

        return terr;
    }
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // Rejects a null array, an empty array, or a size larger than the array before any write
        // buffer is built. For example, a 16-byte array with size 32 returns
        // TDR_ERR_INVALID_BUFFER_PARAMETER.
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        
        TdrError.ErrorType terr = pack(ref destBuf, cutVer);
        if (terr == TdrError.ErrorType.TDR_NO_ERROR)
        {
            // buffer and usedSize are replaced only on success, taking the write buffer's start
            // array and its used count. On any error the caller's buffer and usedSize keep the
            // values they had before the call.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        
        return terr;
    }
    
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        // A cutVer of 0, or one above CURRVERSION, is replaced by CURRVERSION. For this class, 0,
        // 1 and 7 all become 1.
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        
        // A cutVer still below BASEVERSION after clamping fails with TDR_ERR_CUTVER_TOO_SMALL
        // before any field is written.
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        

        // The whole body of this request is the single iReserved integer, and unpack reads it back
        // from the same position.
        terr = destBuf.writeInt32(iReserved);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        return terr;
    }
    
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        
        TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
                                
        // usedSize is assigned whether or not the buffer overload succeeded. After a failure it
        // holds whatever count srcBuf reports at the point the error came back.
        usedSize = srcBuf.getUsedSize();
        
        return terr;
    }
    
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        

        // Mirrors pack: the one integer is read into iReserved, and an error from the read is
        // returned unchanged.
        terr = srcBuf.readInt32(ref iReserved);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        return terr;
    }

    public int iReserved;
    
}; // end class CSAlarmGetInfoReq
} // end namespace protocol

namespace protocol
{
//ITEM: 闹钟请求回应
public class CSAlarmGetInfoRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    /// <summary>
    /// With CURRVERSION at 678, the accepted range is 1 through 678, and the clamped value travels
    /// on to the nested AlarmDataInfo.
    /// </summary>
    public static readonly uint CURRVERSION = 678;

    //构造函数
	public CSAlarmGetInfoRsp()
	{
        // stAlarmInfo is created here because pack and unpack call methods on it directly. If it
        // were null, both would throw NullReferenceException.
        stAlarmInfo = new AlarmDataInfo();
	}
	
	public TdrError.ErrorType construct()
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

        return terr;
    }
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        
        TdrError.ErrorType terr = pack(ref destBuf, cutVer);
        if (terr == TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        
        return terr;
    }
    
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        // Example: cutVer 1000 becomes 678, cutVer 0 also becomes 678, and cutVer 5 stays 5 and is
        // the version handed to stAlarmInfo.
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        

        // iRetCode is written first and stAlarmInfo after it. Unpack reads them in this same
        // order, so changing the order in only one of the two methods breaks the layout.
        terr = destBuf.writeInt32(iRetCode);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        // The child packs into the same destBuf, continuing after iRetCode and using this method's
        // clamped cutVer. Any error it returns ends the pack at once.
        terr = stAlarmInfo.pack(ref destBuf, cutVer);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        return terr;
    }
    
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        
        TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
                                
        usedSize = srcBuf.getUsedSize();
        
        return terr;
    }
    
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        

        // If reading iRetCode fails, stAlarmInfo.unpack is never called, so the nested object
        // keeps its earlier contents.
        terr = srcBuf.readInt32(ref iRetCode);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        // Unpack is called on the instance the constructor made, and no new AlarmDataInfo is
        // created here, so replacing stAlarmInfo with null before unpack makes this call throw.
        terr = stAlarmInfo.unpack(ref srcBuf, cutVer);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        return terr;
    }

    public int iRetCode;

    public AlarmDataInfo stAlarmInfo;
    
}; // end class CSAlarmGetInfoRsp
} // end namespace protocol

namespace protocol
{
//ITEM: 领取闹钟请求
public class CSAlarmAcceptReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    //构造函数
	public CSAlarmAcceptReq()
	{
	}
	
	public TdrError.ErrorType construct()
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

        return terr;
    }
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        
        TdrError.ErrorType terr = pack(ref destBuf, cutVer);
        if (terr == TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        
        return terr;
    }
    
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        

        // The request body is just iAlarmID. No range check is made, so zero or negative values
        // are packed as given.
        terr = destBuf.writeInt32(iAlarmID);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        return terr;
    }
    
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        
        TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
                                
        usedSize = srcBuf.getUsedSize();
        
        return terr;
    }
    
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        

        // Reads the single integer back into iAlarmID, at the position where pack wrote it.
        terr = srcBuf.readInt32(ref iAlarmID);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        return terr;
    }

    public int iAlarmID;
    
}; // end class CSAlarmAcceptReq
} // end namespace protocol

namespace protocol
{
//ITEM: 领取闹钟请求回应
public class CSAlarmAcceptRsp : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    //构造函数
	public CSAlarmAcceptRsp()
	{
	}
	
	public TdrError.ErrorType construct()
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

        return terr;
    }
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        
        TdrError.ErrorType terr = pack(ref destBuf, cutVer);
        if (terr == TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        
        return terr;
    }
    
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        

        // Layout is iRetCode, then iAlarmID, then dwAcceptTime. The writes stop at the first
        // error, so after a failure partway through, the earlier fields have already been handed
        // to destBuf.
        terr = destBuf.writeInt32(iRetCode);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        terr = destBuf.writeInt32(iAlarmID);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        // dwAcceptTime goes through writeUInt32 to match its uint type, and unpack reads it with
        // readUInt32 at the same position.
        terr = destBuf.writeUInt32(dwAcceptTime);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        return terr;
    }
    
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        
        TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
                                
        usedSize = srcBuf.getUsedSize();
        
        return terr;
    }
    
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        

        terr = srcBuf.readInt32(ref iRetCode);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        terr = srcBuf.readInt32(ref iAlarmID);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        // An error on any of the three reads returns at once. Fields after the failing one keep
        // the values they held before the call.
        terr = srcBuf.readUInt32(ref dwAcceptTime);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        return terr;
    }

    public int iRetCode;

    public int iAlarmID;

    /// <summary>
    /// Unsigned, so the value can range from 0 to 4294967295; this code fixes no unit for it.
    /// </summary>
    public uint dwAcceptTime;
    
}; // end class CSAlarmAcceptRsp
} // end namespace protocol

namespace protocol
{
//ITEM: 领取闹钟通知
public class CSAlarmResultNotify : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    //构造函数
	public CSAlarmResultNotify()
	{
	}
	
	public TdrError.ErrorType construct()
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

        return terr;
    }
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        
        TdrError.ErrorType terr = pack(ref destBuf, cutVer);
        if (terr == TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        
        return terr;
    }
    
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        

        // Three integers go out in the order iFinishTimes, iFinishSpeed, iFastFinishSpeed. The
        // matching unpack reads them in this order, so adding or moving a field means changing
        // both methods the same way.
        terr = destBuf.writeInt32(iFinishTimes);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        terr = destBuf.writeInt32(iFinishSpeed);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        terr = destBuf.writeInt32(iFastFinishSpeed);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        return terr;
    }
    
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        
        TdrError.ErrorType terr = unpack(ref srcBuf, cutVer);
                                
        usedSize = srcBuf.getUsedSize();
        
        return terr;
    }
    
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        

        // Reads the three integers back in pack's order. The first failing read returns its error,
        // and the remaining fields are left untouched.
        terr = srcBuf.readInt32(ref iFinishTimes);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        terr = srcBuf.readInt32(ref iFinishSpeed);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        terr = srcBuf.readInt32(ref iFastFinishSpeed);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        return terr;
    }

    public int iFinishTimes;

    public int iFinishSpeed;

    public int iFastFinishSpeed;
    
}; // end class CSAlarmResultNotify
} // end namespace protocol
