/*
 * Defines three request messages, each carrying a single 32-bit integer that is moved to and from
 * a byte stream through the TDR buffers. Each class follows the same path. The byte-array pack or
 * unpack checks the array and size, wraps it in a TdrWriteBuf or TdrReadBuf, and calls the buffer
 * overload. That overload clamps the cut version into BASEVERSION..CURRVERSION and writes or reads
 * the one field. With both versions set to 1 in every class, every cutVer resolves to 1. A failed
 * pack leaves the caller's array and usedSize untouched, while unpack assigns usedSize either way.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
//ITEM: 春送大礼
public class NewyearReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
    /// <summary>
    /// Both bounds are 1, so a cut version of 0, or anything above 1, is treated as 1.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    //构造函数
	public NewyearReq()
	{
	}
	
	/// <summary>
	/// Performs no initialisation and returns TDR_NO_ERROR unconditionally.
	/// </summary>
	public TdrError.ErrorType construct()
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

        return terr;
    }
	
	public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // Example: a null array, a zero-length array, or size 10 against an 8-byte array each
        // return TDR_ERR_INVALID_BUFFER_PARAMETER without building a TdrWriteBuf.
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        
        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        
        TdrError.ErrorType terr = pack(ref destBuf, cutVer);
        if (terr == TdrError.ErrorType.TDR_NO_ERROR)
        {
            // The caller's array reference and usedSize are replaced with the write buffer's start
            // array and used count only after a successful pack.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        
        return terr;
    }
    
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        // Clamping happens before the BASEVERSION check. With BASEVERSION at 1, a cutVer of 0
        // becomes 1 and then passes that check.
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        

        // iReserved is the whole body of this request.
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
                                
        // Assigned even when the buffer overload fails, giving the count srcBuf reports at that
        // point.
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
        

        // Reads the integer into iReserved from the position where pack wrote it, and passes any
        // read error straight back.
        terr = srcBuf.readInt32(ref iReserved);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        return terr;
    }

    public int iReserved;
    
}; // end class NewyearReq
} // end namespace protocol

namespace protocol
{
//ITEM: 春送大礼领取请求
public class NewyearGetGiftReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    //构造函数
	public NewyearGetGiftReq()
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
        

        // Writes the same single-field sequence as NewyearReq, one iReserved integer and nothing
        // else.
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
        

        // Same single read as NewyearReq. A failed read returns its error code without touching
        // any other state of this object.
        terr = srcBuf.readInt32(ref iReserved);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        return terr;
    }

    public int iReserved;
    
}; // end class NewyearGetGiftReq
} // end namespace protocol

namespace protocol
{
//ITEM: 领取礼包请求
public class NewyearGetGiftpackReq : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;

    //构造函数
	public NewyearGetGiftpackReq()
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
        

        // iGiftpacksId is sent unchecked, so zero or negative identifiers are packed exactly as
        // given.
        terr = destBuf.writeInt32(iGiftpacksId);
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
        
        // Unlike the pack overload, this wrapper sets usedSize below regardless of the result
        // returned here.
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
        

        // Reads iGiftpacksId back from the position where pack wrote it. An error from readInt32
        // is returned unchanged.
        terr = srcBuf.readInt32(ref iGiftpacksId);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return terr;
        }
        
        return terr;
    }

    public int iGiftpacksId;
    
}; // end class NewyearGetGiftpackReq
} // end namespace protocol
