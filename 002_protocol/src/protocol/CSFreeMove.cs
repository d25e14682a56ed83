/*
 * Defines the wire layout of free-movement messages: requests, responses and notifications
 * carrying a client time, a position, a speed and a direction as three-component vectors, plus a
 * batch notification. Each class writes its fields in a fixed order in pack and reads them back in
 * the same order in unpack. The byte-array overloads wrap the caller's array in a TdrWriteBuf or
 * TdrReadBuf and delegate to the buffer overloads, which a parent message can also call directly
 * to embed one message inside another. The cutVer argument selects a layout: 0 or anything above
 * CURRVERSION becomes CURRVERSION, and fields that have a VERSION_ constant are only written or
 * read once cutVer reaches that constant. Each step returns the first error straight away, so a
 * failure leaves the buffer partly written or the object partly filled.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
/// <summary>
/// Wire order is dwClientTime, then position, speed and direction as CSVector3f values, then
/// wCharacterId only when the effective cutVer is at least VERSION_wCharacterId. Field declaration
/// order matches this order, but only pack and unpack define it.
/// </summary>
public class CSFreeMoveReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    /// <summary>
    /// The vectors are created up front because pack and unpack call their methods directly; a
    /// member set to null would throw a NullReferenceException there instead of returning an error
    /// code.
    /// </summary>
    public CSFreeMoveReq()
    {
        stPosition = new CSVector3f();
        stSpeed = new CSVector3f();
        stDirection = new CSVector3f();
    }
    public static readonly uint BASEVERSION = 1;
    /// <summary>
    /// CURRVERSION equals VERSION_wCharacterId, so the default cutVer of 0, which is raised to
    /// CURRVERSION, always includes wCharacterId.
    /// </summary>
    public static readonly uint CURRVERSION = 241;
    public static readonly uint VERSION_wCharacterId = 241;
    public UInt32 dwClientTime;
    public CSVector3f stPosition;
    public CSVector3f stSpeed;
    public CSVector3f stDirection;
    public UInt16 wCharacterId;
    #region Construct and check functions
    /// <summary>
    /// Returns success without touching any field, so calling it neither resets nor checks the
    /// message's values.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    #endregion
    #region Pack functions
    /// <summary>
    /// Rejects a null or empty array and a size larger than the array, then packs at most size
    /// bytes. On success buffer is replaced by the write buffer's start and usedSize receives the
    /// bytes written; on failure usedSize is left unchanged, so callers must check the return value
    /// before using it.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
        if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
        {
            // The caller's array reference is replaced by whatever the write buffer reports as its
            // start, so callers should read the result through the ref parameter rather than an
            // earlier copy of it.
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    /// <summary>
    /// Entry point for nesting: a parent message passes its own TdrWriteBuf here, so the bytes
    /// follow directly after whatever the parent has already written.
    /// </summary>
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // Clamps the version. For example, cutVer 0 or 500 becomes 241, so every field is written;
        // cutVer 100 stays 100, and wCharacterId is then left out.
        if(0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        // Rejects a requested layout older than the first one this message supports.
        if(BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //基本类型
        {
            iRet = destBuf.writeUInt32(dwClientTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            // Each nested vector receives the already-clamped cutVer, so its own version rules are
            // applied to that same value.
            iRet = stPosition.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stSpeed.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stDirection.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //基本类型
        if(VERSION_wCharacterId <= cutVer)
        {
            // Gated field: with cutVer 100 the message ends after stDirection, so the receiver
            // must unpack with a cutVer below 241 as well, or it will try to read an identifier
            // that was never sent.
            iRet = destBuf.writeUInt16(wCharacterId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        return iRet;
    }
    #endregion
    #region Unpack functions
    /// <summary>
    /// Same buffer checks as the byte-array pack, but usedSize is always assigned, even on failure,
    /// and then reports how far reading got before the error.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    /// <summary>
    /// Must read fields in exactly the order pack wrote them; reordering either method alone would
    /// shift every later field onto the wrong bytes.
    /// </summary>
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // Same clamping as pack, so pack and unpack called with equal cutVer values agree on
        // whether wCharacterId is present.
        if(0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if(BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //基本类型
        {
            iRet = srcBuf.readUInt32(ref dwClientTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            // The vectors are filled in place rather than replaced, so references to stPosition,
            // stSpeed and stDirection taken before unpack still point at the updated objects.
            iRet = stPosition.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stSpeed.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stDirection.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //基本类型
        if(VERSION_wCharacterId <= cutVer)
        {
            iRet = srcBuf.readUInt16(ref wCharacterId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        else
        {
            // When the identifier is absent from the layout it is set to 0, so a reused object
            // does not keep an identifier left over from an earlier message.
            wCharacterId = 0;
        }
        return iRet;
    }
    #endregion
}
}
namespace protocol
{
/// <summary>
/// Response layout: iEno as a signed 32-bit value, then position, speed and direction as
/// CSVector3f. It has no versioned fields, so every accepted cutVer produces the same layout.
/// </summary>
public class CSFreeMoveRsp : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public CSFreeMoveRsp()
    {
        // Preallocated for the same reason as in the request: pack and unpack call the vectors'
        // methods without null checks.
        stPosition = new CSVector3f();
        stSpeed = new CSVector3f();
        stDirection = new CSVector3f();
    }
    public static readonly uint BASEVERSION = 1;
    /// <summary>
    /// Because CURRVERSION is 1, any nonzero cutVer, such as 241, is lowered to 1 before being
    /// passed to the nested vectors.
    /// </summary>
    public static readonly uint CURRVERSION = 1;
    public Int32 iEno;
    public CSVector3f stPosition;
    public CSVector3f stSpeed;
    public CSVector3f stDirection;
    #region Construct and check functions
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    #endregion
    #region Pack functions
    /// <summary>
    /// Same wrapper behaviour as the request's byte-array pack: buffer and usedSize are only
    /// updated when packing succeeds.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
        if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // Example: a parent packing with cutVer 241 reaches this point, and the value becomes 1,
        // so the vectors here are packed with cutVer 1, not 241.
        if(0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if(BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //基本类型
        {
            // Written as signed, so negative values survive the round trip through readInt32 in
            // unpack.
            iRet = destBuf.writeInt32(iEno);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stPosition.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stSpeed.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stDirection.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        return iRet;
    }
    #endregion
    #region Unpack functions
    /// <summary>
    /// usedSize is assigned whether or not unpack succeeds.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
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

        //基本类型
        {
            // Read with the same signed width used by pack.
            iRet = srcBuf.readInt32(ref iEno);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stPosition.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stSpeed.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stDirection.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        return iRet;
    }
    #endregion
}
}
namespace protocol
{
/// <summary>
/// Notification layout puts wCharacterId first and dwClientTime second, then position, speed and
/// direction as CSVector3f. This differs from the request, where the identifier comes last and
/// depends on the version; here it is always present.
/// </summary>
public class CSFreeMoveNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public CSFreeMoveNotify()
    {
        stPosition = new CSVector3f();
        stSpeed = new CSVector3f();
        stDirection = new CSVector3f();
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public UInt16 wCharacterId;
    public UInt32 dwClientTime;
    public CSVector3f stPosition;
    public CSVector3f stSpeed;
    public CSVector3f stDirection;
    #region Construct and check functions
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    #endregion
    #region Pack functions
    /// <summary>
    /// Wrapper around the buffer overload; buffer and usedSize change only when packing succeeds.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
        if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // CURRVERSION is 1, so any cutVer above 1 is lowered before use.
        if(0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if(BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //基本类型
        {
            // The identifier is written before the time here, the reverse of the request, so a
            // request's bytes cannot be read as a notification.
            iRet = destBuf.writeUInt16(wCharacterId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //基本类型
        {
            iRet = destBuf.writeUInt32(dwClientTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stPosition.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stSpeed.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stDirection.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        return iRet;
    }
    #endregion
    #region Unpack functions
    /// <summary>
    /// usedSize reports the bytes consumed even when unpack stops early with an error.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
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

        //基本类型
        {
            // Reads the identifier first to match the order used by pack.
            iRet = srcBuf.readUInt16(ref wCharacterId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //基本类型
        {
            iRet = srcBuf.readUInt32(ref dwClientTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            // The vectors are unpacked into the existing objects using the clamped cutVer.
            iRet = stPosition.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stSpeed.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stDirection.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        return iRet;
    }
    #endregion
}
}
namespace protocol
{
/// <summary>
/// Same field order and version gate as CSFreeMoveReq, but the three vectors are CSVector3s instead
/// of CSVector3f, so the bytes for the vectors follow CSVector3s's own layout.
/// </summary>
public class CSSimpleFreeMoveReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public CSSimpleFreeMoveReq()
    {
        // The vectors are allocated here because pack and unpack call their methods without null
        // checks.
        stPosition = new CSVector3s();
        stSpeed = new CSVector3s();
        stDirection = new CSVector3s();
    }
    public static readonly uint BASEVERSION = 1;
    /// <summary>
    /// As in CSFreeMoveReq, CURRVERSION equals the identifier's version, so the default cutVer of 0
    /// includes wCharacterId.
    /// </summary>
    public static readonly uint CURRVERSION = 241;
    public static readonly uint VERSION_wCharacterId = 241;
    public UInt32 dwClientTime;
    public CSVector3s stPosition;
    public CSVector3s stSpeed;
    public CSVector3s stDirection;
    public UInt16 wCharacterId;
    #region Construct and check functions
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    #endregion
    #region Pack functions
    /// <summary>
    /// Byte-array wrapper; it only updates buffer and usedSize when packing succeeds.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
        if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // Example: cutVer 0 becomes 241, so the identifier is written after the direction; cutVer
        // 200 stays 200, and the identifier is skipped.
        if(0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if(BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //基本类型
        {
            iRet = destBuf.writeUInt32(dwClientTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stPosition.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stSpeed.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stDirection.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //基本类型
        if(VERSION_wCharacterId <= cutVer)
        {
            // Only written when cutVer is at least 241; a reader must use a matching cutVer to
            // know whether these bytes are present.
            iRet = destBuf.writeUInt16(wCharacterId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        return iRet;
    }
    #endregion
    #region Unpack functions
    /// <summary>
    /// usedSize is assigned even when unpack fails.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // The clamping must match pack's, so both sides agree on whether the trailing identifier
        // exists.
        if(0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if(BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //基本类型
        {
            iRet = srcBuf.readUInt32(ref dwClientTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stPosition.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stSpeed.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stDirection.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //基本类型
        if(VERSION_wCharacterId <= cutVer)
        {
            // Reads the trailing identifier only under the same version condition pack used to
            // write it.
            iRet = srcBuf.readUInt16(ref wCharacterId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        else
        {
            // When the identifier is not part of the layout it is zeroed, so no value survives
            // from an earlier unpack into this object.
            wCharacterId = 0;
        }
        return iRet;
    }
    #endregion
}
}
namespace protocol
{
/// <summary>
/// Same field order as CSFreeMoveNotify (identifier, time, then three vectors) with CSVector3s
/// vectors. It is also the element type of CSBatchFreeMoveNotify's list.
/// </summary>
public class CSSimpleFreeMoveNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public CSSimpleFreeMoveNotify()
    {
        // The vectors must exist before pack or unpack runs, because both call them directly.
        stPosition = new CSVector3s();
        stSpeed = new CSVector3s();
        stDirection = new CSVector3s();
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public UInt16 wCharacterId;
    public UInt32 dwClientTime;
    public CSVector3s stPosition;
    public CSVector3s stSpeed;
    public CSVector3s stDirection;
    #region Construct and check functions
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    #endregion
    #region Pack functions
    /// <summary>
    /// Byte-array wrapper; buffer and usedSize are only updated when packing succeeds.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
        if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

        // CURRVERSION is 1, so when this message is packed inside a batch, the batch's cutVer is
        // lowered again here.
        if(0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if(BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        //基本类型
        {
            // The identifier comes first, matching the order unpack reads.
            iRet = destBuf.writeUInt16(wCharacterId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //基本类型
        {
            iRet = destBuf.writeUInt32(dwClientTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stPosition.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stSpeed.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stDirection.pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        return iRet;
    }
    #endregion
    #region Unpack functions
    /// <summary>
    /// usedSize is always assigned, even when unpack fails partway.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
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

        //基本类型
        {
            // Reads in pack's order: identifier, time, then the vectors.
            iRet = srcBuf.readUInt16(ref wCharacterId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //基本类型
        {
            iRet = srcBuf.readUInt32(ref dwClientTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stPosition.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stSpeed.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }

        //内置类型
        {
            iRet = stDirection.unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        return iRet;
    }
    #endregion
}
}
namespace protocol
{
/// <summary>
/// Batch layout: iNotifyCount as a signed 32-bit count, then exactly that many
/// CSSimpleFreeMoveNotify records packed back to back with no separators. The count must lie
/// between 0 and 10.
/// </summary>
public class CSBatchFreeMoveNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
    public CSBatchFreeMoveNotify()
    {
        // Ten entries are preallocated so a caller can fill up to the maximum count and pack
        // without allocating; entries beyond iNotifyCount are ignored by pack.
        astNotifyList = new CSSimpleFreeMoveNotify[10];
        for (int i = 0; i < 10; ++i)
        {
            astNotifyList[i] = new CSSimpleFreeMoveNotify();
        }
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    /// <summary>
    /// Number of list entries that are valid; the array itself may be longer, as it is after
    /// construction, where it has 10 entries.
    /// </summary>
    public Int32 iNotifyCount;
    public CSSimpleFreeMoveNotify[] astNotifyList;
    #region Construct and check functions
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }
    #endregion
    #region Pack functions
    /// <summary>
    /// Byte-array wrapper; buffer and usedSize are only updated when packing succeeds.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType iRet = pack(ref destBuf, cutVer);
        if( TdrError.ErrorType.TDR_NO_ERROR == iRet )
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return iRet;
    }

    /// <summary>
    /// The count is written first and checked afterwards, so the checks below run after the count
    /// is already in destBuf.
    /// </summary>
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, UInt32 cutVer)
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

        //基本类型
        {
            iRet = destBuf.writeInt32(iNotifyCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        // Range checks: a negative count returns TDR_ERR_MINUS_REFER_VALUE, and a count above 10
        // returns TDR_ERR_REFER_SURPASS_COUNT.
        if (0 > iNotifyCount)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (10 < iNotifyCount)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        // Guards against a list shorter than the count. For example, after unpacking a batch of 2
        // the array has length 2; setting iNotifyCount to 4 and packing then returns
        // TDR_ERR_VAR_ARRAY_CONFLICT.
        if (astNotifyList.Length < iNotifyCount)
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }

        //Array类型
        for( int i=0; i<iNotifyCount; ++i)
        {
            // Packs only the first iNotifyCount entries, in index order, each with the batch's
            // clamped cutVer. With a count of 3, entries 0 to 2 are written and the rest are
            // skipped.
            iRet = astNotifyList[i].pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        return iRet;
    }
    #endregion
    #region Unpack functions
    /// <summary>
    /// usedSize is assigned even on failure and reports the bytes consumed up to the error.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, UInt32 cutVer)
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

        //基本类型
        {
            // The count is read before any entry, because it decides how many records follow.
            iRet = srcBuf.readInt32(ref iNotifyCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        // The count is validated before it is used as an array size, so a negative or oversized
        // value from the wire returns an error instead of allocating.
        if (0 > iNotifyCount)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (10 < iNotifyCount)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        // The list is replaced by a new array of exactly iNotifyCount fresh entries. For example,
        // a count of 0 leaves an empty array, and the 10 preallocated entries are discarded along
        // with any references into the old array.
        astNotifyList = new CSSimpleFreeMoveNotify[iNotifyCount];
        for (int i=0; i < iNotifyCount; ++i)
        {
            astNotifyList[i] = new CSSimpleFreeMoveNotify();
        }

        //Array类型
        for( int i=0; i<iNotifyCount; ++i)
        {
            // If an entry fails, entries before it hold decoded data while the later ones keep
            // their freshly constructed defaults, and iNotifyCount still holds the count that was
            // read.
            iRet = astNotifyList[i].unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
        }
        return iRet;
    }
    #endregion
}
}
