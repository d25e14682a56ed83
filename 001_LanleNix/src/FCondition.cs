/*
 * Serializable condition objects that judge a strategic snapshot, optionally for one bot. The base
 * Check returns false and subclasses override it. CheckPawnTypeNum counts living pawns whose flags
 * overlap pawnType and compares that count with checkCount using the chosen operator. The skill
 * and HP subclasses also return false.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class OrderCondition
{
    # region 检查兵是否符合于指定条件
    public virtual bool Check(FStrategicInfo stgInfo, GameObject bot)
    {
        return false;
    }
    # endregion
}

[Serializable]
public class CheckPawnTypeNum : OrderCondition
{
    public ETeamType teamType;
    public EPawnFlagType pawnType;
    public ECheckOperType checkOperType;
    public int checkCount;

    # region 检查兵是否符合于指定条件
    public override bool Check(FStrategicInfo stgInfo, GameObject bot)
    {
        // GetPawnNumByFlag counts pawns that are not dead and share at least one bit with the
        // flag. For example, 3 such pawns with Great and checkCount 2 gives true, while Equal
        // gives false.
        int pawnNum = stgInfo.GetPawnNumByFlag((int)pawnType);

        switch (checkOperType)
        {
            case ECheckOperType.ECheckOperType_Great:
                {
                    return pawnNum > checkCount;
                }
            case ECheckOperType.ECheckOperType_Equal:
                {
                    return pawnNum == checkCount;
                }
            case ECheckOperType.ECheckOperType_Less:
                {
                    return pawnNum < checkCount;
                }
            default:
                // Any operator other than Great, Equal or Less fails the check.
                return false;
        }
    }
    # endregion
}

[Serializable]
public class CheckSkillCanUse : OrderCondition
{
    public ESkillType skillType;

    # region 检查兵是否符合于指定条件
    public override bool Check(FStrategicInfo stgInfo, GameObject bot)
    {
        return false;
    }
    # endregion
}

[Serializable]
public class CheckUnitHp : OrderCondition
{
    public EPawnType checkPawnType;
    public ECheckOperType checkOperType;
    public float checkHpRate;

    # region 检查兵是否符合于指定条件
    public override bool Check(FStrategicInfo stgInfo, GameObject bot)
    {
        return false;
    }
    # endregion
}
