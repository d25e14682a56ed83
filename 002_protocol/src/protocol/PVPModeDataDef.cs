/*
 * Wraps two selector-keyed unions of PVP mode messages, one for requests and one for responses, so
 * callers can construct, pack or unpack whichever member a numeric selector names. select maps
 * selectors 1, 2, 3, 11 and 15 to a member field and creates that field on first use. construct,
 * pack and unpack all go through select, so even packing can allocate a default member. The
 * byte-array overloads wrap the array in a TdrWriteBuf or TdrReadBuf and call the buffer
 * overloads, which clamp cutVer and hand off to the member. The selector itself is never written,
 * so the packing and unpacking sides must use the same selector for a given payload.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
/// <summary>
/// Request side of the union; CURRVERSION 587 is the ceiling that pack and unpack clamp cutVer down
/// to.
/// </summary>
public class CommPVPModeDataReq
{
    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 587;
    /// <summary>
    /// Returns the member for the selector, allocating it when its field is null so later calls
    /// reuse the same object; any selector other than 1, 2, 3, 11 or 15 returns null, and
    /// construct, pack and unpack then succeed without touching anything.
    /// </summary>
    public tsf4g_csharp_interface select(long selector)
    {
        switch (selector)
        {
        case 1:
        {
            if (null == this.stBlastOBmbStartReq)
                this.stBlastOBmbStartReq = new CSBlastOpBmbStartReq();
            return this.stBlastOBmbStartReq;
        }
        case 2:
        {
            if (null == this.stBlastOpBmbEndReq)
                this.stBlastOpBmbEndReq = new CSBlastOpBmbEndReq();
            return this.stBlastOpBmbEndReq;
        }
        case 3:
        {
            if (null == this.stBlastStopOpBmbReq)
                this.stBlastStopOpBmbReq = new CSBlastStopOpBmbReq();
            return this.stBlastStopOpBmbReq;
        }
        case 11:
        {
            if (null == this.stControlPawnReq)
                this.stControlPawnReq = new CSPVPModeControlPawnReq();
            return this.stControlPawnReq;
        }
        case 15:
        {
            if (null == this.stSelectLansquenetReq)
                this.stSelectLansquenetReq = new CSPVPModeSelectLansquenetReq();
            return this.stSelectLansquenetReq;
        }
        }
        return null;
    }
    

    /// <summary>
    /// An unknown selector yields TDR_NO_ERROR with nothing constructed.
    /// </summary>
    public TdrError.ErrorType construct(long selector)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        tsf4g_csharp_interface o = this.select(selector);
        if( null != o )
        {
            return o.construct();
        }

        return ret;
    }

    /// <summary>
    /// Rejects an empty array or a size larger than the array, then packs into the first size
    /// bytes; only on success are buffer and usedSize written back, so on failure usedSize keeps
    /// its incoming value.
    /// </summary>
    public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size,ref int usedSize,UInt32 cutVer)
    {
        if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBufIns = new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType iRet = this.pack(selector, ref destBufIns,cutVer);
        if ( TdrError.ErrorType.TDR_NO_ERROR ==iRet )
        {
            buffer = destBufIns.getBeginPtr();
            usedSize = destBufIns.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf,UInt32 cutVer)
    {
        // A cutVer of 0 or above CURRVERSION means the newest layout: 0 and 600 both become 587
        // here.
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        tsf4g_csharp_interface o = this.select(selector);

        // An unknown selector writes no bytes and still reports success.
        if( null != o )
        {
            return o.pack(ref destBuf, (uint)cutVer);
        }

        return ret;
    }

    public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize,UInt32 cutVer)
    {
        if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBufIns = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.unpack(selector, ref srcBufIns,cutVer);
        // usedSize is set even when unpacking fails, so the caller can see how far reading got.
        usedSize = srcBufIns.getUsedSize();

        return iRet;
    }

    public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf,UInt32 cutVer)
    {
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        tsf4g_csharp_interface o = this.select(selector);

        if( null != o )
        {
            return o.unpack(ref srcBuf, (uint)cutVer);
        }

        return ret;
    }
    /// <summary>
    /// Only the field picked by the selector is populated; the others stay null until select is
    /// called with their selector.
    /// </summary>
    public CSBlastOpBmbStartReq stBlastOBmbStartReq;//选择联合体
    public CSBlastOpBmbEndReq stBlastOpBmbEndReq;//选择联合体
    public CSBlastStopOpBmbReq stBlastStopOpBmbReq;//选择联合体
    public CSPVPModeControlPawnReq stControlPawnReq;//选择联合体
    public CSPVPModeSelectLansquenetReq stSelectLansquenetReq;//选择联合体
} ;

/// <summary>
/// Response side, with the same selectors as the request union; its CURRVERSION is 1, so every
/// cutVer is clamped to 1, for example 587 becomes 1.
/// </summary>
public class CommPVPModeDataRsp
{
    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;
    public tsf4g_csharp_interface select(long selector)
    {
        switch (selector)
        {
        case 1:
        {
            if (null == this.stBlastOBmbStartRsp)
                this.stBlastOBmbStartRsp = new CSBlastOpBmbStartRsp();
            return this.stBlastOBmbStartRsp;
        }
        case 2:
        {
            if (null == this.stBlastOpBmbEndRsp)
                this.stBlastOpBmbEndRsp = new CSBlastOpBmbEndRsp();
            return this.stBlastOpBmbEndRsp;
        }
        case 3:
        {
            if (null == this.stBlastStopOpBmbRsp)
                this.stBlastStopOpBmbRsp = new CSBlastStopOpBmbRsp();
            return this.stBlastStopOpBmbRsp;
        }
        case 11:
        {
            if (null == this.stControlPawnRsp)
                this.stControlPawnRsp = new CSPVPModeControlPawnRsp();
            return this.stControlPawnRsp;
        }
        case 15:
        {
            if (null == this.stSelectLansquenetRsp)
                this.stSelectLansquenetRsp = new CSPVPModeSelectLansquenetRsp();
            return this.stSelectLansquenetRsp;
        }
        }
        return null;
    }
    

    public TdrError.ErrorType construct(long selector)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        tsf4g_csharp_interface o = this.select(selector);
        if( null != o )
        {
            return o.construct();
        }

        return ret;
    }

    public TdrError.ErrorType pack(long selector, ref byte[] buffer, int size,ref int usedSize,UInt32 cutVer)
    {
        if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBufIns = new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType iRet = this.pack(selector, ref destBufIns,cutVer);
        if ( TdrError.ErrorType.TDR_NO_ERROR ==iRet )
        {
            buffer = destBufIns.getBeginPtr();
            usedSize = destBufIns.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf,UInt32 cutVer)
    {
        // Zero or any value above 1 becomes 1 before being passed to the member.
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        // Selecting here creates the response member when its field is null, so packing such a
        // selector sends a default-constructed object.
        tsf4g_csharp_interface o = this.select(selector);

        if( null != o )
        {
            return o.pack(ref destBuf, (uint)cutVer);
        }

        return ret;
    }

    public TdrError.ErrorType unpack(long selector, ref byte[] buffer, int size, ref int usedSize,UInt32 cutVer)
    {
        if (0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBufIns = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.unpack(selector, ref srcBufIns,cutVer);
        usedSize = srcBufIns.getUsedSize();

        return iRet;
    }

    public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf,UInt32 cutVer)
    {
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        tsf4g_csharp_interface o = this.select(selector);

        if( null != o )
        {
            return o.unpack(ref srcBuf, (uint)cutVer);
        }

        return ret;
    }
    public CSBlastOpBmbStartRsp stBlastOBmbStartRsp;//选择联合体
    public CSBlastOpBmbEndRsp stBlastOpBmbEndRsp;//选择联合体
    public CSBlastStopOpBmbRsp stBlastStopOpBmbRsp;//选择联合体
    public CSPVPModeControlPawnRsp stControlPawnRsp;//选择联合体
    public CSPVPModeSelectLansquenetRsp stSelectLansquenetRsp;//选择联合体
} ;

}
