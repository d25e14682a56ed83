/*
 * Converts a role-data update to and from the TDR wire format. The message holds a server time,
 * five count-prefixed lists of nested records, an update-reason byte and extra integers, all in
 * one fixed field order with some fields gated by version. The byte[] overloads check the caller's
 * array, wrap it in a TdrWriteBuf or TdrReadBuf and hand off to the buffer overloads. These walk
 * the fields in the same order and pass the same cutVer into each nested record's pack or unpack.
 * A field tagged with a VERSION_ constant is written or read only when the normalized cutVer is at
 * least that value. Each list count is range-checked, and unpack replaces each list it reads with
 * a new array exactly as long as its count.
 */
using System;
using tsf4g_tdr_csharp;

namespace protocol {
    public class CSUpdateRoleData : tsf4g_csharp_interface, IPackable, IUnpackable {
        /// <summary>
        /// Fills every array to full capacity with default elements, so pack can reach any index up
        /// to the maximum count before anything is unpacked. Unpack later swaps in arrays sized to
        /// the counts it reads.
        /// </summary>
        public CSUpdateRoleData()
        {
            // the constructor of astWeapons
            astWeapons = new WeaponDetail[300];
            for (int i = 0;i < 300; i++)
            {
                astWeapons[i] = new WeaponDetail();
            }
            // the constructor of astLansquenets
            astLansquenets = new LansquenetDetail[50];
            for (int i = 0;i < 50; i++)
            {
                astLansquenets[i] = new LansquenetDetail();
            }
            // the constructor of astPropItems
            astPropItems = new PropItem[1024];
            for (int i = 0;i < 1024; i++)
            {
                astPropItems[i] = new PropItem();
            }
            // the constructor of astAddPropItems
            astAddPropItems = new PropItem[1024];
            for (int i = 0;i < 1024; i++)
            {
                astAddPropItems[i] = new PropItem();
            }
            // the constructor of astTeamMember
            astTeamMember = new TeamMemberDetail[10];
            for (int i = 0;i < 10; i++)
            {
                astTeamMember[i] = new TeamMemberDetail();
            }
            // the constructor of astWeaponSkinList
            astWeaponSkinList = new WeaponSkinInfo[300];
            for (int i = 0;i < 300; i++)
            {
                astWeaponSkinList[i] = new WeaponSkinInfo();
            }
        }
        /// <summary>
        /// BASEVERSION and CURRVERSION bound cutVer. Each VERSION_ value is the first version in
        /// which a field is on the wire, and each count shares its version with its list, so the
        /// two always appear together.
        /// </summary>
        public static readonly UInt32 BASEVERSION = 1;
        public static readonly UInt32 CURRVERSION = 501;
        public static readonly UInt32 VERSION_iAddPropNum = 70;
        public static readonly UInt32 VERSION_astAddPropItems = 70;
        public static readonly UInt32 VERSION_iExp = 22;
        public static readonly UInt32 VERSION_iGold = 22;
        public static readonly UInt32 VERSION_iWeaponSkinNum = 501;
        public static readonly UInt32 VERSION_astWeaponSkinList = 501;
        //成员变量定义
        public UInt32 dwSvrTime;
        /// <summary>
        /// Each Int32 count says how many leading entries of the array declared after it are
        /// packed. Pack accepts 0 up to the array's capacity and also needs the array to be at
        /// least that long.
        /// </summary>
        public Int32 iWeaponCount;
        public WeaponDetail[] astWeapons;
        public Int32 iLansquenetCount;
        public LansquenetDetail[] astLansquenets;
        public Int32 iPropNum;
        public PropItem[] astPropItems;
        public Int32 iAddPropNum;
        public PropItem[] astAddPropItems;
        public Int32 iTeamMemberCount;
        public TeamMemberDetail[] astTeamMember;
        /// <summary>
        /// Travels as a single signed byte, between the team list and the version-gated integers.
        /// </summary>
        public sbyte chUpdateReason;
        public Int32 iExp;
        public Int32 iGold;
        public Int32 iWeaponSkinNum;
        public WeaponSkinInfo[] astWeaponSkinList;
        //成员变量声明结束
        //成员方法定义
        public TdrError.ErrorType construct() {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            //成员变量构造函数为空，跳过
            return ret;
        }
        /// <summary>
        /// Returns the invalid-buffer error for a null or empty array, or for a size beyond its
        /// length. buffer and usedSize are written back only when packing succeeds, so a failed
        /// pack leaves usedSize as the caller passed it.
        /// </summary>
        public TdrError.ErrorType pack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            
            if((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrWriteBuf destBuf = new TdrWriteBuf(ref buffer,size);
            TdrError.ErrorType iRet = pack(ref destBuf,cutVer);
            if (TdrError.ErrorType.TDR_NO_ERROR == iRet)
            {
                buffer = destBuf.getBeginPtr();
                usedSize = destBuf.getUsedSize();
            }
            return iRet;
            
        }
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            
            // A cutVer of 0, or above 501, becomes 501 and writes every field. For example, cutVer
            // 100 keeps the added items, iExp and iGold, but drops the weapon skins.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            
            ret = destBuf.writeUInt32(dwSvrTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // The count goes out before its range checks. Any failure ends packing at once, and
            // the byte[] overload then does not update usedSize.
            ret = destBuf.writeInt32(iWeaponCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            if (0 > iWeaponCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            // Counts above 300 fail here. The length check that follows matters after an unpack,
            // which leaves astWeapons exactly iWeaponCount long: raising the count from 5 to 6
            // without a longer array gives the var-array conflict.
            if (300 < iWeaponCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            /*处理边界版本兼容*/
            if (astWeapons.Length < iWeaponCount) {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            // Only the first iWeaponCount entries are packed, each with the same cutVer; later
            // slots are ignored.
            for (int i = 0;i < iWeaponCount; i++) {
                ret = astWeapons[i].pack(ref destBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            
            // Lansquenets use the same count-then-entries layout, with a cap of 50 and the same
            // array-length check.
            ret = destBuf.writeInt32(iLansquenetCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            if (0 > iLansquenetCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (50 < iLansquenetCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            /*处理边界版本兼容*/
            if (astLansquenets.Length < iLansquenetCount) {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i = 0;i < iLansquenetCount; i++) {
                ret = astLansquenets[i].pack(ref destBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            
            // Inventory items follow with a cap of 1024; an empty list writes just the zero count.
            ret = destBuf.writeInt32(iPropNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            if (0 > iPropNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (1024 < iPropNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            /*处理边界版本兼容*/
            if (astPropItems.Length < iPropNum) {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i = 0;i < iPropNum; i++) {
                ret = astPropItems[i].pack(ref destBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            
            // From version 70 on, iAddPropNum is written, then that many astAddPropItems entries.
            if (VERSION_iAddPropNum <= cutVer) {
                ret = destBuf.writeInt32(iAddPropNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // Below version 70, iAddPropNum is neither written nor range-checked, whatever value
            // it holds.
            if (VERSION_astAddPropItems <= cutVer) {
                if (0 > iAddPropNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }
                if (1024 < iAddPropNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                /*处理边界版本兼容*/
                if (astAddPropItems.Length < iAddPropNum) {
                    return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
                }
                for (int i = 0;i < iAddPropNum; i++) {
                    ret = astAddPropItems[i].pack(ref destBuf,cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                    {
                        return ret;
                    }
                }
            }
            
            // Team members are packed with no version gate and a cap of 10.
            ret = destBuf.writeInt32(iTeamMemberCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            if (0 > iTeamMemberCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (10 < iTeamMemberCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            /*处理边界版本兼容*/
            if (astTeamMember.Length < iTeamMemberCount) {
                return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
            }
            for (int i = 0;i < iTeamMemberCount; i++) {
                ret = astTeamMember[i].pack(ref destBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            
            // The reason byte is always written, at every version, right after the team list.
            ret = destBuf.writeInt8(chUpdateReason);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // With cutVer 30, iExp and iGold are written (both from version 22), but the added
            // items (70) and skins (501) are not.
            if (VERSION_iExp <= cutVer) {
                ret = destBuf.writeInt32(iExp);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            if (VERSION_iGold <= cutVer) {
                ret = destBuf.writeInt32(iGold);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            if (VERSION_iWeaponSkinNum <= cutVer) {
                ret = destBuf.writeInt32(iWeaponSkinNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            // The skin count and list are both gated on 501, so only a full-version pack carries
            // them.
            if (VERSION_astWeaponSkinList <= cutVer) {
                if (0 > iWeaponSkinNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }
                if (300 < iWeaponSkinNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                /*处理边界版本兼容*/
                if (astWeaponSkinList.Length < iWeaponSkinNum) {
                    return TdrError.ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT;
                }
                // Each skin entry is packed with the same cutVer, in index order from 0.
                for (int i = 0;i < iWeaponSkinNum; i++) {
                    ret = astWeaponSkinList[i].pack(ref destBuf,cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                    {
                        return ret;
                    }
                }
            }
            
            return ret;
        }
        /// <summary>
        /// usedSize is set whether or not unpacking succeeded, reporting how far srcBuf got.
        /// </summary>
        public TdrError.ErrorType unpack(ref byte[] buffer, int size, ref int usedSize, uint cutVer) {
            
            if((null == buffer) || (0 == buffer.GetLength(0)) || (size > buffer.GetLength(0)))
            {
                return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
            }
            TdrReadBuf srcBuf = new TdrReadBuf(ref buffer,size);
            TdrError.ErrorType iRet = unpack(ref srcBuf,cutVer);
            usedSize = srcBuf.getUsedSize();
            return iRet;
            
        }
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer) {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            
            // Same normalization as pack. The reader must use the writer's cutVer, because fields
            // absent for that version are not read and the following bytes would be misinterpreted
            // otherwise.
            if ((0 == cutVer) || (CURRVERSION < cutVer))
            {
                cutVer = CURRVERSION;
            }
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            
            
            // Fields are read straight into the members in pack's order. A failure returns at
            // once, leaving earlier members updated and later ones as they were.
            ret = srcBuf.readUInt32(ref dwSvrTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            ret = srcBuf.readInt32(ref iWeaponCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            // The range checks come before allocation, so a bad count from the data fails before
            // any array is made.
            if (0 > iWeaponCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (300 < iWeaponCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Replaces the constructor's 300-element array, or an earlier result, with one exactly
            // iWeaponCount long; a count of 0 gives an empty array.
            astWeapons = new WeaponDetail[iWeaponCount];
            for (int i = 0;i < iWeaponCount; i++) {
                astWeapons[i] = new WeaponDetail();
            }
            // Entries are read in order with the same cutVer. If one fails, the entries after it
            // stay at their fresh defaults.
            for (int i = 0;i < iWeaponCount; i++) {
                ret = astWeapons[i].unpack(ref srcBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            
            ret = srcBuf.readInt32(ref iLansquenetCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            if (0 > iLansquenetCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (50 < iLansquenetCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Lansquenets are read the same way, capped at 50, into an array sized to the count.
            astLansquenets = new LansquenetDetail[iLansquenetCount];
            for (int i = 0;i < iLansquenetCount; i++) {
                astLansquenets[i] = new LansquenetDetail();
            }
            for (int i = 0;i < iLansquenetCount; i++) {
                ret = astLansquenets[i].unpack(ref srcBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            
            ret = srcBuf.readInt32(ref iPropNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            if (0 > iPropNum)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (1024 < iPropNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The inventory array is rebuilt at the read count, between 0 and 1024.
            astPropItems = new PropItem[iPropNum];
            for (int i = 0;i < iPropNum; i++) {
                astPropItems[i] = new PropItem();
            }
            for (int i = 0;i < iPropNum; i++) {
                ret = astPropItems[i].unpack(ref srcBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            
            // For cutVer below 70 no count is read, and iAddPropNum is set to 0, so the message
            // reads as having no added items.
            if (VERSION_iAddPropNum <= cutVer) {
                ret = srcBuf.readInt32(ref iAddPropNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            else
            {
                iAddPropNum = 0;
            }
            // Here the count comes from the data, so a negative value or one over 1024 is rejected
            // before the array is allocated.
            if (VERSION_astAddPropItems <= cutVer) {
                if (0 > iAddPropNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }
                if (1024 < iAddPropNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                // As in pack, the added-item count on the wire is iAddPropNum.
                astAddPropItems = new PropItem[iAddPropNum];
                for (int i = 0;i < iAddPropNum; i++) {
                    astAddPropItems[i] = new PropItem();
                }
                for (int i = 0;i < iAddPropNum; i++) {
                    ret = astAddPropItems[i].unpack(ref srcBuf,cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                    {
                        return ret;
                    }
                }
            }
            else {
                // Older data has no added items (iAddPropNum was reset to 0 above), so the loop
                // resets none of the existing entries.
                if (0 > iAddPropNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }
                if (1024 < iAddPropNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                for (int i = 0;i < iAddPropNum; i++) {
                    ret =astAddPropItems[i].construct();
                    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                    {
                        return ret;
                    }
                }
            }
            
            ret = srcBuf.readInt32(ref iTeamMemberCount);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            if (0 > iTeamMemberCount)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (10 < iTeamMemberCount)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Team members are read into a fresh array of at most 10 entries.
            astTeamMember = new TeamMemberDetail[iTeamMemberCount];
            for (int i = 0;i < iTeamMemberCount; i++) {
                astTeamMember[i] = new TeamMemberDetail();
            }
            for (int i = 0;i < iTeamMemberCount; i++) {
                ret = astTeamMember[i].unpack(ref srcBuf,cutVer);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            
            // The reason byte is read at every version, matching pack.
            ret = srcBuf.readInt8(ref chUpdateReason);
            if (TdrError.ErrorType.TDR_NO_ERROR != ret)
            {
                return ret;
            }
            
            // Data older than version 22 has no iExp or iGold. For example, cutVer 10 reads
            // neither and sets both to 0.
            if (VERSION_iExp <= cutVer) {
                ret = srcBuf.readInt32(ref iExp);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            else
            {
                iExp = 0;
            }
            if (VERSION_iGold <= cutVer) {
                ret = srcBuf.readInt32(ref iGold);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            else
            {
                iGold = 0;
            }
            // Below version 501 no skin count is on the wire, so iWeaponSkinNum is set to 0.
            if (VERSION_iWeaponSkinNum <= cutVer) {
                ret = srcBuf.readInt32(ref iWeaponSkinNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                {
                    return ret;
                }
            }
            else
            {
                iWeaponSkinNum = 0;
            }
            if (VERSION_astWeaponSkinList <= cutVer) {
                if (0 > iWeaponSkinNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }
                if (300 < iWeaponSkinNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                // The skin array is rebuilt exactly iWeaponSkinNum long, up to 300 entries.
                astWeaponSkinList = new WeaponSkinInfo[iWeaponSkinNum];
                for (int i = 0;i < iWeaponSkinNum; i++) {
                    astWeaponSkinList[i] = new WeaponSkinInfo();
                }
                for (int i = 0;i < iWeaponSkinNum; i++) {
                    ret = astWeaponSkinList[i].unpack(ref srcBuf,cutVer);
                    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                    {
                        return ret;
                    }
                }
            }
            else {
                // On this path iWeaponSkinNum is 0, so the loop runs no construct calls and
                // astWeaponSkinList keeps whatever array it held before.
                if (0 > iWeaponSkinNum)
                {
                    return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
                }
                if (300 < iWeaponSkinNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                for (int i = 0;i < iWeaponSkinNum; i++) {
                    ret =astWeaponSkinList[i].construct();
                    if (TdrError.ErrorType.TDR_NO_ERROR != ret)
                    {
                        return ret;
                    }
                }
            }
            
            // Reaching here means every field for the normalized version was read without error.
            return ret;
        }
        //成员方法声明结束
    }
    
}
