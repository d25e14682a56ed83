/*
 * A single configurable condition whose orderConditionType decides which of its fields are read.
 * CheckNum counts living pawns by flag and compares the count with checkCount. CheckSkill asks the
 * given bot's FAIController whether one ability is ready. CheckHp scans living flagged pawns,
 * whether claimed or not, and succeeds if any one of them passes the HP comparison. Order entities
 * call it per bot, and tactical orders call it once for the whole order.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FOrderCondition
{
    public EOrderConditionType orderConditionType;
    public ETeamType teamType;
    public ECheckOperType checkOperType;
    public int checkCount;
    public ESkillType skillType;
    public EPawnFlagType checkPawnType;
    public float checkHpPercent;

    /// <summary>
    /// Reusable scratch list for the HP scan. Check clears it on both the success path and the
    /// failure path, so each call starts empty and no PawnInfo references stay behind between
    /// calls.
    /// </summary>
    private List<FStrategicInfo.PawnInfo> checkTargets = new List<FStrategicInfo.PawnInfo>(16);

    /// <summary>
    /// Compares leftValue to rightValue in that order, so Less means left &lt; right. None and
    /// unknown operators return false.
    /// </summary>
    private bool CheckByOperType(ECheckOperType type, int leftValue, int rightValue)
    {
        switch (type)
        {
            case ECheckOperType.ECheckOperType_Great:
                {
                    if (leftValue > rightValue)
                    {
                        return true;
                    }
                }
                break;
            case ECheckOperType.ECheckOperType_Equal:
                {
                    if (leftValue == rightValue)
                    {
                        return true;
                    }
                }
                break;
            case ECheckOperType.ECheckOperType_Less:
                {
                    if (leftValue < rightValue)
                    {
                        return true;
                    }
                }
                break;
            default:
                break;
        }
        return false;
    }

    /// <summary>
    /// Returns whether the bot's controller can use the matching ability. A bot without an
    /// FAIController, ESkillType_None or an unlisted skill all yield false. GetComponent is called
    /// on bot, so bot must be non-null for this condition type.
    /// </summary>
    private bool CheckSkillCanUse(GameObject bot, ESkillType skill)
    {
        FAIController aiController = bot.GetComponent<FAIController>();
        if (aiController != null)
        {
            switch (skill)
            {
                case ESkillType.ESkillType_None:
                    break;
                case ESkillType.ESkillType_Grenade:
                    return aiController.CanThrowGenade();
                case ESkillType.ESkillType_LaunchRocket:
                    return aiController.CanLaunchRocket();
                case ESkillType.ESkillType_Cure:
                    return aiController.CanThrowMedicKit();
                default:
                    break;
            }
        }

        return false;
    }

    /// <summary>
    /// Only the fields for the selected type matter; for example, checkHpPercent is read only for
    /// CheckHp and checkCount only for CheckNum. None and unknown types fall through to false.
    /// </summary>
    public bool Check(FStrategicInfo stgInfo, GameObject bot)
    {
        int checkValue = 0;
        switch (orderConditionType)
        {
            case EOrderConditionType.EOrderConditionType_None:
                break;
            case EOrderConditionType.EOrderConditionType_CheckNum:
                {
                    checkValue = stgInfo.GetPawnNumByFlag((int)checkPawnType);
                    return CheckByOperType(checkOperType, checkValue, checkCount);
                }

            case EOrderConditionType.EOrderConditionType_CheckSkill:
                {
                    return CheckSkillCanUse(bot, skillType);
                }
            case EOrderConditionType.EOrderConditionType_CheckHp:
                {
                    // includeUsed is true, so pawns already claimed by an order are still
                    // inspected. ignoreUse is true, so this scan never marks anything used. A zero
                    // flag matches every living pawn.
                    stgInfo.GetPawnListByFlag(checkTargets, (int)checkPawnType, true, true);
                    int i = 0;
                    for (int count = checkTargets.Count; i < count; i++)
                    {
                        if (checkTargets[i] == null)
                        {
                            continue;
                        }
                        FAIController aiController = checkTargets[i].unitObj.GetComponent<FAIController>();

                        if (aiController != null)
                        {
                            int curHp = aiController.MyPawn.Health;
                            // The threshold is truncated to int. With maxHealth 150 and
                            // checkHpPercent 0.25, the product is 37.5, which becomes 37. Under
                            // Less, a pawn at 36 HP passes and one at 37 fails.
                            int checkHp = (int)(aiController.MyPawn.maxHealth * checkHpPercent);
                            // One matching pawn is enough, so this is an existence test rather
                            // than an all-pawns test.
                            if (CheckByOperType(checkOperType, curHp, checkHp))
                            {
                                checkTargets.Clear();
                                return true;
                            }
                        }
                    }
                    // No pawn met the threshold, or none matched the flag at all, so the check
                    // fails.
                    checkTargets.Clear();
                }
                break;
            default:
                break;
        }
        return false;
    }
}
