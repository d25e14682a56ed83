/*
 * Reads fixed-layout resource records from binary data. Each class has a load method but no pack.
 * Each load calls disableEndian on the read buffer, turns a cutVer of 0, or one above 1, into 1,
 * and then reads the fields in declaration order as 4-byte integers or floats. It stops at the
 * first failed read, so fields read before the failure keep their new values and later fields keep
 * their old ones.
 */
using System;

using tsf4g_tdr_csharp;


namespace tdrStruct {
// [AUTO GENERATED, DO NOT MODIFY] 
public class ResAward : tsf4g_csharp_interface {
    /// <summary>
    /// Encoded as three Int32 values in the order iID, iRevID, iNum, 12 bytes in all.
    /// </summary>
    public ResAward() {
        
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public Int32 iID;
    public Int32 iRevID;
    public Int32 iNum;
    
    /// <summary>
    /// Does nothing and always succeeds, so fields keep whatever values they already have.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
        

    }
    
    /// <summary>
    /// Rejects a null or empty array, or a size larger than the array. usedSize is set even when
    /// load fails, so it shows how many bytes were consumed before the error.
    /// </summary>
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = this.load(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return ret;        
        
    }
    
    /// <summary>
    /// The order of the reads below is the record layout. Reordering the fields changes which bytes
    /// end up in which member.
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
    {
        // Called before the version check, so it applies to the buffer even when load returns
        // early.
        srcBuf.disableEndian();

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        // With both version constants at 1, any cutVer ends up as 1.
        if (0 == cutVer || cutVer > ResAward.CURRVERSION)
        {
           cutVer = ResAward.CURRVERSION;
        }
                
        if (ResAward.BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }



        ret = srcBuf.readInt32(ref this.iID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readInt32(ref this.iRevID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readInt32(ref this.iNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        return ret;
    }

}

// [AUTO GENERATED, DO NOT MODIFY] 
public class WeaponComposeDetail : tsf4g_csharp_interface {
    /// <summary>
    /// Encoded as 12 bytes: iNeedRawCount, then iResID, then iRevID.
    /// </summary>
    public WeaponComposeDetail() {
        
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
	//需求次级武器碎片数量
    public Int32 iNeedRawCount;
	//武器碎片信息
    public Int32 iResID;
	//武器碎片信息
    public Int32 iRevID;
    
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
        

    }
    
    /// <summary>
    /// Same validation as the other loads: usedSize reports the bytes consumed whether or not load
    /// succeeds.
    /// </summary>
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = this.load(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return ret;        
        
    }
    
    /// <summary>
    /// If a read fails partway through, the fields already read are overwritten and the rest keep
    /// their previous values.
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
    {
        srcBuf.disableEndian();

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        if (0 == cutVer || cutVer > WeaponComposeDetail.CURRVERSION)
        {
           cutVer = WeaponComposeDetail.CURRVERSION;
        }
                
        if (WeaponComposeDetail.BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }



        ret = srcBuf.readInt32(ref this.iNeedRawCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readInt32(ref this.iResID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readInt32(ref this.iRevID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        return ret;
    }

}

// [AUTO GENERATED, DO NOT MODIFY] 
public class ExchangeDetail : tsf4g_csharp_interface {
    /// <summary>
    /// Encoded as 8 bytes: iNeedRawCount followed by iRawResID.
    /// </summary>
    public ExchangeDetail() {
        
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
	// 兑换次级武器碎片的数量
    public Int32 iNeedRawCount;
	// 需求的碎片
    public Int32 iRawResID;
    
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
        

    }
    
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = this.load(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return ret;        
        
    }
    
    /// <summary>
    /// Reads exactly two Int32 values; a buffer with fewer than 8 bytes left fails on one of the
    /// reads.
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
    {
        srcBuf.disableEndian();

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        if (0 == cutVer || cutVer > ExchangeDetail.CURRVERSION)
        {
           cutVer = ExchangeDetail.CURRVERSION;
        }
                
        if (ExchangeDetail.BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }



        ret = srcBuf.readInt32(ref this.iNeedRawCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readInt32(ref this.iRawResID);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        return ret;
    }

}

// [AUTO GENERATED, DO NOT MODIFY] 
public class ResPawnData : tsf4g_csharp_interface {
    /// <summary>
    /// Encoded as one Int32 level followed by 13 Single values in declaration order, 56 bytes in
    /// all.
    /// </summary>
    public ResPawnData() {
        
    }
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 1;
    public Int32 iLevel;
    public Single fMaxHealth;
    public Single fArmor;
    public Single fSwitchSpeedFactor;
    public Single fReloadSpeedFactor;
    public Single fCriticalPercent;
    public Single fSkillCDPercent;
    public Single fMoveSpeedPercent;
    public Single fSkillPower;
    public Single fAIHitPercent;
    public Single fAIAvoidSpeedPercent;
    public Single fAIAttackFrequencyPercent;
    public Single fMoveSpeed;
    public Single fWeaponDamage;
    
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
        

    }
    
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {

        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType ret = this.load(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return ret;        
        
    }
    
    /// <summary>
    /// Inserting or moving a field here moves the offset of every later float, so the read order
    /// must match the layout exactly.
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
    {
        srcBuf.disableEndian();

        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        
        if (0 == cutVer || cutVer > ResPawnData.CURRVERSION)
        {
           cutVer = ResPawnData.CURRVERSION;
        }
                
        if (ResPawnData.BASEVERSION > cutVer) {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }



        ret = srcBuf.readInt32(ref this.iLevel);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        // Each Single is read with readFloat right after the 4-byte iLevel; for example,
        // fMaxHealth starts at byte 4 and fWeaponDamage at byte 52.
        ret = srcBuf.readFloat(ref this.fMaxHealth);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readFloat(ref this.fArmor);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readFloat(ref this.fSwitchSpeedFactor);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readFloat(ref this.fReloadSpeedFactor);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readFloat(ref this.fCriticalPercent);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readFloat(ref this.fSkillCDPercent);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readFloat(ref this.fMoveSpeedPercent);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readFloat(ref this.fSkillPower);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readFloat(ref this.fAIHitPercent);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readFloat(ref this.fAIAvoidSpeedPercent);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readFloat(ref this.fAIAttackFrequencyPercent);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readFloat(ref this.fMoveSpeed);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }

        ret = srcBuf.readFloat(ref this.fWeaponDamage);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        return ret;
    }

}

} // end namespace tdrStruct
