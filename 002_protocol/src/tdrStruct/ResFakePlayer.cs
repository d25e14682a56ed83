/*
 * Decodes a flat record of 50 Int32 values from a TdrReadBuf: 18 general values from iLevelID to
 * iSkillPower, then four weapon slots suffixed _0 to _3 with eight values each. The buffer-based
 * load normalizes the cut version and then reads every field strictly in declaration order,
 * returning at the first failed read, so the fields after that read are not loaded. The byte-array
 * load wraps a caller's array in a TdrReadBuf, delegates, and copies the reader's used size back
 * out.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
public class ResFakePlayer : tsf4g_csharp_interface
{
    /// <summary>
    /// Allocates nothing: every member is a value type, so a fresh instance has all 50 fields at 0
    /// until load fills them.
    /// </summary>
    public ResFakePlayer ()
    {
    }
    /// <summary>
    /// BASEVERSION and CURRVERSION are both 1, so this record has a single layout and load only
    /// normalizes cutVer, without branching on it.
    /// </summary>
    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;

    /// <summary>
    /// Returns TDR_NO_ERROR without touching any field; it does not reset values left by an earlier
    /// load.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

        return terr;
    }

    /// <summary>
    /// Rejects a null array, a zero-length array or a size larger than the array, then reads
    /// through a TdrReadBuf limited to size. usedSize is set from the reader whether or not the
    /// inner load succeeded.
    /// </summary>
    public TdrError.ErrorType load(ref byte[] buffer, int size, ref int usedSize, UInt32 cutVer)
    {
        if (buffer == null || buffer.GetLength(0) == 0 || size > buffer.GetLength(0))
        {
            return TdrError.ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER;
        }

        TdrReadBuf srcBuf = new TdrReadBuf(ref buffer, size);
        TdrError.ErrorType terr = load(ref srcBuf, cutVer);
        usedSize = srcBuf.getUsedSize();
        return terr;
    }

    /// <summary>
    /// A caller can pass a reader that is already partway through its data; since the reader is
    /// passed by ref, whatever state it reaches here is what the caller sees afterwards.
    /// </summary>
    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
    {
        // disableEndian is applied to the reader before any field is read, so all 50 values are
        // read under the same setting.
        srcBuf.disableEndian();
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        // A cutVer of 0 means the current version; a value above CURRVERSION, such as 2, is
        // lowered to 1.
        if (cutVer == 0 || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if(BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        // The first 18 reads cover the general values through iSkillPower; the order of these
        // calls, not the order of fields in the class, decides the expected data layout.
        terr = srcBuf.readInt32(ref iLevelID);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iSection);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iHardness);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iLevel);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // iIsAvatar, iAvatarID and iAvatarLevel are read back to back regardless of the first
        // one's value; no field is skipped based on another.
        terr = srcBuf.readInt32(ref iIsAvatar);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iAvatarID);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iAvatarLevel);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iHeadgearLevel);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iClothesLevel);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iTrousersLevel);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iGloveLevel);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iShoesLevel);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iSurvival);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iCriticalLevel);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iAgility);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iWeaponKnowledge);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iTacticsKnowledge);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iSkillPower);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // Weapon slot 0 starts here: ID, level, then butt, body, telescope, magazine, silencer and
        // bullet levels, eight reads in all.
        terr = srcBuf.readInt32(ref iWeaponID_0);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iWeaponLevel_0);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iButtLevel_0);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iBodyLevel_0);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iTelescopeLevel_0);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iMagazineLevel_0);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iSilencerLevel_0);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iBulletLevel_0);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // Slot 1 repeats the slot 0 sequence of eight reads; a slot added or reordered must change
        // this method and the member list together.
        terr = srcBuf.readInt32(ref iWeaponID_1);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iWeaponLevel_1);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iButtLevel_1);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iBodyLevel_1);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iTelescopeLevel_1);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iMagazineLevel_1);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iSilencerLevel_1);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iBulletLevel_1);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // Slot 2 uses the same eight-read sequence and begins at the 35th value of the record.
        terr = srcBuf.readInt32(ref iWeaponID_2);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iWeaponLevel_2);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iButtLevel_2);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iBodyLevel_2);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iTelescopeLevel_2);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iMagazineLevel_2);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iSilencerLevel_2);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iBulletLevel_2);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // Slot 3 is the last group; with it the record holds 18 + 4 × 8 = 50 Int32 values.
        terr = srcBuf.readInt32(ref iWeaponID_3);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iWeaponLevel_3);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iButtLevel_3);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iBodyLevel_3);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iTelescopeLevel_3);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iMagazineLevel_3);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iSilencerLevel_3);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iBulletLevel_3);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // Reached only when every read returned TDR_NO_ERROR, so terr is TDR_NO_ERROR here.
        return terr;
    }

    /*
     * members
     */
    public Int32 /* 关卡ID */	iLevelID;	/* 14 */
	public Int32 /* 赛季 */	iSection;	/* 14 */
	public Int32 /* 难度 */	iHardness;	/* 14 */
	public Int32 /* 等级 */	iLevel;	/* 14 */
	/// <summary>
	/// iIsAvatar is an Int32, not a bool; load copies whatever number the data holds.
	/// </summary>
	public Int32 /* 战斗车手 */	iIsAvatar;	/* 14 */
	public Int32 /*  伙伴ID */	iAvatarID;	/* 14 */
	public Int32 /* 伙伴等级 */	iAvatarLevel;	/* 14 */
	public Int32 /* 头盔 */	iHeadgearLevel;	/* 14 */
	public Int32 /* 衣服 */	iClothesLevel;	/* 14 */
	public Int32 /* 裤子 */	iTrousersLevel;	/* 14 */
	public Int32 /* 手套 */	iGloveLevel;	/* 14 */
	public Int32 /* 鞋子 */	iShoesLevel;	/* 14 */
	public Int32 /* 生存 */	iSurvival;	/* 14 */
	public Int32 /* 会心 */	iCriticalLevel;	/* 14 */
	public Int32 /* 敏捷 */	iAgility;	/* 14 */
	public Int32 /* 武器知识 */	iWeaponKnowledge;	/* 14 */
	public Int32 /* 战术知识 */	iTacticsKnowledge;	/* 14 */
	public Int32 /* 必杀力 */	iSkillPower;	/* 14 */
	/// <summary>
	/// The _0 to _3 suffixes mark the four weapon slots, each with the same eight members in the
	/// same order as load reads them.
	/// </summary>
	public Int32 /* 武器ID_0 */	iWeaponID_0;	/* 14 */
	public Int32 /* 武器等级_0 */	iWeaponLevel_0;	/* 14 */
	public Int32 /* 枪托等级_0 */	iButtLevel_0;	/* 14 */
	public Int32 /* 枪管等级_0 */	iBodyLevel_0;	/* 14 */
	public Int32 /* 瞄准镜等级_0 */	iTelescopeLevel_0;	/* 14 */
	public Int32 /* 弹匣等级_0 */	iMagazineLevel_0;	/* 14 */
	public Int32 /* 消音器等级_0 */	iSilencerLevel_0;	/* 14 */
	public Int32 /* 子弹等级_0 */	iBulletLevel_0;	/* 14 */
	public Int32 /* 武器ID_1 */	iWeaponID_1;	/* 14 */
	public Int32 /* 武器等级_1 */	iWeaponLevel_1;	/* 14 */
	public Int32 /* 枪托等级_1 */	iButtLevel_1;	/* 14 */
	public Int32 /* 枪管等级_1 */	iBodyLevel_1;	/* 14 */
	public Int32 /* 瞄准镜等级_1 */	iTelescopeLevel_1;	/* 14 */
	public Int32 /* 弹匣等级_1 */	iMagazineLevel_1;	/* 14 */
	public Int32 /* 消音器等级_1 */	iSilencerLevel_1;	/* 14 */
	public Int32 /* 子弹等级_1 */	iBulletLevel_1;	/* 14 */
	public Int32 /* 武器ID_2 */	iWeaponID_2;	/* 14 */
	public Int32 /* 武器等级_2 */	iWeaponLevel_2;	/* 14 */
	public Int32 /* 枪托等级_2 */	iButtLevel_2;	/* 14 */
	public Int32 /* 枪管等级_2 */	iBodyLevel_2;	/* 14 */
	public Int32 /* 瞄准镜等级_2 */	iTelescopeLevel_2;	/* 14 */
	public Int32 /* 弹匣等级_2 */	iMagazineLevel_2;	/* 14 */
	public Int32 /* 消音器等级_2 */	iSilencerLevel_2;	/* 14 */
	public Int32 /* 子弹等级_2 */	iBulletLevel_2;	/* 14 */
	/// <summary>
	/// Slot 3 members end the record; a new member added after them must also get a read appended
	/// at the end of load.
	/// </summary>
	public Int32 /* 武器ID_3 */	iWeaponID_3;	/* 14 */
	public Int32 /* 武器等级_3 */	iWeaponLevel_3;	/* 14 */
	public Int32 /* 枪托等级_3 */	iButtLevel_3;	/* 14 */
	public Int32 /* 枪管等级_3 */	iBodyLevel_3;	/* 14 */
	public Int32 /* 瞄准镜等级_3 */	iTelescopeLevel_3;	/* 14 */
	public Int32 /* 弹匣等级_3 */	iMagazineLevel_3;	/* 14 */
	public Int32 /* 消音器等级_3 */	iSilencerLevel_3;	/* 14 */
	public Int32 /* 子弹等级_3 */	iBulletLevel_3;	/* 14 */

    }	/* ResFakePlayer */
}
