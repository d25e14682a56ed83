/*
 * Keeps skill-item records, each holding a resource ID and package and dropped counts, in one
 * dictionary keyed by int; SkillItems returns that same dictionary instance, so callers can change
 * its contents directly.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 这是一个游戏中的技能道具
/// </summary>
public class FInGameSkillItem
{
    public int resID;
    public int packageNum;
    public int droppedNum;
}

public class FInGameSkillItemManager : MonoBehaviour
{
    public Dictionary<int, FInGameSkillItem> SkillItems
    {
        get
        {
            return skillItems;
        }
    }

    public void GainDroppedSkillItem(int resID, int num = 1)
    {
    }

    public void UseSkillItem(int resID, int num = 1)
    {
    }

    Dictionary<int, FInGameSkillItem> skillItems = new Dictionary<int, FInGameSkillItem>();

}
