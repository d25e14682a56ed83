/*
 * Encodes a PvP end-of-match notification: role id, result, mode, combat counters and flags, a
 * team list of up to ten 64-bit role ids, and a run of later fields that each appear only from a
 * given protocol version. pack and unpack first bring cutVer into the range 1 to 682. They then
 * move the ungated fields in a fixed order and test each gated field against its VERSION_
 * constant. A gated field is written only when cutVer reaches its version, and unpack reads it
 * under the same test. When a field is absent, unpack sets it to zero or calls construct on the
 * nested AnniversaryInfo. Both sides must use the same cutVer, or every gated field after the
 * first mismatch is read from the wrong offset.
 */
using System;
using tsf4g_tdr_csharp;
namespace protocol{
public class PvpEndNotify : tsf4g_csharp_interface, IPackable, IUnpackable{
    /// <summary>
    /// TeamMemberRoleIDs starts with capacity 10, the largest team count pack accepts.
    /// stAnniversaryDetail is created here so pack and unpack can call into it without a null
    /// check.
    /// </summary>
    public PvpEndNotify(){
        TeamMemberRoleIDs = new ulong[10];
        stAnniversaryDetail = new AnniversaryInfo();
    }
    public ulong ullRoleId;
    public int iResult;
    public Int16 nPvpType;
    public int iKillCount;
    public int iDieCount;
    public int iHeadShotCount;
    public int iHighestMutiKill;
    public int iTotalMutiKill;
    public int iUseSkillCount;
    public sbyte chIsFinishPVP;
    public int iAntiCheatPunishAction;
    public sbyte chIsInviteFrd;
    public sbyte chIsPVPTrainningMode;
    /// <summary>
    /// Number of leading TeamMemberRoleIDs entries on the wire; the accepted range is 0 to 10.
    /// </summary>
    public int iTeamMemberNum;
    public ulong[] TeamMemberRoleIDs;
    public sbyte chIsManualRoom;
    public Int16 nSubType;
    public AnniversaryInfo stAnniversaryDetail;
    public int iBetId;
    public int iBattleId;
    public ulong ullBetSoloOppId;
    public int iBetSoloOppElo;
    public static readonly uint BASEVERSION = 1;
    /// <summary>
    /// Each VERSION_ constant is the lowest cutVer at which that field is on the wire. Three fields
    /// share 680, so they appear or disappear together. iBetSoloOppElo needs 682, which is the
    /// current version.
    /// </summary>
    public static readonly uint CURRVERSION = 682; 
    public static readonly uint VERSION_chIsManualRoom = 466; 
    public static readonly uint VERSION_nSubType = 528; 
    public static readonly uint VERSION_stAnniversaryDetail = 606; 
    public static readonly uint VERSION_iBetId = 680; 
    public static readonly uint VERSION_iBattleId = 680; 
    public static readonly uint VERSION_ullBetSoloOppId = 680; 
    public static readonly uint VERSION_iBetSoloOppElo = 682; 
    
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
        return ret;
    }
    /// <summary>
    /// buffer and usedSize are copied back only when packing succeeds.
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
        // Example: cutVer 0 or 700 becomes 682, and every gated field is written. cutVer 600 keeps
        // chIsManualRoom (466) and nSubType (528) but drops the anniversary block (606) and all
        // bet fields.
        if ( 0 == cutVer || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }
        if (BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }
        ret = destBuf.writeUInt64(this.ullRoleId);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeInt32(this.iResult);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeInt16(this.nPvpType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeInt32(this.iKillCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeInt32(this.iDieCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeInt32(this.iHeadShotCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeInt32(this.iHighestMutiKill);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeInt32(this.iTotalMutiKill);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeInt32(this.iUseSkillCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // The sbyte flags are written one value each with writeInt8, in among the 32-bit counters.
        // Their order here fixes their position on the wire.
        ret = destBuf.writeInt8(this.chIsFinishPVP);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeInt32(this.iAntiCheatPunishAction);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeInt8(this.chIsInviteFrd);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = destBuf.writeInt8(this.chIsPVPTrainningMode);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        // The count is written before its range and the array length are checked, so a rejected
        // count is already in destBuf when the error returns.
        ret = destBuf.writeInt32(this.iTeamMemberNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        if (0 > iTeamMemberNum)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (10 < iTeamMemberNum)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        // After unpack the array holds exactly the received count. Raising iTeamMemberNum
        // afterwards without regrowing the array ends here with TDR_ERR_VAR_ARRAY_CONFLICT.
        if (this.TeamMemberRoleIDs.Length < iTeamMemberNum)
        {
            return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
        }
        for (int i = 0; i < iTeamMemberNum; ++i )
        {
            ret = destBuf.writeUInt64(this.TeamMemberRoleIDs[i]);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
        }
        // Gated fields follow the team list in ascending version order. An older cutVer therefore
        // ends the record just before the first field it does not know.
        if (VERSION_chIsManualRoom <= cutVer)
        {
        ret = destBuf.writeInt8(this.chIsManualRoom);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        }
        if (VERSION_nSubType <= cutVer)
        {
        ret = destBuf.writeInt16(this.nSubType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        }
        // The nested block receives this method's cutVer. AnniversaryInfo clamps anything above
        // its own 608 down to 608, so for cutVer 682 it writes its 608 layout.
        if (VERSION_stAnniversaryDetail <= cutVer)
        {
        ret = this.stAnniversaryDetail.pack(ref destBuf, cutVer);;
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        }
        if (VERSION_iBetId <= cutVer)
        {
        ret = destBuf.writeInt32(this.iBetId);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        }
        if (VERSION_iBattleId <= cutVer)
        {
        ret = destBuf.writeInt32(this.iBattleId);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        }
        if (VERSION_ullBetSoloOppId <= cutVer)
        {
        ret = destBuf.writeUInt64(this.ullBetSoloOppId);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        }
        if (VERSION_iBetSoloOppElo <= cutVer)
        {
        ret = destBuf.writeInt32(this.iBetSoloOppElo);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        }
        return ret;
    }
    
    /// <summary>
    /// usedSize is assigned even when unpacking fails, showing how far the reader advanced.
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
        // Reads follow pack's order field by field. Any drift between the two methods misplaces
        // every later value.
        ret = srcBuf.readUInt64(ref this.ullRoleId);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt32(ref this.iResult);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt16(ref this.nPvpType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt32(ref this.iKillCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt32(ref this.iDieCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt32(ref this.iHeadShotCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt32(ref this.iHighestMutiKill);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt32(ref this.iTotalMutiKill);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt32(ref this.iUseSkillCount);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt8(ref this.chIsFinishPVP);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt32(ref this.iAntiCheatPunishAction);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt8(ref this.chIsInviteFrd);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt8(ref this.chIsPVPTrainningMode);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        ret = srcBuf.readInt32(ref this.iTeamMemberNum);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        if (0 > iTeamMemberNum)
        {
            return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
        }
        if (10 < iTeamMemberNum)
        {
            return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
        }
        // The array is reallocated to exactly iTeamMemberNum entries, so its capacity shrinks from
        // the constructor's 10 to the received count.
        this.TeamMemberRoleIDs = new ulong[iTeamMemberNum];
        for (int i = 0; i < iTeamMemberNum; ++i )
        {
            ret = srcBuf.readUInt64(ref this.TeamMemberRoleIDs[i]);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
        }
        // When cutVer is below 466 this byte is not read and the flag is set to 0. The reader then
        // stays positioned at the next field pack would have written.
        if (VERSION_chIsManualRoom <= cutVer)
        {
        ret = srcBuf.readInt8(ref this.chIsManualRoom);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        }
        else 
        {
            this.chIsManualRoom = 0;
        }
        if (VERSION_nSubType <= cutVer)
        {
        ret = srcBuf.readInt16(ref this.nSubType);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        }
        else 
        {
            this.nSubType = 0;
        }
        // For cutVer below 606, construct is called instead of a read. construct only reports
        // success and changes no field, so stAnniversaryDetail keeps whatever it already held.
        if (VERSION_stAnniversaryDetail <= cutVer)
        {
        ret = this.stAnniversaryDetail.unpack(ref srcBuf, cutVer);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        }
        else 
        {
            ret = this.stAnniversaryDetail.construct();
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
        }
        // The three fields gated at 680 are each set to 0 separately when absent, just as each is
        // read separately when present.
        if (VERSION_iBetId <= cutVer)
        {
        ret = srcBuf.readInt32(ref this.iBetId);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        }
        else 
        {
            this.iBetId = 0;
        }
        if (VERSION_iBattleId <= cutVer)
        {
        ret = srcBuf.readInt32(ref this.iBattleId);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        }
        else 
        {
            this.iBattleId = 0;
        }
        if (VERSION_ullBetSoloOppId <= cutVer)
        {
        ret = srcBuf.readUInt64(ref this.ullBetSoloOppId);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        }
        else 
        {
            this.ullBetSoloOppId = 0;
        }
        // iBetSoloOppElo is read only at 682, the current version, so any cutVer below that leaves
        // it 0.
        if (VERSION_iBetSoloOppElo <= cutVer)
        {
        ret = srcBuf.readInt32(ref this.iBetSoloOppElo);
        if (TdrError.ErrorType.TDR_NO_ERROR != ret)
        {
            return ret;
        }
        }
        else 
        {
            this.iBetSoloOppElo = 0;
        }
        return ret;
    }
}
}
