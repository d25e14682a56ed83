/*
 * Serializes a fixed-layout record of up to two WeaponBattleInfo entries, a battle duration and up
 * to six SkillData entries to and from TDR buffers. The byte[] overloads of pack and unpack check
 * the caller's array, wrap it in a TdrWriteBuf or TdrReadBuf and hand it to the stream overloads.
 * The stream overloads move fields in one fixed order: weapon count, weapons, duration, skill
 * count, skills. Each count is followed by exactly that many nested records, and each nested
 * record is packed or unpacked with the same clamped cutVer. The first non-success code stops the
 * walk and is returned to the caller.
 */
using tsf4g_tdr_csharp;
namespace protocol{
public class AnniversaryInfo : tsf4g_csharp_interface, IPackable, IUnpackable{
    /// <summary>
    /// Fills both arrays to their full capacities of 2 and 6 with fresh objects, so pack can index
    /// any slot up to those limits without meeting null.
    /// </summary>
    public AnniversaryInfo(){
        astWeaponList = new WeaponBattleInfo[2];
        for(int i=0;i<2;++i)
        {
            astWeaponList[i] = new WeaponBattleInfo();
        }
        astSkillList = new SkillData[6];
        for(int i=0;i<6;++i)
        {
            astSkillList[i] = new SkillData();
        }
    }
    /// <summary>
    /// Number of leading astWeaponList entries that go on the wire; pack and unpack accept 0 to 2.
    /// </summary>
    public int iWeaponCnt;
    public WeaponBattleInfo[] astWeaponList;
    public int iBattleDuration;
    public int iSkillTypeCnt;
    public SkillData[] astSkillList;
    /// <summary>
    /// Version window for cutVer: 0 or anything above 608 is clamped to 608. No field in this
    /// record is gated by version, so every accepted cutVer gives the same layout.
    /// </summary>
    public static readonly uint BASEVERSION = 1;
    public static readonly uint CURRVERSION = 608;
    
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
    }
    /// <summary>
    /// Rejects a null or empty array or a size larger than the array. buffer and usedSize are
    /// copied back from the writer only on success; on failure both ref arguments keep the values
    /// the caller passed.
    /// </summary>
    public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrWriteBuf destBuf = new TdrWriteBuf(ref  buffer, size);
        TdrError.ErrorType ret = pack(ref destBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR == ret)
        {
            buffer = destBuf.getBeginPtr();
            usedSize = destBuf.getUsedSize();
        }
        return  ret;
    }
    
    public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        if ( 0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        // The count is written before its range is checked, so a rejected count already has its
        // bytes in destBuf when the error returns.
        ret = destBuf.writeInt32(this.iWeaponCnt);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        if (0 > iWeaponCnt)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (2 < iWeaponCnt)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        // Catches a list shorter than the count. For example, unpack may leave astWeaponList with
        // one element, and the count may then be raised to 2.
        if (this.astWeaponList.Length < iWeaponCnt)
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        // Nested weapons receive this method's cutVer after clamping; a caller passing 682 hands
        // 608 down to them.
        for (int i = 0; i < iWeaponCnt; ++i )
        {
            ret = this.astWeaponList[i].pack(ref destBuf, cutVer);;
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
        }
        ret = destBuf.writeInt32(this.iBattleDuration);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeInt32(this.iSkillTypeCnt);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        if (0 > iSkillTypeCnt)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (6 < iSkillTypeCnt)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        if (this.astSkillList.Length < iSkillTypeCnt)
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        for (int i = 0; i < iSkillTypeCnt; ++i )
        {
            ret = this.astSkillList[i].pack(ref destBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
        }
        return ret;
    }
    
    /// <summary>
    /// Unlike pack, this sets usedSize whatever the result, so on failure it reports how far the
    /// reader got.
    /// </summary>
    public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer)
    {
        if (null == buffer || 0 == buffer.GetLength(0) || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }
        TdrReadBuf srcBuf = new TdrReadBuf(ref  buffer, size);
        TdrError.ErrorType ret = unpack(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return ret;
    }
    public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        if ( 0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }    
        ret = srcBuf.readInt32(ref this.iWeaponCnt);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        if (0 > iWeaponCnt)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (2 < iWeaponCnt)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        // The list is rebuilt at exactly iWeaponCnt entries. After unpack its length therefore
        // equals the count (0, 1 or 2), not the constructor's 2.
        this.astWeaponList = new WeaponBattleInfo[iWeaponCnt];
        // Every slot gets an object before any is read, so a failure partway through leaves no
        // null entries behind.
        for (int i = 0; i < iWeaponCnt; ++i )
        {
            this.astWeaponList[i] = new WeaponBattleInfo();;
        }
        for (int i = 0; i < iWeaponCnt; ++i )
        {
            ret = this.astWeaponList[i].unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
        }
        ret = srcBuf.readInt32(ref this.iBattleDuration);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt32(ref this.iSkillTypeCnt);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        if (0 > iSkillTypeCnt)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (6 < iSkillTypeCnt)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        // Same rebuild as the weapon list: after unpack the skill array's length equals
        // iSkillTypeCnt, which can be anything from 0 to 6.
        this.astSkillList = new SkillData[iSkillTypeCnt];
        for (int i = 0; i < iSkillTypeCnt; ++i )
        {
            this.astSkillList[i] = new SkillData();;
        }
        for (int i = 0; i < iSkillTypeCnt; ++i )
        {
            ret = this.astSkillList[i].unpack(ref srcBuf, cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
        }
        return ret;
    }
}
}
