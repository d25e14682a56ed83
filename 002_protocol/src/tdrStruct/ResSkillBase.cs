/*
 * Decodes a skill record from a TdrReadBuf: ints, floats and four fixed-length strings read in one
 * strict order, with two nested records, AvatarSkillDesc and GameModeSkillRev, decoded partway
 * through by their own load methods on the same reader. The constructor creates both nested
 * objects because load calls into them and would fail on null references otherwise. The byte-array
 * load validates and wraps a raw array, delegates, then reports the reader's used size. Any failed
 * read, nested ones included, ends load at once with that error.
 */
using System;
using tsf4g_tdr_csharp;

namespace tdrStruct
{
public class ResSkillBase : tsf4g_csharp_interface
{
    /// <summary>
    /// The nested instances are kept for the object's lifetime, so decoding twice into one object
    /// reuses the same nested objects.
    /// </summary>
    public ResSkillBase ()
    {
        stAvatarSkillDesc = new AvatarSkillDesc();
        stSkillRev = new GameModeSkillRev();
    }
    public static readonly UInt32 BASEVERSION = 1;
    public static readonly UInt32 CURRVERSION = 1;
    /// <summary>
    /// These lengths equal the literal sizes load passes to readFKString (64, 64, 128, 128); load
    /// uses its own literals, so a size change must be made in both places.
    /// </summary>
    public static readonly UInt32 LENGTH_szSkillName = 64;
    public static readonly UInt32 LENGTH_szIconName = 64;
    public static readonly UInt32 LENGTH_szPrefabPathNew = 128;
    public static readonly UInt32 LENGTH_szPrefabPath = 128;

    /// <summary>
    /// Returns TDR_NO_ERROR and leaves the nested objects as the constructor made them.
    /// </summary>
    public TdrError.ErrorType construct()
    {
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;

        return terr;
    }

    /// <summary>
    /// Fails with TDR_ERR_INVALID_BUFFER_PARAMETER for a null or empty array, or when size is more
    /// than its length, for example size 10 with an 8-byte array.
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

    public TdrError.ErrorType load(ref TdrReadBuf srcBuf, UInt32 cutVer)
    {
        srcBuf.disableEndian();
        TdrError.ErrorType terr = TdrError.ErrorType.TDR_NO_ERROR;
        // Normalizes cutVer to 1 when it is 0 or above CURRVERSION; the resulting value is also
        // what the nested loads receive.
        if (cutVer == 0 || CURRVERSION < cutVer)
        {
            cutVer = CURRVERSION;
        }

        if(BASEVERSION > cutVer)
        {
            return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
        }

        terr = srcBuf.readInt32(ref iSkillId);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;


        // The skill name, icon name and the two prefab paths are the only String members; each
        // gets its own length local just before its read.
        Int32 iLenszSkillName = 64;
        terr = srcBuf.readFKString(ref szSkillName, iLenszSkillName);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;


        Int32 iLenszIconName = 64;
        terr = srcBuf.readFKString(ref szIconName, iLenszIconName);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iItemResId);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;


        // szPrefabPathNew is read before szPrefabPath, so the two 128-length strings must appear
        // in that order in the data.
        Int32 iLenszPrefabPathNew = 128;
        terr = srcBuf.readFKString(ref szPrefabPathNew, iLenszPrefabPathNew);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;


        Int32 iLenszPrefabPath = 128;
        terr = srcBuf.readFKString(ref szPrefabPath, iLenszPrefabPath);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // Three Single timing values follow in order: initial cool down, cool down, duration.
        terr = srcBuf.readFloat(ref fInitCoolDown);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fCoolDown);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fDuration);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // Damage values come in three groups, player, Lansquenet and enemy, each starting with an
        // Int32 base followed by its Single factors: three for player, two for Lansquenet, one for
        // enemy.
        terr = srcBuf.readInt32(ref iPlayerBaseDamage);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fPlayerSkillFactor);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fPlayerSkillPercentFactor);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fPlayerSkillPercentMaxFactor);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iLansquenetBaseDamage);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fLansquenetSkillFactor);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fLansquenetSkillChangeFactor);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iEnemyBaseDamage);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fEnemySkillFactor);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // The nested record is decoded with the normalized cutVer on the same reader, so
        // iUnlimitedCase is read from wherever that nested load stopped.
        terr =stAvatarSkillDesc.load(ref srcBuf, cutVer);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iUnlimitedCase);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iCallUnitEventID);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fCallUnitEventDelayTime);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fSkillRange);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fSkillDamageRange);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fSkillDamageAngle);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // The Int32 flags from iIsRoateToTarget onwards are stored as plain numbers; load checks
        // none of their values.
        terr = srcBuf.readInt32(ref iIsRoateToTarget);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iSkillTargetType);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iIsStopMove);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iIsCheckTargetDead);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iIsSyncWhenReconnect);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // iIsForceUseID and iSummonID are read back to back; iSummonID is read whatever
        // iIsForceUseID holds.
        terr = srcBuf.readInt32(ref iIsForceUseID);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iSummonID);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // The second nested record is decoded the same way as stAvatarSkillDesc, between iSummonID
        // and iCheckNumber.
        terr =stSkillRev.load(ref srcBuf, cutVer);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // iCheckNumber is only read here; load does not compare it with anything.
        terr = srcBuf.readInt32(ref iCheckNumber);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readInt32(ref iIsCloseSniper);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        terr = srcBuf.readFloat(ref fMinShowTime);
        if (terr != TdrError.ErrorType.TDR_NO_ERROR)
            return terr;

        // Reached only after the final float read succeeds, so the result is TDR_NO_ERROR.
        return terr;
    }

    /*
     * members
     */
    public Int32 /* 技能id */	iSkillId;	/* 14 */
	public String /* 技能名字 */	szSkillName;	/* 4 */
	public String /* 技能Icon资源名字 */	szIconName;	/* 4 */
	public Int32 /* 物品资源ID */	iItemResId;	/* 14 */
	public String /* Prefab的路径 未来将使用 */	szPrefabPathNew;	/* 4 */
	public String /* Prefab的路径 */	szPrefabPath;	/* 4 */
	public Single /* 技能初始冷却时间 */	fInitCoolDown;	/* 11 */
	public Single /* 技能冷却时间 */	fCoolDown;	/* 11 */
	public Single /* 技能持续时间   */	fDuration;	/* 11 */
	public Int32 /* 玩家基础伤害值 */	iPlayerBaseDamage;	/* 14 */
	public Single /* 玩家伤害成长系数 */	fPlayerSkillFactor;	/* 11 */
	public Single /* 玩家伤害成长系数-基于玩家伤害 */	fPlayerSkillPercentFactor;	/* 11 */
	public Single /* 玩家伤害成长系数-基于玩家伤害-上限 */	fPlayerSkillPercentMaxFactor;	/* 11 */
	public Int32 /* 部队兵基础伤害 */	iLansquenetBaseDamage;	/* 14 */
	public Single /* 部队兵伤害成长系数 */	fLansquenetSkillFactor;	/* 11 */
	public Single /* 部队兵伤害成长系数-基于主技能 */	fLansquenetSkillChangeFactor;	/* 11 */
	public Int32 /* 敌军兵基础伤害 */	iEnemyBaseDamage;	/* 14 */
	public Single /* 敌军兵伤害成长系数 */	fEnemySkillFactor;	/* 11 */
	/// <summary>
	/// Created by the constructor and filled in place by load; assigning null to it makes the next
	/// load fail with a NullReferenceException.
	/// </summary>
	public AvatarSkillDesc /* 对应于AvatarSkillDesc.xml的设置 */	stAvatarSkillDesc;	/* 10 */
	public Int32 /* 根据本地战斗流程需求增加的case，例如足球场增益雾球发动无限制条件 */	iUnlimitedCase;	/* 14 */
	public Int32 /* 用来指明这个技能调用哪段EventUnit， 这个参数现在主要用于技能点击之后的释放，如集团火炮 */	iCallUnitEventID;	/* 14 */
	public Single /* 播放技能后多久启动调用EventUnit */	fCallUnitEventDelayTime;	/* 11 */
	public Single /* 技能范围，暂时用来计算攻击范围的距离 */	fSkillRange;	/* 11 */
	public Single /* 技能攻击范围 */	fSkillDamageRange;	/* 11 */
	public Single /* 技能攻击角度 */	fSkillDamageAngle;	/* 11 */
	public Int32 /* 技能发动后是否需要对准目标 */	iIsRoateToTarget;	/* 14 */
	public Int32 /* 技能索敌类型，   0 - 不需要索敌， 1 - 单体索敌， 2 - 双体索敌，3 - 三体索敌， 10 - 范围索敌  */	iSkillTargetType;	/* 14 */
	public Int32 /* 技能发动后站停 */	iIsStopMove;	/* 14 */
	public Int32 /* 判断对象是否死亡 */	iIsCheckTargetDead;	/* 14 */
	public Int32 /* 重连技能是否需要播放动画和音效 0-不播 1-播放 */	iIsSyncWhenReconnect;	/* 14 */
	public Int32 /* 是否强制使用ID，0-不是 1-是 如果是的话，外面的ID需要指向同一个ID，不能让系统自动分配 */	iIsForceUseID;	/* 14 */
	public Int32 /* 如果要求强制修复ID，那么显示的是什么值，值是多少 */	iSummonID;	/* 14 */
	public GameModeSkillRev /* 玩法限制 */	stSkillRev;	/* 10 */
	public Int32 /* 校验值，这个值设置为技能描述的字符长度。 */	iCheckNumber;	/* 14 */
	public Int32 /* 是否要求关闭瞄准镜 */	iIsCloseSniper;	/* 14 */
	public Single /* 最小展示时间,小于该展示时间的技能时间轴上不显示 */	fMinShowTime;	/* 11 */


    }	/* ResSkillBase */
}
