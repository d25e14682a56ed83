/*
 * Defines five message records that copy their public fields to and from a byte stream through
 * TdrWriteBuf and TdrReadBuf. Every class has two pack and two unpack overloads. The byte-array
 * overload checks the buffer, wraps it, hands off to the stream overload and then reports how many
 * bytes were used. The stream overloads first normalize cutVer, then write or read fields in
 * declaration order and stop at the first non-success code. Variable-length arrays go out as a
 * count followed by that many nested records, and CSGMC's string goes out as a 4-byte length
 * followed by the bytes and a zero; each unpack must read exactly what the matching pack wrote.
 */
namespace protocol
{
using tsf4g_tdr_csharp;

/**
 *@brief 客户端协议数据 
 */
public class CSClientDataRes : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public CSClientDataRes ()
    {
    }

    /// <summary>
    /// The only field this record puts on the wire, as an unsigned 16-bit value, so a packed
    /// CSClientDataRes occupies 2 bytes.
    /// </summary>
    public ushort wLen;/* 本次后台推送数据包的长度 */
    /// <summary>
    /// Both version bounds are 1 in every class here, so any cutVer normalizes to 1 and the
    /// TDR_ERR_CUTVER_TOO_SMALL branches cannot be reached while these values stay equal.
    /// </summary>
    public static readonly uint BASEVERSION = (uint)1;
    public static readonly uint CURRVERSION = (uint)1;
    /// <summary>
    /// Reports success without touching any field, so fields keep their C# defaults or whatever the
    /// constructor set.
    /// </summary>
    public TdrError.ErrorType construct ()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        // Rejects a null or empty array, and a size larger than the array; size otherwise caps how
        // many bytes TdrWriteBuf may use from the array.
        if ((buffer == null) || (buffer.GetLength (0) == 0) || (size > buffer.GetLength (0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        else
        {
            TdrWriteBuf destBuf = new TdrWriteBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.pack (ref destBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                // Runs only on success, so on failure the caller's buffer reference and usedSize
                // are left exactly as passed in.
                buffer = destBuf.getBeginPtr ();
                usedSize = destBuf.getUsedSize ();
            }
            return iRet;
        }
    }

    public TdrError.ErrorType pack (ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        // A cutVer of 0 means "current", and a request newer than this record knows is clamped
        // down. For example, 0 becomes 1 and 7 becomes 1, and the later nested records receive the
        // clamped value.
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        // Must stay in step with the readUInt16 in unpack; changing the width or order here breaks
        // every peer that decodes this record.
        iRet = destBuf.writeUInt16 (this.wLen);

        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        return iRet;
    }


    public TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ((buffer == null) || (buffer.GetLength (0) == 0) || (size > buffer.GetLength (0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        else
        {
            // Unlike pack, this sets usedSize even when unpack fails, so a caller can see how far
            // decoding got before the error.
            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.unpack (ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize ();
            return iRet;
        }
    }

    public TdrError.ErrorType unpack (ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ( (cutVer == 0) || (CURRVERSION < cutVer) )
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        // On failure wLen may keep its old value; the caller should check the returned code before
        // using it.
        iRet = srcBuf.readUInt16 ( ref this.wLen );
        if ( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
            return iRet;
        }

        return iRet;
    }
}// CSClientDataRes

/**
 *@brief 公告
 */
public class CSNotice : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public CSNotice ()
    {
        // Fills all five slots up front, so a freshly built CSNotice can be packed with any bNum
        // from 0 to 5 without further setup.
        this.astOneNotice = new CSOneNotice[5];
        for (int i=0; i<5; ++i)
        {
            this.astOneNotice[i] = new CSOneNotice ();
        }
    }

    public static readonly uint BASEVERSION = (uint)1;
    public static readonly uint CURRVERSION = (uint)1;
    /// <summary>
    /// Count of notices that pack sends and unpack expects; only the first bNum entries of
    /// astOneNotice are used in either direction.
    /// </summary>
    public byte bNum;
    /// <summary>
    /// The array length and bNum are separate values. The constructor gives the array 5 elements,
    /// while unpack resizes it to exactly the count it read.
    /// </summary>
    public CSOneNotice[] astOneNotice; /* 具体公告，最多5条,支持字符换行显示 */
    public TdrError.ErrorType construct ()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ((buffer == null) || (buffer.GetLength (0) == 0) || (size > buffer.GetLength (0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        else
        {
            TdrWriteBuf destBuf = new TdrWriteBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.pack (ref destBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr ();
                usedSize = destBuf.getUsedSize ();
            }
            return iRet;
        }
    }

    public TdrError.ErrorType pack (ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        // The count byte is written before it is checked below, so the error paths that follow
        // return after one byte has already gone into destBuf.
        iRet = destBuf.writeUInt8(this.bNum);

        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        // Five is the fixed cap, matching the constructor's allocation; for example, bNum 6
        // returns TDR_ERR_REFER_SURPASS_COUNT.
        if (5 < this.bNum)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        // Catches an array shorter than the count. This happens after an unpack has resized it: if
        // 2 notices were read and bNum is then set to 3, packing returns
        // TDR_ERR_VAR_ARRAY_CONFLICT.
        if (this.astOneNotice.Length < (int)this.bNum)
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }

        for (int i = 0; i < this.bNum; i++)
        {
            // Each notice appends itself to the same destBuf, using the already normalized cutVer.
            iRet = astOneNotice[i].pack(ref destBuf, cutVer);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }

        return iRet;
    }


    public TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ((buffer == null) || (buffer.GetLength (0) == 0) || (size > buffer.GetLength (0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        else
        {
            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.unpack (ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize ();
            return iRet;
        }
    }

    public TdrError.ErrorType unpack (ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ( (cutVer == 0) || (CURRVERSION < cutVer) )
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        // The count is read first, because it decides how many nested notices follow in the
        // stream.
        iRet = srcBuf.readUInt8 ( ref this.bNum );
        if ( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
            return iRet;
        }

        // Rejects a count above 5 before anything is allocated, so a bad byte cannot cause a large
        // allocation.
        if (5 < this.bNum)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        // Replaces the preallocated array with one of exactly bNum elements. A count of 0 leaves
        // an empty array, and any earlier notices are dropped.
        this.astOneNotice = new CSOneNotice[this.bNum];
        for (int i = 0; i < this.bNum; i++)
        {
            this.astOneNotice[i] = new CSOneNotice();
        }

        // Allocation and decoding are separate passes. If notice k fails, every slot still holds a
        // default-constructed object, and bNum keeps the value that was read.
        for (int i = 0; i < this.bNum; i++)
        {
            iRet = astOneNotice[i].unpack(ref srcBuf, cutVer);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        return iRet;
    }
}// CSNotice

/**
 *@brief int32属性单元
 */
public class Int32AttrUnit : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public Int32AttrUnit ()
    {
    }

    public static readonly uint BASEVERSION = (uint)1;
    public static readonly uint CURRVERSION = (uint)1;
    /// <summary>
    /// Wire layout is the 16-bit type followed by the 32-bit value, 6 bytes per unit; pack and
    /// unpack must keep that order.
    /// </summary>
    public short nAttrType; /* 属性类型 */
    public int iAttrValue; /* 属性数值 */
    public TdrError.ErrorType construct ()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ((buffer == null) || (buffer.GetLength (0) == 0) || (size > buffer.GetLength (0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        else
        {
            TdrWriteBuf destBuf = new TdrWriteBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.pack (ref destBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr ();
                usedSize = destBuf.getUsedSize ();
            }
            return iRet;
        }
    }

    public TdrError.ErrorType pack (ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet = destBuf.writeInt16(this.nAttrType);

        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        // Runs only after the type was written successfully, so a failure here leaves 2 bytes of a
        // partial unit in destBuf.
        iRet = destBuf.writeInt32(this.iAttrValue);

        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        return iRet;
    }


    public TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ((buffer == null) || (buffer.GetLength (0) == 0) || (size > buffer.GetLength (0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        else
        {
            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.unpack (ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize ();
            return iRet;
        }
    }

    public TdrError.ErrorType unpack (ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ( (cutVer == 0) || (CURRVERSION < cutVer) )
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet = srcBuf.readInt16 ( ref this.nAttrType );
        if ( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
            return iRet;
        }

        // Reading stops at the first failure, so a short buffer can leave nAttrType updated while
        // iAttrValue keeps its previous value.
        iRet = srcBuf.readInt32 ( ref this.iAttrValue );
        if ( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
            return iRet;
        }

        return iRet;
    }
}// Int32AttrUnit

/**
 *@brief int64属性单元
 */
public class Int64AttrUnit : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public Int64AttrUnit ()
    {
    }

    public static readonly uint BASEVERSION = (uint)1;
    public static readonly uint CURRVERSION = (uint)1;
    public short nAttrType; /* 属性类型 */
    /// <summary>
    /// Sent as an unsigned 64-bit value after the 16-bit type, 10 bytes per unit in total.
    /// </summary>
    public ulong ullAttrValue; /* 属性数值 */
    public TdrError.ErrorType construct ()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ((buffer == null) || (buffer.GetLength (0) == 0) || (size > buffer.GetLength (0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        else
        {
            TdrWriteBuf destBuf = new TdrWriteBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.pack (ref destBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr ();
                usedSize = destBuf.getUsedSize ();
            }
            return iRet;
        }
    }

    public TdrError.ErrorType pack (ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet = destBuf.writeInt16(this.nAttrType);

        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        // Mirrors readUInt64 in unpack; switching this to a signed write would alter how peers
        // interpret the stored value.
        iRet = destBuf.writeUInt64(this.ullAttrValue);

        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        return iRet;
    }


    public TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ((buffer == null) || (buffer.GetLength (0) == 0) || (size > buffer.GetLength (0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        else
        {
            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.unpack (ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize ();
            return iRet;
        }
    }

    public TdrError.ErrorType unpack (ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ( (cutVer == 0) || (CURRVERSION < cutVer) )
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        iRet = srcBuf.readInt16 ( ref this.nAttrType );
        if ( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
            return iRet;
        }

        iRet = srcBuf.readUInt64 ( ref this.ullAttrValue );
        if ( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
            return iRet;
        }

        return iRet;
    }
}// Int64AttrUnit

/**
 *@brief 返回单个角色数据错误码时附带的消息包 
 */
public class CSAttrList : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public CSAttrList ()
    {
        // Preallocates the maximum of 20 32-bit units and 5 64-bit units, the same caps pack and
        // unpack enforce.
        this.astInt32Unit = new Int32AttrUnit[20];
        for (int i=0; i<20; ++i)
        {
            this.astInt32Unit[i] = new Int32AttrUnit ();
        }
        this.astInt64Unit = new Int64AttrUnit[5];
        for (int i=0; i<5; ++i)
        {
            this.astInt64Unit[i] = new Int64AttrUnit ();
        }
    }

    public static readonly uint BASEVERSION = (uint)1;
    public static readonly uint CURRVERSION = (uint)1;
    /// <summary>
    /// Signed byte, so a negative count can be stored here; pack and unpack reject it with
    /// TDR_ERR_MINUS_REFER_VALUE. Valid range is 0 to 20.
    /// </summary>
    public sbyte chInt32Total; /* 32位属性个数 */
    public Int32AttrUnit[] astInt32Unit;
    /// <summary>
    /// Signed byte with a valid range of 0 to 5, checked the same way as chInt32Total.
    /// </summary>
    public sbyte chInt64Total; /* 64位属性个数 */
    public Int64AttrUnit[] astInt64Unit;
    public TdrError.ErrorType construct ()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ((buffer == null) || (buffer.GetLength (0) == 0) || (size > buffer.GetLength (0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        else
        {
            TdrWriteBuf destBuf = new TdrWriteBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.pack (ref destBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr ();
                usedSize = destBuf.getUsedSize ();
            }
            return iRet;
        }
    }

    public TdrError.ErrorType pack (ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        // Layout is the int32 count, the int32 units, the int64 count, then the int64 units. For
        // example, 2 and 1 units take 1 + 2*6 + 1 + 10 = 24 bytes.
        iRet = destBuf.writeInt8(this.chInt32Total);

        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        if (0 > this.chInt32Total)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }

        if (20 < this.chInt32Total)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        // Guards against an array that unpack shrank to a smaller count, just as in CSNotice.
        if (this.astInt32Unit.Length < (int)this.chInt32Total)
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }

        // All int32 units must be written before the int64 count, because the reader only learns
        // that count after consuming every int32 unit.
        for (int i = 0; i < this.chInt32Total; i++)
        {
            iRet = astInt32Unit[i].pack(ref destBuf, cutVer);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }

        // Each count and its checks follow immediately after the previous array, so a failure here
        // returns with the int32 section already written.
        iRet = destBuf.writeInt8(this.chInt64Total);

        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }

        if (0 > this.chInt64Total)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }

        if (5 < this.chInt64Total)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        if (this.astInt64Unit.Length < (int)this.chInt64Total)
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }

        for (int i = 0; i < this.chInt64Total; i++)
        {
            iRet = astInt64Unit[i].pack(ref destBuf, cutVer);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }

        return iRet;
    }


    public TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ((buffer == null) || (buffer.GetLength (0) == 0) || (size > buffer.GetLength (0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        else
        {
            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.unpack (ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize ();
            return iRet;
        }
    }

    public TdrError.ErrorType unpack (ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ( (cutVer == 0) || (CURRVERSION < cutVer) )
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        // The sbyte is read as-is and then range-checked, so a byte above 127 arrives negative and
        // is rejected.
        iRet = srcBuf.readInt8 ( ref this.chInt32Total );
        if ( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
            return iRet;
        }

        if (0 > this.chInt32Total)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }

        if (20 < this.chInt32Total)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        // Resizes to exactly the count that was read, discarding the 20 preallocated units; a
        // later pack with a larger count will hit the array-length check.
        this.astInt32Unit = new Int32AttrUnit[this.chInt32Total];
        for (int i = 0; i < this.chInt32Total; i++)
        {
            this.astInt32Unit[i] = new Int32AttrUnit();
        }

        for (int i = 0; i < this.chInt32Total; i++)
        {
            iRet = astInt32Unit[i].unpack(ref srcBuf, cutVer);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        // Can only be read once the int32 section has been fully consumed, since the counts are
        // interleaved with their arrays.
        iRet = srcBuf.readInt8 ( ref this.chInt64Total );
        if ( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
            return iRet;
        }

        if (0 > this.chInt64Total)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }

        if (5 < this.chInt64Total)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }

        // Same exact-size reallocation for the int64 units; if a unit fails below, the remaining
        // slots stay default-constructed.
        this.astInt64Unit = new Int64AttrUnit[this.chInt64Total];
        for (int i = 0; i < this.chInt64Total; i++)
        {
            this.astInt64Unit[i] = new Int64AttrUnit();
        }

        for (int i = 0; i < this.chInt64Total; i++)
        {
            iRet = astInt64Unit[i].unpack(ref srcBuf, cutVer);
            if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
            {
                return iRet;
            }
        }
        return iRet;
    }
}// CSAttrList

/**
 *@brief GM命令通信包
 */
public class CSGMC : tsf4g_csharp_interface, IPackable, IUnpackable
{
    public CSGMC ()
    {
        // A fixed 128-byte buffer that is expected to hold a zero-terminated command string; pack
        // sends only the bytes before the first zero, plus one zero byte.
        this.szGMStr = new byte[128];
    }

    public static readonly uint BASEVERSION = (uint)1;
    public static readonly uint CURRVERSION = (uint)1;
    public byte[] szGMStr; /* GM命令 */
    /// <summary>
    /// Upper bound on the received string length including its terminator; unpack uses it to decide
    /// whether the array may be grown.
    /// </summary>
    public static readonly uint LENGTH_szGMStr = 128;
    public TdrError.ErrorType construct ()
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        return iRet;
    }

    public TdrError.ErrorType pack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ((buffer == null) || (buffer.GetLength (0) == 0) || (size > buffer.GetLength (0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        else
        {
            TdrWriteBuf destBuf = new TdrWriteBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.pack (ref destBuf, cutVer);
            if (iRet == TdrError.ErrorType.TDR_NO_ERROR)
            {
                buffer = destBuf.getBeginPtr ();
                usedSize = destBuf.getUsedSize ();
            }
            return iRet;
        }
    }

    public TdrError.ErrorType pack (ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ((cutVer == 0) || (CURRVERSION < cutVer))
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // Marks the position of the 4-byte length prefix, which is filled in only after the string
        // has been written and its size is known.
        int iBeforeExpend = destBuf.getUsedSize ();

        // Claims 4 bytes for the prefix, so the used size read next marks where the string bytes
        // begin.
        iRet = destBuf.reserve (4);
        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }
        int iAfterExpend = destBuf.getUsedSize ();
        int iStrLen = TdrTypeUtil.cstrlen (this.szGMStr);
        // A length of 128 or more would leave no room for the terminator within the 128-byte
        // limit, so it is rejected before anything is written after the prefix.
        if (iStrLen >= 128)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
        }
        iRet = destBuf.writeCString ( this.szGMStr, iStrLen );
        if ( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
            return iRet;
        }
        // The terminator is written explicitly instead of being taken from the array, so the
        // stream always ends the string with one zero byte.
        iRet = destBuf.writeUInt8(0);
        if (iRet != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return iRet;
        }
        // Counts everything written after the prefix, which is the string length plus 1. For
        // example, "abc" gives 3 + 1 = 4, so the record spans 4 + 4 = 8 bytes.
        uint dataLen = (uint)(destBuf.getUsedSize() - iAfterExpend);
        // Back-fills the prefix at the remembered offset instead of appending, so the length
        // appears before the string on the wire.
        iRet = destBuf.writeUInt32(dataLen, iBeforeExpend);
        if( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
            return iRet;
        }

        return iRet;
    }


    public TdrError.ErrorType unpack (ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if ((buffer == null) || (buffer.GetLength (0) == 0) || (size > buffer.GetLength (0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        else
        {
            TdrReadBuf srcBuf = new TdrReadBuf (ref buffer, size);
            TdrError.ErrorType iRet = this.unpack (ref srcBuf, cutVer);
            usedSize = srcBuf.getUsedSize ();
            return iRet;
        }
    }

    public TdrError.ErrorType unpack (ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
        if ( (cutVer == 0) || (CURRVERSION < cutVer) )
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        uint iDataLen = 0;
        // The 4-byte prefix says how many bytes follow, terminator included.
        iRet = srcBuf.readUInt32 ( ref iDataLen );
        if ( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
            return iRet;
        }
        // Refuses a length longer than what remains in srcBuf, before any array is touched.
        if ( (int)iDataLen > srcBuf.getLeftSize() )
        {
            return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
        }
        // 动态数组字符串压缩方式处理
        if (((int)iDataLen > this.szGMStr.GetLength(0)))
        {
            // Grows the array only when the incoming length exceeds its current size and stays
            // within 128. With the constructor's 128-byte array this grow branch never allocates,
            // because any longer length fails instead.
            if (iDataLen <= LENGTH_szGMStr)
            {
                this.szGMStr = new byte[iDataLen];
            }
            else
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
        }
        // A zero length is rejected, because at least the terminating zero must be present.
        if (1 > iDataLen)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
        }
        // Reads iDataLen bytes into the front of szGMStr; any bytes beyond that keep whatever they
        // held before.
        iRet = srcBuf.readCString( ref this.szGMStr, (int)iDataLen );
        if ( iRet != TdrError.ErrorType.TDR_NO_ERROR )
        {
            return iRet;
        }
        // The last byte received must be the terminator that pack writes explicitly.
        if (this.szGMStr[iDataLen-1] != 0)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }
        // Requires the first zero to be the last byte received, so no zero may appear earlier. For
        // example, iDataLen 4 with bytes a, b, 0, 0 gives 2 + 1 = 3, which does not match 4, so
        // the call returns a conflict.
        int iStrLen = TdrTypeUtil.cstrlen(this.szGMStr) + 1;
        if ((long)iDataLen != iStrLen)
        {
            return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
        }

        return iRet;
    }
}// CSGMC

}// namespace
