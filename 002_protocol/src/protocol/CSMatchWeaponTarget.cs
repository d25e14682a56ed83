/*
 * Holds the fields of several small messages and converts each message to and from a binary buffer
 * with the TDR reader and writer types. In every class, the pack method writes the fields in
 * declaration order and unpack reads them back in that same order. A version number, cutVer,
 * decides which fields are on the wire: a field whose VERSION_ constant is above cutVer is left
 * out when packing and reset to zero when unpacking. The byte-array overloads only check the
 * buffer, wrap it, and hand off to the buffer overloads. Both sides must use the same cutVer, or
 * the byte layouts will not line up.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
/// <summary>
/// Wire order is chReserve, iWeaponResId, iWeaponInstId, iShootAmmoCount, chIsFastReload. Only
/// chReserve is written at every version. For example, at cutVer 300 only chReserve and
/// iWeaponResId go out, since the other gates are 400 and 516.
/// </summary>
public class CSMatchReloadWeaponReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	/// <summary>
	/// Leaves every field at its default of zero. The generated construct method adds no other
	/// setup.
	/// </summary>
	public CSMatchReloadWeaponReq ()
	{
	}
	/// <summary>
	/// This is the lowest cutVer the pack and unpack methods accept. They return
	/// TDR_ERR_CUTVER_TOO_SMALL below it, after first turning 0 into CURRVERSION.
	/// </summary>
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// This is the newest layout. A cutVer of 0, or any value above this, is treated as this value,
	/// so every field is on the wire.
	/// </summary>
	public static readonly uint CURRVERSION = 516;


    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:char
    /// </remarks>>>>>>>>>
    public sbyte chReserve;
    /// <summary>
    /// iWeaponResId is packed and unpacked only when the normalized cutVer is at least this value.
    /// Below it, unpack sets the field to zero.
    /// </summary>
    public static readonly uint VERSION_iWeaponResId = 121;
    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:int
    /// </remarks>>>>>>>>>
    public int iWeaponResId;
    /// <summary>
    /// Both iWeaponInstId and iShootAmmoCount share gate 400. A cutVer from 121 to 399 carries
    /// iWeaponResId but neither of these.
    /// </summary>
    public static readonly uint VERSION_iWeaponInstId = 400;
    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:int
    /// </remarks>>>>>>>>>
    public int iWeaponInstId;
    public static readonly uint VERSION_iShootAmmoCount = 400;
    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:int
    /// </remarks>>>>>>>>>
    public int iShootAmmoCount;
    /// <summary>
    /// This gate equals CURRVERSION, so the flag is on the wire only when packing or unpacking at
    /// the full current layout.
    /// </summary>
    public static readonly uint VERSION_chIsFastReload = 516;
    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:char
    /// </remarks>>>>>>>>>
    public sbyte chIsFastReload;

    /// <summary>
    /// Returns success without touching any field. Callers that call it before filling a message
    /// get the zero defaults from construction.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;  
		return tdr_ret;

    }
    /// <summary>
    /// Rejects a null or empty array, and a size larger than the array. If the inner pack fails,
    /// buffer and usedSize are left as the caller passed them.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {  
        if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        // The writer is limited to size bytes of the array. A write that runs past that limit
        // comes back as an error code from the inner pack.
        TdrWriteBuf dest_buf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType ret = pack(ref dest_buf, cutVer);
        if (ret == TdrError.ErrorType.TDR_NO_ERROR)
        {
            // The caller's buffer reference is replaced with the writer's start buffer. usedSize
            // then tells how many bytes of it hold the message.
            buffer = dest_buf.getBeginPtr();
            usedSize = dest_buf.getUsedSize();
        }

        return ret;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    { 
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;
        // Normalizes the version. For example, cutVer 0 or 1000 becomes 516, while cutVer 200
        // stays 200 and writes only chReserve and iWeaponResId.
        if (cutVer ==0 || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if( cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        // Written before any version check, so every layout starts with this byte. Moving it would
        // shift all later fields for the reader.
        tdr_ret = destBuf.writeInt8((sbyte)chReserve  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        
        // The gates are checked in the same order as the fields are declared. unpack mirrors this
        // order exactly, so the two stay byte-compatible.
        if(VERSION_iWeaponResId <= cutVer)
        {
        
        tdr_ret = destBuf.writeInt32((int)iWeaponResId  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }
        
        if(VERSION_iWeaponInstId <= cutVer)
        {
        
        tdr_ret = destBuf.writeInt32((int)iWeaponInstId  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }
        
        if(VERSION_iShootAmmoCount <= cutVer)
        {
        
        tdr_ret = destBuf.writeInt32((int)iShootAmmoCount  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }
        
        if(VERSION_chIsFastReload <= cutVer)
        {
        
        tdr_ret = destBuf.writeInt8((sbyte)chIsFastReload  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }

		return tdr_ret;
    }

    /// <summary>
    /// Uses the same buffer checks as pack. Unlike pack, usedSize is assigned whether or not the
    /// inner unpack succeeds, so on failure it shows how far reading got.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {  
        if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf src_buf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = unpack(ref src_buf, cutVer);

        usedSize = src_buf.getUsedSize();

        return ret;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    { 
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;
        // Applies the same normalization as pack. Reading with a cutVer other than the one the
        // sender packed with misreads every gated field.
        if (cutVer ==0 || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if( cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        // If a read fails partway, the fields already read keep their new values, and the fields
        // after it keep whatever the object held before.
        tdr_ret = srcBuf.readInt8(ref chReserve);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        
        if(VERSION_iWeaponResId <= cutVer)
        {
        
        tdr_ret = srcBuf.readInt32(ref iWeaponResId);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }
        else
        {
            // Zeroing here keeps a value from an earlier unpack into the same object from
            // surviving when an older layout leaves this field out.
            iWeaponResId = new int();
        }
        
        
        if(VERSION_iWeaponInstId <= cutVer)
        {
        
        tdr_ret = srcBuf.readInt32(ref iWeaponInstId);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }
        else
        {
            iWeaponInstId = new int();
        }
        
        
        if(VERSION_iShootAmmoCount <= cutVer)
        {
        
        tdr_ret = srcBuf.readInt32(ref iShootAmmoCount);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }
        else
        {
            // Same reset for the ammo count when cutVer is below 400.
            iShootAmmoCount = new int();
        }
        
        
        if(VERSION_chIsFastReload <= cutVer)
        {
        
        tdr_ret = srcBuf.readInt8(ref chIsFastReload);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }
        else
        {
            // Resets the fast-reload flag to zero for every layout older than 516.
            chIsFastReload = new sbyte();
        }

		return tdr_ret;
    }
};

/// <summary>
/// Layout is chReserve followed by iWeaponResId. Because iWeaponResId's gate equals CURRVERSION
/// 410, any explicit cutVer from 1 to 409 carries only chReserve.
/// </summary>
public class CSMatchReloadWeaponNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSMatchReloadWeaponNotify ()
	{
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 410;


    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:char
    /// </remarks>>>>>>>>>
    public sbyte chReserve;
    /// <summary>
    /// With this gate at 410, a message unpacked at cutVer 400 always ends with iWeaponResId set to
    /// zero.
    /// </summary>
    public static readonly uint VERSION_iWeaponResId = 410;
    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:int
    /// </remarks>>>>>>>>>
    public int iWeaponResId;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;  
		return tdr_ret;

    }
    /// <summary>
    /// This is the same buffer check and delegation as the other byte-array pack methods. buffer
    /// and usedSize change only on success.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {  
        if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf dest_buf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType ret = pack(ref dest_buf, cutVer);
        if (ret == TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = dest_buf.getBeginPtr();
            usedSize = dest_buf.getUsedSize();
        }

        return ret;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    { 
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;
        // A cutVer of 0, or anything above 410, becomes 410 and includes iWeaponResId.
        if (cutVer ==0 || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if( cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        // chReserve is the only field written regardless of version.
        tdr_ret = destBuf.writeInt8((sbyte)chReserve  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        
        if(VERSION_iWeaponResId <= cutVer)
        {
        
        tdr_ret = destBuf.writeInt32((int)iWeaponResId  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }

		return tdr_ret;
    }

    /// <summary>
    /// usedSize is set even when the inner unpack returns an error.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {  
        if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf src_buf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = unpack(ref src_buf, cutVer);

        usedSize = src_buf.getUsedSize();

        return ret;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    { 
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;
        if (cutVer ==0 || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if( cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        // The read order must match the pack order above: chReserve first, then the gated
        // iWeaponResId.
        tdr_ret = srcBuf.readInt8(ref chReserve);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        
        if(VERSION_iWeaponResId <= cutVer)
        {
        
        tdr_ret = srcBuf.readInt32(ref iWeaponResId);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }
        else
        {
            // Clears any previous iWeaponResId when the layout is older than 410.
            iWeaponResId = new int();
        }

		return tdr_ret;
    }
};

/// <summary>
/// Layout is iDestWeaponResId, which is always present, then iDestWeaponSkinAvatarId from version
/// 534. For example, cutVer 533 carries only the first int, while 0 or 534 carries both.
/// </summary>
public class CSMatchSwitchWeaponReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSMatchSwitchWeaponReq ()
	{
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 534;


    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:int
    /// </remarks>>>>>>>>>
    public int iDestWeaponResId;
    /// <summary>
    /// This gate equals CURRVERSION. The skin id is on the wire only in the full current layout.
    /// </summary>
    public static readonly uint VERSION_iDestWeaponSkinAvatarId = 534;
    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:int
    /// </remarks>>>>>>>>>
    public int iDestWeaponSkinAvatarId;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;  
		return tdr_ret;

    }
    /// <summary>
    /// Fails without changing buffer or usedSize if the array is null, empty or shorter than size,
    /// or if any write fails.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {  
        if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf dest_buf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType ret = pack(ref dest_buf, cutVer);
        if (ret == TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = dest_buf.getBeginPtr();
            usedSize = dest_buf.getUsedSize();
        }

        return ret;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    { 
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;
        // A cutVer of 0, or anything above 534, becomes 534, so both ints are written.
        if (cutVer ==0 || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if( cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        // This ungated int is always the first value in the message.
        tdr_ret = destBuf.writeInt32((int)iDestWeaponResId  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        
        if(VERSION_iDestWeaponSkinAvatarId <= cutVer)
        {
        
        tdr_ret = destBuf.writeInt32((int)iDestWeaponSkinAvatarId  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }

		return tdr_ret;
    }

    /// <summary>
    /// usedSize reflects the reader's position even if reading failed.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {  
        if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf src_buf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = unpack(ref src_buf, cutVer);

        usedSize = src_buf.getUsedSize();

        return ret;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    { 
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;
        if (cutVer ==0 || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if( cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        // Reads in the same order the fields were packed.
        tdr_ret = srcBuf.readInt32(ref iDestWeaponResId);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        
        if(VERSION_iDestWeaponSkinAvatarId <= cutVer)
        {
        
        tdr_ret = srcBuf.readInt32(ref iDestWeaponSkinAvatarId);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }
        else
        {
            // Below version 534 the skin id is not on the wire, so it is reset to zero rather than
            // keeping an old value.
            iDestWeaponSkinAvatarId = new int();
        }

		return tdr_ret;
    }
};

/// <summary>
/// Has the same fields, versions and layout as CSMatchSwitchWeaponReq, so bytes packed by one
/// unpack into the other at the same cutVer.
/// </summary>
public class CSMatchSwitchWeaponNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSMatchSwitchWeaponNotify ()
	{
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 534;


    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:int
    /// </remarks>>>>>>>>>
    public int iDestWeaponResId;
    /// <summary>
    /// The skin id appears only when the normalized cutVer reaches 534.
    /// </summary>
    public static readonly uint VERSION_iDestWeaponSkinAvatarId = 534;
    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:int
    /// </remarks>>>>>>>>>
    public int iDestWeaponSkinAvatarId;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;  
		return tdr_ret;

    }
    /// <summary>
    /// Buffer and usedSize are updated only on a successful pack.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {  
        if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf dest_buf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType ret = pack(ref dest_buf, cutVer);
        if (ret == TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = dest_buf.getBeginPtr();
            usedSize = dest_buf.getUsedSize();
        }

        return ret;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    { 
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;
        // Normalizes cutVer: 0, or anything above 534, becomes 534.
        if (cutVer ==0 || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if( cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        tdr_ret = destBuf.writeInt32((int)iDestWeaponResId  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        
        if(VERSION_iDestWeaponSkinAvatarId <= cutVer)
        {
        
        tdr_ret = destBuf.writeInt32((int)iDestWeaponSkinAvatarId  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }

		return tdr_ret;
    }

    /// <summary>
    /// usedSize is assigned regardless of the result of the inner unpack.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {  
        if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf src_buf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = unpack(ref src_buf, cutVer);

        usedSize = src_buf.getUsedSize();

        return ret;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    { 
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;
        if (cutVer ==0 || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if( cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        // The first value read is the destination weapon id, matching the pack order.
        tdr_ret = srcBuf.readInt32(ref iDestWeaponResId);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        
        if(VERSION_iDestWeaponSkinAvatarId <= cutVer)
        {
        
        tdr_ret = srcBuf.readInt32(ref iDestWeaponSkinAvatarId);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }
        else
        {
            // The skin id is zeroed when the layout predates it.
            iDestWeaponSkinAvatarId = new int();
        }

		return tdr_ret;
    }
};

/// <summary>
/// Holds a single unsigned 16-bit value with no version gates. BASEVERSION and CURRVERSION are both
/// 1, so every accepted cutVer produces the same layout.
/// </summary>
public class CSMatchChangeTargetReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSMatchChangeTargetReq ()
	{
	}
	public static readonly uint BASEVERSION = 1;
	/// <summary>
	/// Any cutVer, whether 0, 1 or 5, normalizes to 1 here, since 0 and anything above 1 are
	/// replaced by CURRVERSION.
	/// </summary>
	public static readonly uint CURRVERSION = 1;


    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:WORD
    /// </remarks>>>>>>>>>
    public ushort wTargetCharId;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;  
		return tdr_ret;

    }
    /// <summary>
    /// Fails if the array is null, empty or shorter than size. On success the caller's buffer is
    /// replaced and usedSize is set.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {  
        if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf dest_buf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType ret = pack(ref dest_buf, cutVer);
        if (ret == TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = dest_buf.getBeginPtr();
            usedSize = dest_buf.getUsedSize();
        }

        return ret;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    { 
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;
        if (cutVer ==0 || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if( cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        // The whole message is this one value.
        tdr_ret = destBuf.writeUInt16((ushort)wTargetCharId  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }

		return tdr_ret;
    }

    /// <summary>
    /// usedSize is set even when the read fails.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {  
        if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf src_buf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = unpack(ref src_buf, cutVer);

        usedSize = src_buf.getUsedSize();

        return ret;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    { 
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;
        if (cutVer ==0 || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if( cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        // On failure the field may be left unchanged, depending on the reader.
        tdr_ret = srcBuf.readUInt16(ref wTargetCharId);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }

		return tdr_ret;
    }
};

/// <summary>
/// Same single-field, unversioned layout as CSMatchChangeTargetReq.
/// </summary>
public class CSMatchChangeTargetNotify : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSMatchChangeTargetNotify ()
	{
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;


    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:WORD
    /// </remarks>>>>>>>>>
    public ushort wTargetCharId;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;  
		return tdr_ret;

    }
    /// <summary>
    /// Same check-wrap-delegate pattern. Outputs change only on success.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {  
        if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf dest_buf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType ret = pack(ref dest_buf, cutVer);
        if (ret == TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = dest_buf.getBeginPtr();
            usedSize = dest_buf.getUsedSize();
        }

        return ret;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    { 
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;
        if (cutVer ==0 || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if( cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        // The whole message is this one value.
        tdr_ret = destBuf.writeUInt16((ushort)wTargetCharId  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }

		return tdr_ret;
    }

    /// <summary>
    /// usedSize is set whether or not the read succeeds.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {  
        if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf src_buf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = unpack(ref src_buf, cutVer);

        usedSize = src_buf.getUsedSize();

        return ret;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    { 
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;
        if (cutVer ==0 || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if( cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        // This single read makes up the whole unpack.
        tdr_ret = srcBuf.readUInt16(ref wTargetCharId);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }

		return tdr_ret;
    }
};

/// <summary>
/// Carries a variable-length list: iTargetIdCount is written first, then that many 16-bit ids. The
/// two source fields follow, from version 614. For example, count 3 at cutVer 614 gives parallel
/// id, count, three ids, source type, source id.
/// </summary>
public class CSMatchTriggerParallelReq : tsf4g_csharp_interface, tsf4g_tdr_csharp.IPackable, tsf4g_tdr_csharp.IUnpackable
{
	public CSMatchTriggerParallelReq ()
	{
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 614;


    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:int
    /// </remarks>>>>>>>>>
    public int iParallelId;
    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:int
    /// </remarks>>>>>>>>>
    public int iTargetIdCount;
    /// <summary>
    /// This is the upper bound on iTargetIdCount, checked in both pack and unpack.
    /// </summary>
    public const int PROTOCOLIMPL__TARGETIDLIST_COUNT =  10  ;
    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:WORD
    /// </remarks>>>>>>>>>
    public ushort[] TargetIdList = new ushort[10];
    /// <summary>
    /// chSrcType and iSrcId share gate 614, which equals CURRVERSION. Both appear only in the full
    /// current layout.
    /// </summary>
    public static readonly uint VERSION_chSrcType = 614;
    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:char
    /// </remarks>>>>>>>>>
    public sbyte chSrcType;
    public static readonly uint VERSION_iSrcId = 614;
    
    /// <<<<<<<<<
    /// <remarks>
    /// 原始类型:int
    /// </remarks>>>>>>>>>
    public int iSrcId;

    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;  
		return tdr_ret;

    }
    /// <summary>
    /// On any error, including a bad count, buffer and usedSize are returned unchanged to the
    /// caller.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {  
        if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrWriteBuf dest_buf = new TdrWriteBuf(ref buffer, size);
        TdrError.ErrorType ret = pack(ref dest_buf, cutVer);
        if (ret == TdrError.ErrorType.TDR_NO_ERROR)
        {
            buffer = dest_buf.getBeginPtr();
            usedSize = dest_buf.getUsedSize();
        }

        return ret;
    }

    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    { 
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;
        if (cutVer ==0 || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if( cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        // These two ints are ungated, so every layout begins with the parallel id followed by the
        // count.
        tdr_ret = destBuf.writeInt32((int)iParallelId  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        // The count is written before it is checked. A bad count therefore leaves it in the
        // writer, but the error return means the byte-array pack does not report it.
        tdr_ret = destBuf.writeInt32((int)iTargetIdCount  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        // Checks run in order: a negative count, then a count above 10, then an array shorter than
        // the count. For example, after an unpack shrank the list to 3 entries, setting the count
        // to 5 fails with TDR_ERR_VAR_ARRAY_CONFLICT.
        if (0 > iTargetIdCount)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        else if (PROTOCOLIMPL__TARGETIDLIST_COUNT < iTargetIdCount)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        else if (TargetIdList.Length < iTargetIdCount )
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        
        // Only the first iTargetIdCount entries are written. With count 2 and a 10-slot array,
        // entries 2 to 9 are ignored.
        for  (int i0 = 0; i0< iTargetIdCount; ++i0)
        {
        
        tdr_ret = destBuf.writeUInt16((ushort)TargetIdList[i0]  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }
        
        // The source fields are written only at cutVer 614, which includes cutVer 0 after
        // normalization.
        if(VERSION_chSrcType <= cutVer)
        {
        
        tdr_ret = destBuf.writeInt8((sbyte)chSrcType  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }
        
        if(VERSION_iSrcId <= cutVer)
        {
        
        tdr_ret = destBuf.writeInt32((int)iSrcId  );
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }

		return tdr_ret;
    }

    /// <summary>
    /// usedSize is assigned even when unpack stops early on a bad count or a short read.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {  
        if ((buffer == null) || (buffer.GetLength(0) == 0) || (size > buffer.GetLength(0)))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf src_buf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = unpack(ref src_buf, cutVer);

        usedSize = src_buf.getUsedSize();

        return ret;
    }

    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    { 
        TdrError.ErrorType tdr_ret = TdrError.ErrorType.TDR_NO_ERROR;
        if (cutVer ==0 || cutVer > CURRVERSION)
        {
            cutVer = CURRVERSION;
        }

        if( cutVer < BASEVERSION)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }


        tdr_ret = srcBuf.readInt32(ref iParallelId);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        // The count must be read before the list, since it alone decides how many ids follow.
        tdr_ret = srcBuf.readInt32(ref iTargetIdCount);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        // This uses the same range checks as pack. No array-length check is needed, because the
        // array is allocated to fit.
        if (0 > iTargetIdCount)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        else if (PROTOCOLIMPL__TARGETIDLIST_COUNT < iTargetIdCount)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        else
        {
            // The list is reallocated to exactly the received count, so a count of 0 gives an
            // empty array and the loop below does nothing. A later pack with a larger count fails
            // unless the caller supplies a longer array.
            TargetIdList = new ushort[iTargetIdCount];
        }
        
        for  (int i0 = 0; i0< iTargetIdCount; ++i0)
        {
        
        // Each id is read straight into the new array slot. A failed read leaves the remaining
        // slots at zero.
        tdr_ret = srcBuf.readUInt16(ref TargetIdList[i0]);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        }
        
        // Below 614 neither source field is on the wire, and both are reset below.
        if(VERSION_chSrcType <= cutVer)
        {
        
        tdr_ret = srcBuf.readInt8(ref chSrcType);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }
        else
        {
            // Resets the source type to zero for layouts older than 614.
            chSrcType = new sbyte();
        }
        
        
        if(VERSION_iSrcId <= cutVer)
        {
        
        tdr_ret = srcBuf.readInt32(ref iSrcId);
        if(tdr_ret != TdrError.ErrorType.TDR_NO_ERROR)
        {
            return tdr_ret;
        }
        
        }
        else
        {
            // Resets the source id to zero for layouts older than 614, mirroring the chSrcType
            // reset above.
            iSrcId = new int();
        }

		return tdr_ret;
    }
};



}
