/*
 * Defines five fixed-layout records in the protocol namespace that turn their public fields into
 * bytes and back through the TDR buffer types. For each class, pack writes every field in
 * declaration order into a TdrWriteBuf, and unpack reads the same fields in the same order from a
 * TdrReadBuf, so the field order is the wire layout. The byte[] overloads check the array, wrap it
 * in a buffer and delegate to the buffer overloads. All five classes use the same version clamp
 * before touching any data. FActivityInfo nests a counted run of FActivityItem records, and each
 * element is packed or unpacked by its own methods with the same cutVer.
 */
using tsf4g_tdr_csharp;

namespace protocol
{
/// <summary>
/// A block of eighteen Int32 fields; packed, it takes 72 bytes (18 × 4) with no header, count or
/// padding, so any change to the field order or count changes the layout both peers must agree on.
/// </summary>
public class TeamMemberDetail : tsf4g_csharp_interface, IPackable, IUnpackable
{
   public int iId;
   public int iResId;
   public int iAvatarResId;
   public int iLevel;
   public int iLevelExp;
   public int iHelmetLevel;
   public int iJacketLevel;
   public int iTrousersLevel;
   public int iGlovesLevel;
   public int iShoesLevel;
   public int iAttr1Level;
   public int iAttr2Level;
   public int iAttr3Level;
   public int iAttr4Level;
   public int iAttr5Level;
   public int iAttr6Level;
   public int iAttr7Level;
   public int iAttr8Level;

   /// <summary>
   /// Leaves every field at the C# default of 0; unpack overwrites each one in order.
   /// </summary>
   public TeamMemberDetail()
   {
   }

   /// <summary>
   /// Both bounds are 1, so the clamp in pack and unpack turns any requested cutVer into 1 and no
   /// field is conditional on version.
   /// </summary>
   public static readonly uint BASEVERSION = 1;
   public static readonly uint CURRVERSION = 1;
   /// <summary>
   /// Does no work and reports success; the instance is already usable after the constructor.
   /// </summary>
   public TdrError.ErrorType construct()
   {
       TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

       return ret;
   }

   /// <summary>
   /// Array-based entry point: wraps the first size bytes of buffer in a TdrWriteBuf, packs into it
   /// and, on success only, hands back the buffer and the byte count.
   /// </summary>
   public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
   {
     
       // size may equal the array length but not exceed it; a null or zero-length array is
       // rejected before any buffer object is created.
       if (null == buffer || 0 == buffer.GetLength(0)|| size > buffer.GetLength(0))
       {
           return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
       }

       TdrWriteBuf tempHostBuf = new TdrWriteBuf(ref buffer,size);
       // Delegates to the buffer overload below, which does the version clamp and field writes.
       TdrError.ErrorType iRet = pack(ref tempHostBuf, cutVer);

       if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
       {
	        // buffer is a ref parameter, so the caller's variable is replaced with whatever array
	        // the write buffer reports as its start.
	        buffer = tempHostBuf.getBeginPtr();
	        // On failure neither buffer nor usedSize is assigned, so the caller keeps its previous
	        // values.
	        usedSize = tempHostBuf.getUsedSize();
       }

       return iRet;
     
   }


   /// <summary>
   /// Writes the fields one by one, stopping at the first failing write; bytes already written for
   /// earlier fields stay in destBuf.
   /// </summary>
   public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
   {
       TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;


       // Example: cutVer 0 or 5 becomes 1, and cutVer 1 stays 1; a caller can pass 0 to mean the
       // current version.
       if (0 == cutVer || CURRVERSION < cutVer) 
       { 
       	cutVer = CURRVERSION;
       }
       // Returns an error only when the clamped version is still below BASEVERSION; with both
       // constants at 1 every clamped value is 1.
       if ( BASEVERSION > cutVer)
       {
       	return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
       }

       // The write order from here down fixes the byte offsets: iId at 0, iResId at 4,
       // iAvatarResId at 8, and so on up to iAttr8Level at 68.
       iRet  = destBuf.writeInt32(iId);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iResId);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iAvatarResId);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iLevelExp);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iHelmetLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iJacketLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iTrousersLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iGlovesLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iShoesLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iAttr1Level);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iAttr2Level);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iAttr3Level);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iAttr4Level);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iAttr5Level);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iAttr6Level);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iAttr7Level);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iAttr8Level);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }

       return iRet;
   }


   /// <summary>
   /// Unlike pack, this assigns usedSize whether or not the read succeeded.
   /// </summary>
   public TdrError.ErrorType unpack(ref byte[] buffer, int size,ref int usedSize,uint cutVer)
   {
        // Same buffer check as pack: a null or empty array, or a size larger than the array, fails
        // before anything is read.
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf tempNetBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref tempNetBuf, cutVer);
        // Taken from the read buffer after unpack returns, so on an error it reflects what the
        // read buffer had consumed by then.
        usedSize = tempNetBuf.getUsedSize();
        
        
        return iRet;
   }

   /// <summary>
   /// Reads straight into this object's fields; if a read fails midway, the earlier fields already
   /// hold new values and the later ones keep their old ones.
   /// </summary>
   public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
   {
	    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

	    
	    // Same clamp as in pack, so packing and unpacking with the same cutVer argument use the
	    // same layout.
	    if (0 == cutVer || CURRVERSION < cutVer) 
	    { 
	      cutVer = CURRVERSION;
	    }

	    if ( BASEVERSION > cutVer)
	    {
	       	return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	    }

	    // Reads must follow exactly the order the matching pack writes, one Int32 per field.
	    iRet  = srcBuf.readInt32(ref iId);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iResId);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iAvatarResId);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iLevelExp);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iHelmetLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iJacketLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iTrousersLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iGlovesLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iShoesLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iAttr1Level);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iAttr2Level);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iAttr3Level);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iAttr4Level);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iAttr5Level);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iAttr6Level);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iAttr7Level);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iAttr8Level);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }

	    return iRet;
   }
};
}

namespace protocol
{
/// <summary>
/// Sixteen Int32 fields packed back to back, 64 bytes in all, with no header or count; the field
/// order below is the wire order.
/// </summary>
public class VehicleDetail : tsf4g_csharp_interface, IPackable, IUnpackable
{
   public int iId;
   public int iResId;
   public int iLevel;
   public int iExp;
   public int iBulletProofLevel;
   public int iArmourStrengthLevel;
   public int iMachineDamageLevel;
   public int iMachineFireRateLevel;
   public int iMagazineCapacityLevel;
   public int iReloadSpeedLevel;
   public int iMachineCritRateLevel;
   public int iMachineAccuracyLevel;
   public int iRockeDamageLevel;
   public int iRocketRangeLevel;
   public int iRuningFireLevel;
   public int iOverHeatTimeLevel;

   /// <summary>
   /// Fields start at 0 until unpack fills them.
   /// </summary>
   public VehicleDetail()
   {
   }

   /// <summary>
   /// With both versions equal to 1, every cutVer clamps to 1, so every field is always written and
   /// read.
   /// </summary>
   public static readonly uint BASEVERSION = 1;
   public static readonly uint CURRVERSION = 1;
   public TdrError.ErrorType construct()
   {
       TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

       return ret;
   }

   /// <summary>
   /// On success the caller gets the possibly reassigned buffer and the number of bytes written; on
   /// failure both ref arguments are left unchanged.
   /// </summary>
   public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
   {
     
       // Rejects null, empty, or a size larger than the array before building the write buffer.
       if (null == buffer || 0 == buffer.GetLength(0)|| size > buffer.GetLength(0))
       {
           return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
       }

       TdrWriteBuf tempHostBuf = new TdrWriteBuf(ref buffer,size);
       TdrError.ErrorType iRet = pack(ref tempHostBuf, cutVer);

       if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
       {
	        buffer = tempHostBuf.getBeginPtr();
	        usedSize = tempHostBuf.getUsedSize();
       }

       return iRet;
     
   }


   /// <summary>
   /// Any write error ends packing at once and is returned as is; the fields written before it
   /// remain in destBuf.
   /// </summary>
   public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
   {
       TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;


       // 0 or any value above CURRVERSION is treated as the current version.
       if (0 == cutVer || CURRVERSION < cutVer) 
       { 
       	cutVer = CURRVERSION;
       }
       if ( BASEVERSION > cutVer)
       {
       	return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
       }

       // Offsets follow declaration order: iId at 0, iExp at 12, iOverHeatTimeLevel at 60.
       iRet  = destBuf.writeInt32(iId);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iResId);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iExp);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iBulletProofLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iArmourStrengthLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iMachineDamageLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iMachineFireRateLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iMagazineCapacityLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iReloadSpeedLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iMachineCritRateLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iMachineAccuracyLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iRockeDamageLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iRocketRangeLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iRuningFireLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iOverHeatTimeLevel);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }

       return iRet;
   }


   /// <summary>
   /// usedSize is set from the read buffer even when unpack fails, so callers must test the return
   /// value before trusting it.
   /// </summary>
   public TdrError.ErrorType unpack(ref byte[] buffer, int size,ref int usedSize,uint cutVer)
   {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf tempNetBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref tempNetBuf, cutVer);
        usedSize = tempNetBuf.getUsedSize();
        
        
        return iRet;
   }

   /// <summary>
   /// Fields are overwritten in order as they are read; an early failure leaves this object holding
   /// a mix of new and old values.
   /// </summary>
   public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
   {
	    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

	    
	    if (0 == cutVer || CURRVERSION < cutVer) 
	    { 
	      cutVer = CURRVERSION;
	    }

	    if ( BASEVERSION > cutVer)
	    {
	       	return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	    }

	    // The reads below mirror the writes in pack one for one; adding a field to only one side
	    // shifts every later value.
	    iRet  = srcBuf.readInt32(ref iId);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iResId);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iExp);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iBulletProofLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iArmourStrengthLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iMachineDamageLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iMachineFireRateLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iMagazineCapacityLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iReloadSpeedLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iMachineCritRateLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iMachineAccuracyLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iRockeDamageLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iRocketRangeLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iRuningFireLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iOverHeatTimeLevel);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }

	    return iRet;
   }
};
}

namespace protocol
{
/// <summary>
/// A record with one Int32 field, 4 bytes on the wire; it uses the same pack and unpack pattern and
/// the same version clamp as the other classes.
/// </summary>
public class CSToLuaEnd : tsf4g_csharp_interface, IPackable, IUnpackable
{
   public int iNotUsed;

   public CSToLuaEnd()
   {
   }

   public static readonly uint BASEVERSION = 1;
   public static readonly uint CURRVERSION = 1;
   public TdrError.ErrorType construct()
   {
       TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

       return ret;
   }

   /// <summary>
   /// Needs a size of at least 4 for the single field; whether a smaller size fails is left to the
   /// write buffer.
   /// </summary>
   public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
   {
     
       if (null == buffer || 0 == buffer.GetLength(0)|| size > buffer.GetLength(0))
       {
           return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
       }

       TdrWriteBuf tempHostBuf = new TdrWriteBuf(ref buffer,size);
       TdrError.ErrorType iRet = pack(ref tempHostBuf, cutVer);

       if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
       {
	        buffer = tempHostBuf.getBeginPtr();
	        usedSize = tempHostBuf.getUsedSize();
       }

       return iRet;
     
   }


   /// <summary>
   /// After the version clamp, the only work is writing iNotUsed.
   /// </summary>
   public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
   {
       TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;


       if (0 == cutVer || CURRVERSION < cutVer) 
       { 
       	cutVer = CURRVERSION;
       }
       if ( BASEVERSION > cutVer)
       {
       	return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
       }

       iRet  = destBuf.writeInt32(iNotUsed);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }

       return iRet;
   }


   /// <summary>
   /// The unpack wrapper reports usedSize even on failure, as in the other classes.
   /// </summary>
   public TdrError.ErrorType unpack(ref byte[] buffer, int size,ref int usedSize,uint cutVer)
   {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf tempNetBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref tempNetBuf, cutVer);
        usedSize = tempNetBuf.getUsedSize();
        
        
        return iRet;
   }

   /// <summary>
   /// Reads the single Int32 back into iNotUsed after the same version clamp as pack.
   /// </summary>
   public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
   {
	    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

	    
	    if (0 == cutVer || CURRVERSION < cutVer) 
	    { 
	      cutVer = CURRVERSION;
	    }

	    if ( BASEVERSION > cutVer)
	    {
	       	return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	    }

	    iRet  = srcBuf.readInt32(ref iNotUsed);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }

	    return iRet;
   }
};
}

namespace protocol
{
/// <summary>
/// Five Int32 fields, 20 bytes per record; FActivityInfo packs and unpacks these back to back, so a
/// change here changes every offset after its array.
/// </summary>
public class FActivityItem : tsf4g_csharp_interface, IPackable, IUnpackable
{
   public int iFActivityId;
   public int iSectionId;
   public int iCurrChlgTimes;
   public int iMaxChlgTimes;
   public int iLastChlgUpdateTime;

   public FActivityItem()
   {
   }

   public static readonly uint BASEVERSION = 1;
   public static readonly uint CURRVERSION = 1;
   public TdrError.ErrorType construct()
   {
       TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

       return ret;
   }

   /// <summary>
   /// Standalone entry point; when nested inside FActivityInfo, the buffer overload is called
   /// directly instead.
   /// </summary>
   public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
   {
     
       if (null == buffer || 0 == buffer.GetLength(0)|| size > buffer.GetLength(0))
       {
           return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
       }

       TdrWriteBuf tempHostBuf = new TdrWriteBuf(ref buffer,size);
       TdrError.ErrorType iRet = pack(ref tempHostBuf, cutVer);

       if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
       {
	        buffer = tempHostBuf.getBeginPtr();
	        usedSize = tempHostBuf.getUsedSize();
       }

       return iRet;
     
   }


   /// <summary>
   /// Called once per element by FActivityInfo.pack, with the cutVer that method has already
   /// clamped.
   /// </summary>
   public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
   {
       TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;


       if (0 == cutVer || CURRVERSION < cutVer) 
       { 
       	cutVer = CURRVERSION;
       }
       if ( BASEVERSION > cutVer)
       {
       	return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
       }

       // Offsets within the record: iFActivityId 0, iSectionId 4, iCurrChlgTimes 8, iMaxChlgTimes
       // 12, iLastChlgUpdateTime 16.
       iRet  = destBuf.writeInt32(iFActivityId);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iSectionId);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iCurrChlgTimes);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iMaxChlgTimes);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iLastChlgUpdateTime);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }

       return iRet;
   }


   public TdrError.ErrorType unpack(ref byte[] buffer, int size,ref int usedSize,uint cutVer)
   {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf tempNetBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref tempNetBuf, cutVer);
        usedSize = tempNetBuf.getUsedSize();
        
        
        return iRet;
   }

   /// <summary>
   /// When nested, this reads from the shared read buffer right after the previous element, so each
   /// element must consume exactly 20 bytes.
   /// </summary>
   public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
   {
	    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

	    
	    if (0 == cutVer || CURRVERSION < cutVer) 
	    { 
	      cutVer = CURRVERSION;
	    }

	    if ( BASEVERSION > cutVer)
	    {
	       	return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	    }

	    iRet  = srcBuf.readInt32(ref iFActivityId);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iSectionId);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iCurrChlgTimes);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iMaxChlgTimes);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iLastChlgUpdateTime);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }

	    return iRet;
   }
};
}

namespace protocol
{
/// <summary>
/// Layout: one signed byte chFestivalId, then iLastUpdateTime and iFActivityCnt as Int32, then
/// iFActivityCnt FActivityItem records. Example: a count of 3 gives 1 + 4 + 4 + 3 × 20 = 69 bytes,
/// and the maximum of 12 gives 249.
/// </summary>
public class FActivityInfo : tsf4g_csharp_interface, IPackable, IUnpackable
{
   public sbyte chFestivalId;
   public int iLastUpdateTime;
   public int iFActivityCnt;
   /// <summary>
   /// Only the first iFActivityCnt entries go on the wire; the array length can be larger after
   /// construction and equals the count after unpack.
   /// </summary>
   public FActivityItem[] astFActivityItems;

   /// <summary>
   /// Preallocates 12 empty items, the maximum count pack accepts, so a caller can set
   /// iFActivityCnt up to 12 and fill entries without allocating.
   /// </summary>
   public FActivityInfo()
   {
   	astFActivityItems = new FActivityItem[12];
  	for (int i = 0; i < 12; i++)
   	{
		astFActivityItems[i] = new FActivityItem();
   	}
   }

   public static readonly uint BASEVERSION = 1;
   public static readonly uint CURRVERSION = 1;
   public TdrError.ErrorType construct()
   {
       TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

       return ret;
   }

   /// <summary>
   /// Same array wrapper as the other classes; on success the caller gets back the buffer and the
   /// number of bytes written.
   /// </summary>
   public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
   {
     
       if (null == buffer || 0 == buffer.GetLength(0)|| size > buffer.GetLength(0))
       {
           return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
       }

       TdrWriteBuf tempHostBuf = new TdrWriteBuf(ref buffer,size);
       TdrError.ErrorType iRet = pack(ref tempHostBuf, cutVer);

       if(TdrError.ErrorType.TDR_NO_ERROR == iRet)
       {
	        buffer = tempHostBuf.getBeginPtr();
	        usedSize = tempHostBuf.getUsedSize();
       }

       return iRet;
     
   }


   /// <summary>
   /// Writes the header fields, validates the count, then packs each item in array order into the
   /// same destBuf.
   /// </summary>
   public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
   {
       TdrError.ErrorType  iRet = TdrError.ErrorType.TDR_NO_ERROR;


       if (0 == cutVer || CURRVERSION < cutVer) 
       { 
       	cutVer = CURRVERSION;
       }
       if ( BASEVERSION > cutVer)
       {
       	return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
       }

       // writeInt8 puts chFestivalId in a single byte, so the Int32 fields after it start at
       // offsets 1 and 5 with no alignment padding.
       iRet  = destBuf.writeInt8(chFestivalId);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       iRet  = destBuf.writeInt32(iLastUpdateTime);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       // The count is written before it is range-checked, so if a check below fails, the header
       // bytes are already in destBuf.
       iRet  = destBuf.writeInt32(iFActivityCnt);
       if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
       {
	       	return iRet;
       }
       // The count must lie in 0..12: -1 gives TDR_ERR_MINUS_REFER_VALUE and 13 gives
       // TDR_ERR_REFER_SURPASS_COUNT; 0 writes the header only.
       if(0 > iFActivityCnt)
       {
		return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
       }
       if(12 < iFActivityCnt)
       {
		return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
       }
       // Also needed because unpack shrinks the array to the unpacked count. Example: after
       // unpacking 2 items, setting the count to 5 without a new array gives
       // TDR_ERR_VAR_ARRAY_CONFLICT.
       if (astFActivityItems.Length < iFActivityCnt)
       {
           return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
       }
       // Each element packs with the already-clamped cutVer; the first element error stops the
       // loop, and the elements already packed stay in destBuf.
       for (int i = 0; i < iFActivityCnt; i++)
       {
           iRet = astFActivityItems[i].pack(ref destBuf, cutVer);
           if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
           {
               return iRet;
           }
       }

       return iRet;
   }


   /// <summary>
   /// usedSize is assigned even when unpack fails, as in the other classes.
   /// </summary>
   public TdrError.ErrorType unpack(ref byte[] buffer, int size,ref int usedSize,uint cutVer)
   {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf tempNetBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType iRet = unpack(ref tempNetBuf, cutVer);
        usedSize = tempNetBuf.getUsedSize();
        
        
        return iRet;
   }

   /// <summary>
   /// Reads the header, validates the count with the same 0..12 rules as pack, then replaces the
   /// item array and fills it from srcBuf.
   /// </summary>
   public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
   {
	    TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

	    
	    if (0 == cutVer || CURRVERSION < cutVer) 
	    { 
	      cutVer = CURRVERSION;
	    }

	    if ( BASEVERSION > cutVer)
	    {
	       	return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
	    }

	    // readInt8 consumes one byte for chFestivalId, matching the single byte written by pack.
	    iRet  = srcBuf.readInt8(ref chFestivalId);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iLastUpdateTime);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }
	    iRet  = srcBuf.readInt32(ref iFActivityCnt);
	    if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    {
	     	return iRet;
	    }

	    // Checked before allocating, so a negative or oversized count from the wire never sizes
	    // the array below.
	    if(0 > iFActivityCnt)
	    {
		return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
	    }
	    if(12 < iFActivityCnt)
	    {
		return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
	    }
           // Replaces the previous array, including the 12 preallocated entries, with one of
           // exactly iFActivityCnt fresh items; a count of 0 yields an empty array.
           astFActivityItems = new FActivityItem[iFActivityCnt];
           for (int j = 0; j < iFActivityCnt; j++)
           {
		astFActivityItems[j] = new FActivityItem();
           }

	   // Items are read in order from the same buffer; an error at item i leaves items 0..i-1
	   // filled and the rest at their defaults, with iFActivityCnt still holding the full count
	   // read.
	   for(int i = 0; i < iFActivityCnt; i++)
	   {
	   	iRet  = astFActivityItems[i].unpack(ref srcBuf, cutVer);
	    	if(TdrError.ErrorType.TDR_NO_ERROR != iRet)
	    	{
	     		return iRet;
	    	}
	   }

	    return iRet;
   }
};
}
