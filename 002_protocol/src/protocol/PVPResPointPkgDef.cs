/*
 * Defines four PVP resource-point notification messages that write their public fields in
 * declaration order through TdrWriteBuf and read them back through TdrReadBuf. Each type has a
 * byte-array overload that checks and wraps the array, and a buffer overload that clamps cutVer
 * and does the field-by-field work, returning at the first non-success code. Two messages carry a
 * count followed by that many nested records, capped at 4 refresh widgets or 10 player scores. The
 * other two are fixed-size: an int32 plus a byte, or a lone int32.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol
{
/// <summary>
/// Refresh notice laid out as an int16 time, an int32 widget count, then count
/// ResPointRefreshWidget records.
/// </summary>
public class CSPVPResPointRefreshNtf : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;
    /// <summary>
    /// No fields need setup, so construct only reports success; the constructor has already
    /// allocated the widget slots.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

    /// <summary>
    /// Unlike the union wrappers, a null array is rejected here with
    /// TDR_ERR_INVALID_BUFFER_PARAMETER before its length is read.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize,UInt32 cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBufIns = new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType iRet = this.pack(ref destBufIns,cutVer);
        if ( TdrError.ErrorType.TDR_NO_ERROR ==iRet )
        {
            buffer = destBufIns.getBeginPtr();
            usedSize = destBufIns.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,UInt32 cutVer)
    {
        // CURRVERSION and BASEVERSION are both 1, so every cutVer past this clamp is 1, and that
        // value is passed down to each nested widget.
        if (0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;


        ret = destBuf.writeInt16((System.Int16)this.nRefreshLeftTime );
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }
        // The count goes out before it is range-checked, so a bad count returns an error after the
        // time and count have already been written to destBuf.
        ret = destBuf.writeInt32((System.Int32)this.iResWidgetCount );
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }
        // Valid counts are 0 through 4; a negative count and a count of 5 or more fail with
        // different codes.
        if( 0 > this.iResWidgetCount)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if( 4 < this.iResWidgetCount)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        // The array can be shorter than 4 after an unpack, so this guards the indexing below: an
        // array of length 2 with a count of 3 returns an error code here instead of throwing.
        if (this.astResWidgetList.Length < this.iResWidgetCount)
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        int i0 = 0;
        // Only the first iResWidgetCount entries are written; slots beyond the count are ignored.
        for( i0 = 0; i0 < this.iResWidgetCount; ++i0)
        {
            ret = this.astResWidgetList[i0].pack(ref destBuf, cutVer);
            if( TdrError.ErrorType.TDR_NO_ERROR != ret )
            {
                return ret;
            }
        }

        return ret;
    }

    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,UInt32 cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBufIns = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.unpack(ref srcBufIns,cutVer);
        // usedSize is updated even on failure, so the caller can see how many bytes were consumed.
        usedSize = srcBufIns.getUsedSize();

        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,UInt32 cutVer)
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


        ret = srcBuf.readInt16(ref this.nRefreshLeftTime);
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }

        ret = srcBuf.readInt32(ref this.iResWidgetCount);
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }
        // The same 0 to 4 range is enforced on input, so a count read from the buffer never
        // allocates more than 4 entries.
        if( 0 > this.iResWidgetCount)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if( 4 < this.iResWidgetCount)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        int i0 = 0;
        // The array is replaced with one exactly count long: after reading a count of 2 the
        // message holds two widgets, and packing it again with a count of 3 fails with
        // TDR_ERR_VAR_ARRAY_CONFLICT unless the caller supplies a longer array.
        this.astResWidgetList = new ResPointRefreshWidget[this.iResWidgetCount];
        for (i0 = 0; i0 < this.iResWidgetCount; i0++)
        {
            this.astResWidgetList[i0] = new ResPointRefreshWidget();
        }
        // Fresh objects are created before reading so each nested unpack fills its own record; a
        // failure part way leaves the count and the new, partly filled array in place.
        for( i0 = 0; i0 < this.iResWidgetCount; ++i0)
        {
            ret = this.astResWidgetList[i0].unpack(ref srcBuf, cutVer);
            if( TdrError.ErrorType.TDR_NO_ERROR != ret )
            {
                return ret;
            }
        }

        return ret;
    }
    public short nRefreshLeftTime;
    public int iResWidgetCount;
    /// <summary>
    /// When packing, this must hold at least iResWidgetCount entries; it starts with 4 slots, the
    /// most any valid count allows.
    /// </summary>
    public ResPointRefreshWidget[] astResWidgetList;
    /// <summary>
    /// Preallocating all 4 records lets a caller set the count and fill entries without allocating,
    /// and keeps the length check in pack from failing.
    /// </summary>
    public CSPVPResPointRefreshNtf()
    {
        this.astResWidgetList = new ResPointRefreshWidget[4];
        for (int i = 0; i < 4; i++)
        {
            this.astResWidgetList[i] = new ResPointRefreshWidget();
        }
    }
} ;

/// <summary>
/// Score notice: an int32 player count followed by that many PlayerResPointScore records, up to 10.
/// </summary>
public class CSPVPResPointScoreNtf : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

    public TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize,UInt32 cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBufIns = new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType iRet = this.pack(ref destBufIns,cutVer);
        if ( TdrError.ErrorType.TDR_NO_ERROR ==iRet )
        {
            buffer = destBufIns.getBeginPtr();
            usedSize = destBufIns.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,UInt32 cutVer)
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


        ret = destBuf.writeInt32((System.Int32)this.iPlayerCount );
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }
        if( 0 > this.iPlayerCount)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        // Counts 0 through 10 are accepted; 11 returns TDR_ERR_REFER_SURPASS_COUNT after the count
        // has already been written.
        if( 10 < this.iPlayerCount)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        if (this.astPlayerList.Length < this.iPlayerCount)
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        int i0 = 0;
        for( i0 = 0; i0 < this.iPlayerCount; ++i0)
        {
            ret = this.astPlayerList[i0].pack(ref destBuf, cutVer);
            if( TdrError.ErrorType.TDR_NO_ERROR != ret )
            {
                return ret;
            }
        }

        return ret;
    }

    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,UInt32 cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBufIns = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.unpack(ref srcBufIns,cutVer);
        usedSize = srcBufIns.getUsedSize();

        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,UInt32 cutVer)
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


        ret = srcBuf.readInt32(ref this.iPlayerCount);
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }
        if( 0 > this.iPlayerCount)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if( 10 < this.iPlayerCount)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        int i0 = 0;
        // As with the refresh notice, the array is resized to the exact count read, so 3 players
        // gives a length-3 array rather than 10 slots.
        this.astPlayerList = new PlayerResPointScore[this.iPlayerCount];
        for (i0 = 0; i0 < this.iPlayerCount; i0++)
        {
            this.astPlayerList[i0] = new PlayerResPointScore();
        }
        for( i0 = 0; i0 < this.iPlayerCount; ++i0)
        {
            ret = this.astPlayerList[i0].unpack(ref srcBuf, cutVer);
            if( TdrError.ErrorType.TDR_NO_ERROR != ret )
            {
                return ret;
            }
        }

        return ret;
    }
    public int iPlayerCount;
    public PlayerResPointScore[] astPlayerList;
    /// <summary>
    /// All 10 slots are allocated up front, so packing any valid count passes the length check
    /// until an unpack shrinks the array.
    /// </summary>
    public CSPVPResPointScoreNtf()
    {
        this.astPlayerList = new PlayerResPointScore[10];
        for (int i = 0; i < 10; i++)
        {
            this.astPlayerList[i] = new PlayerResPointScore();
        }
    }
} ;

/// <summary>
/// Fixed layout of an int32 bunker ID followed by one unsigned byte for the occupied flag, with no
/// count or nested records.
/// </summary>
public class CSPVPResPointShowingNtf : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

    public TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize,UInt32 cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBufIns = new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType iRet = this.pack(ref destBufIns,cutVer);
        if ( TdrError.ErrorType.TDR_NO_ERROR ==iRet )
        {
            buffer = destBufIns.getBeginPtr();
            usedSize = destBufIns.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,UInt32 cutVer)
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


        ret = destBuf.writeInt32((System.Int32)this.iBunkerID );
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }
        // The flag goes out as a single unsigned byte, so any value from 0 to 255 round-trips
        // unchanged.
        ret = destBuf.writeUInt8((System.Byte)this.bIsOccupied );
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }

        return ret;
    }

    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,UInt32 cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBufIns = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.unpack(ref srcBufIns,cutVer);
        usedSize = srcBufIns.getUsedSize();

        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,UInt32 cutVer)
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


        ret = srcBuf.readInt32(ref this.iBunkerID);
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }

        // Reads follow the write order; reading the byte first would misplace both fields.
        ret = srcBuf.readUInt8(ref this.bIsOccupied);
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }

        return ret;
    }
    public int iBunkerID;
    public byte bIsOccupied;
} ;

/// <summary>
/// Carries a single int32 team ID and nothing else.
/// </summary>
public class CSPVPResPointSubWinNtf : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

        return ret;
    }

    public TdrError.ErrorType pack(ref byte[] buffer, int size,ref int usedSize,UInt32 cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf destBufIns = new TdrWriteBuf(ref buffer,size);
        TdrError.ErrorType iRet = this.pack(ref destBufIns,cutVer);
        if ( TdrError.ErrorType.TDR_NO_ERROR ==iRet )
        {
            buffer = destBufIns.getBeginPtr();
            usedSize = destBufIns.getUsedSize();
        }

        return iRet;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf,UInt32 cutVer)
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


        ret = destBuf.writeInt32((System.Int32)this.iWinTeamId );
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }

        return ret;
    }

    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize,UInt32 cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBufIns = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = this.unpack(ref srcBufIns,cutVer);
        usedSize = srcBufIns.getUsedSize();

        return iRet;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf,UInt32 cutVer)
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


        ret = srcBuf.readInt32(ref this.iWinTeamId);
        if( TdrError.ErrorType.TDR_NO_ERROR != ret )
        {
            return ret;
        }

        return ret;
    }
    /// <summary>
    /// Packing writes this as a signed 32-bit integer and unpacking reads it back the same way.
    /// </summary>
    public int iWinTeamId;
} ;

}
