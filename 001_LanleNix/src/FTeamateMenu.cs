/*
 * Drives the quick-use item skill bar: a fixed array of FTeamateUI slots filled from the player's
 * carried and picked-up items, plus one avatar skill slot. Start registers the menu on the HUD,
 * listens for item-update and pickup events, builds the slots and sets up the avatar slot, then
 * hides the whole menu for observers. Item updates rebuild every slot from FGlobalPlayerData. A
 * pickup first flies a sprite from the item's screen position to its slot and rebuilds when it
 * arrives. Cooldown updates reach slots by skill id.
 */
using System;
using System.Collections.Generic;
using protocol;
using tdrStruct;
using UnityEngine;

public class FTeamateMenu :  MonoBehaviour,IEventListener
{

    /// <summary>
    /// Hidden in Start and shown only while a pickup animation runs.
    /// </summary>
    [Tooltip("用于掉落物品移动动画的sprite")]
    public UISprite            moveSprite;
    /// <summary>
    /// Slot order matches the skill list built by UpdateCarriedItem; slots past the end of that
    /// list are hidden.
    /// </summary>
    public FTeamateUI[]         teamates;
    public FTeamateUI           avatarSkill;
    
    private void Start()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.teamateMenu = this;
        }

        if (moveSprite != null)
        {
            moveSprite.gameObject.SetActive(false);
        }

        AttachEvent();
        UpdateCarriedItem();
        
        bool bAvatarSkill = InitAvatarSKillSlot();
        if (avatarSkill)
        {
            avatarSkill.gameObject.SetActive(bAvatarSkill);
        }

        // Observers get no item bar, but the listeners stay attached; OnFireEvent ignores events
        // while the object is inactive.
        if (FPVPManger.Instance.RoomMgr.IsObserver())
        {
            gameObject.SetActive(false);
        }


        InitButtonSizeAndPos();
    }

    /// <summary>
    /// Detaching here keeps the dispatcher from calling back into a destroyed menu.
    /// </summary>
    private void OnDestroy()
    {
        DetachEvent();
    }

    #region Event Attach And Detach

    /// <summary>
    /// 事件的挂载
    /// </summary>
    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.PROTO_CS_SC_ITEM_UPDATE);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.PROTO_CS_SC_PICKUP_ITEM);
    }

    /// <summary>
    /// 事件的脱离
    /// </summary>
    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.PROTO_CS_SC_ITEM_UPDATE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this,FEventDefine.PROTO_CS_SC_PICKUP_ITEM);
    }

  
    /// <summary>
    /// 事件处理优先级
    /// </summary>
    /// <param name="eventKey"></param>
    /// <returns></returns>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// 事件处理回调方法
    /// </summary>
    /// <param name="param1"></param>
    /// <param name="param2"></param>
    /// <returns>是否在这里处理后跳过下一步到事件回调</returns>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // Events are handled only while the menu is active; returning false lets the dispatcher go
        // on to its next callback.
        if (key == FEventDefine.PROTO_CS_SC_ITEM_UPDATE)
        {
            if (this.gameObject.activeSelf == true)
            {
                UpdateCarriedItem();
                return true;
            }
        }
        else if (key == FEventDefine.PROTO_CS_SC_PICKUP_ITEM)
        {
            if (this.gameObject.activeSelf)
            {
                // param1 must be a boxed int item id and param2 a boxed Vector3 world position, or
                // these casts throw.
                this.OnPickupItem((int)param1, (Vector3)param2);
                return true;
            }
        }

        return false;
    }

    #endregion
 
    /// <summary>
    /// Carried items come first, in itemCarried's enumeration order, then picked-up items that are
    /// not also carried. Items with no skill are left out, and so is the Libra pet skill while
    /// IsLansquentInBattle is false. E.g. carried {A, B} and picked up {B, C} give slots A, B, C,
    /// with B's label showing both counts.
    /// </summary>
    private void UpdateCarriedItem()
    {
        //技能带触发应与装备栏的技能数量一致，且一一对应
        List<ResSkillBase> skills = new List<ResSkillBase>();
        foreach (var pair in FGlobalPlayerData.Instance.itemCarried)
        {
            ResSkillBase tmp = FRoleManager.GetSkillByItemResId(pair.Key);
            if (tmp != null)
            {
                //天秤座
                if (tmp.iSkillId == (int)FDefine.ECallPetSkillID.Libra)
                {
                    if (FLansquenetManager.Instance.IsLansquentInBattle() == false)
                    {
                        continue;
                    }
                }
                skills.Add(tmp); //order by the list
            }
        }
        foreach (var pair in FGlobalPlayerData.Instance.itemPickup)
        {
            if (FGlobalPlayerData.Instance.itemCarried.ContainsKey(pair.Key) == false)
            {
                ResSkillBase tmp = FRoleManager.GetSkillByItemResId(pair.Key);
                if (tmp != null)
                {
                    //天秤座 
                    if (tmp.iSkillId == (int)FDefine.ECallPetSkillID.Libra)
                    {
                        if (FLansquenetManager.Instance.IsLansquentInBattle() == false)
                        {
                            continue;
                        }
                    }

                    skills.Add(tmp); //order by the list
                }
            }
        }

        InitSkillPanel(skills);
    }

    /// <summary>
    /// 初始化技能快捷栏
    /// </summary>
    public void InitSkillPanel(System.Collections.Generic.List<ResSkillBase> skills)
    {
        // Slot i gets skills[i]; a null entry or a slot past the list end is hidden. Every slot's
        // pickup effect is stopped, so a rebuild clears leftover effects.
        if(teamates == null)
            return;
        for (int i = 0; i < teamates.Length; i++)
        {
            if (i < skills.Count )
            {
                if(skills[i] != null)
                    InitTeamateUI(i, skills[i]);
                else
                    teamates[i].gameObject.SetActive(false);
            }
            else
            {
                teamates[i].gameObject.SetActive(false);
            }
            teamates[i].EndPicupEffect();
        }
    }

    /// <summary>
    /// Out-of-range indexes are ignored. Setting SkillResID below also makes the slot re-read its
    /// cooldown from the weapon manager.
    /// </summary>
    private void InitTeamateUI(int index, ResSkillBase skill)
    {
        if (skill == null)
            return ;

        if (index >= teamates.GetLength(0))
            return;

        int iCarry = FGlobalPlayerData.Instance.GetCarriedItemCount(skill.iItemResId);
        int iPicup = FGlobalPlayerData.Instance.GetPickupItemCount(skill.iItemResId);
        string strCount = string.Empty;
        // Uses NGUI color markup: the carried count in white, and the picked-up count appended in
        // orange-red. An item only picked up, two of them, gives "[ff4500] + 2[-]" with no white
        // part.
        if (FGlobalPlayerData.Instance.itemCarried.ContainsKey(skill.iItemResId))
        {
            //e.g. 3[ffffff] [-][FF4500] + 3[-]
            strCount = "[ffffff]"+ iCarry + "[-]";
        }
        if (iPicup > 0)
        {
            strCount += "[ff4500] + " + iPicup +"[-]";
        }
        
        // The icon name is stored as bytes in the skill table and is converted to a string first.
        LoadTeamateSkillIcon(index, FTableMgr.BytesToString(ref skill.szIconName));
        teamates[index].SkillResID = skill.iSkillId;
        teamates[index].itemResID = skill.iItemResId;
        teamates[index].SetItemCount(strCount);
        teamates[index].gameObject.SetActive(true);
    }


    /// <summary>
    /// 技能面板图标显示
    /// </summary>
    /// <param name="index">位置索引<see cref="FTeamateMenu.teamates"/></param>
    /// <returns></returns>
    public bool LoadTeamateSkillIcon(int index, string spireName)
    {
        // All four button states get the same sprite, so the icon does not change on hover, press
        // or disable. Returns false for a null array, an out-of-range index or a slot with no
        // button.
        if (teamates == null)
            return false;

        if (index < 0 || index >= teamates.Length)
        {
            return false;
        }
        
        UIImageButton pkButton = teamates[index].slotButton;
        if (pkButton != null)
        {
            pkButton.normalSprite = spireName;
            pkButton.hoverSprite = spireName;
            pkButton.pressedSprite = spireName;
            pkButton.disabledSprite = spireName;
            pkButton.target.spriteName = spireName;
            return true;
        }

        
        FDebug.LogWarning("teamates[" + index + "] is null, LoadTeamateSkillIcon failed!");
        return false;
    }

    public FTeamateUI GetTeammateUI(int index)
    {
        if (teamates == null)
            return null;
        
        //注意这个参数已经抛出数组范围，assert mark
        if (index < 0 || index >= teamates.Length)
        {
            return null;
        }

        return teamates[index];
    }


    /// <summary>
    /// The item point is raised one unit, projected through the main camera, given z 0 and
    /// converted into the NGUI UI camera's world space as the start of the animation.
    /// </summary>
    private void OnPickupItem(int itemResId, Vector3 itemPosWorld)
    {
        ResSkillBase skill = FRoleManager.GetSkillByItemResId(itemResId);
        if (skill == null)
            return;
        //天秤座
        if (skill.iSkillId == (int)FDefine.ECallPetSkillID.Libra)
        {
            if (FLansquenetManager.Instance.IsLansquentInBattle() == false)
            {
                return;;
            }
        }

        itemPosWorld.y += 1f;
        Vector3 viewPos = Camera.main.WorldToScreenPoint(itemPosWorld);

        viewPos.z = 0f;
        //world-ui转换
        Vector3 targetPos = UICamera.mainCamera.camera.ScreenToWorldPoint(viewPos);

        // Prefers a slot already holding this item; otherwise it takes the first hidden slot and
        // fills it at once so the sprite has a target. With no free slot, no animation plays.
        int i = 0;
        FTeamateUI target = null;
        int length = teamates.GetLength(0);
        for (i = 0; i < length; i++)
        {
            if (itemResId == teamates[i].itemResID)
            {
                target = teamates[i];
                break;
            }
        }

        if (target == null)
        {
            for (i = 0; i < length; i++)
            {
                if (teamates[i].gameObject.activeSelf == false)
                {
                    target = teamates[i];
                    InitTeamateUI(i, skill);
                    break;
                }
            }
        }

        if (target != null && moveSprite != null)
        {
            Vector3 skillPos = target.transform.position;
            moveSprite.transform.position = targetPos;
            moveSprite.gameObject.SetActive(true);

            moveSprite.spriteName = FTableMgr.BytesToString(ref skill.szIconName);

            // The 1.5 s tween and the delayed pickup effect share one duration, so the slot effect
            // starts as the sprite arrives. The finish callback is added as one-shot, so it runs
            // once for this tween.
            TweenPosition twn = FUICommon.MoveToWorldtype(moveSprite.transform, targetPos, skillPos, 1.5f);
            EventDelegate.Add(twn.onFinished, MoveEndCallback, true);
            target.DelayPlayPickupEffect(1.5f);
        }
    }

    /// <summary>
    /// Hides the flying sprite and rebuilds all slots from the current item data.
    /// </summary>
    void MoveEndCallback()
    {
        if (moveSprite)
        {
            moveSprite.gameObject.SetActive(false);
        }
        UpdateCarriedItem();
    }

    #region Avatar Skill
    
    /// <summary>
    /// 初始化头像技能插槽
    /// </summary>
    /// <returns>当前没有英雄装备时返回false</returns>
    protected bool InitAvatarSKillSlot()
    {
        // Reads the equipped avatar and its skill from StorageModule. It returns false when the
        // slot, the skin or the skill is missing, and Start then hides the slot.
        if (avatarSkill == null)
        {
            return false;
        }
        
        SkinOne skinInfo = StorageModule.Instance.GetEquipAvatarInfo();
        if (skinInfo == null)
            return false;

        ResSkillBase skillById = StorageModule.Instance.GetAvatarSkillInfo(skinInfo.iAvatarID);
        if (skillById == null)
            return false;
        
        string spriteName = FTableMgr.BytesToString(ref skillById.szIconName);

        UIImageButton pkButton = avatarSkill.slotButton;
        
        if (pkButton != null)
        {
            //设置技能按钮样式
            pkButton.normalSprite = spriteName;
            pkButton.hoverSprite = spriteName;
            pkButton.pressedSprite = spriteName;
            pkButton.disabledSprite = spriteName;
            pkButton.target.spriteName = spriteName;
        }

        //隐藏头像技能剩余数量(区别：0号技能栏)
        avatarSkill.SkillResID = skillById.iSkillId;
        avatarSkill.itemResID = skillById.iItemResId;
        avatarSkill.SetItemCount(String.Empty);

        return true;
    }
    
    /// <summary>
    /// 更新头像技能CD时间
    /// </summary>
    /// <param name="restime"></param>
    /// <param name="totaltime"></param>
    public void SetAvatarSkillCD(float restime, float totaltime)
    {
        // Goes straight to the avatar slot; SetSkillCD below never reaches it because it searches
        // only teamates.
        if (avatarSkill == null)
        {
            return;
        }
        avatarSkill.SetSkillCD(restime, totaltime);
    }

    #endregion
    /// <summary>
    /// 更新技能CD情况
    /// </summary>
    /// <param name="skillResID"></param>
    /// <param name="restime"></param>
    /// <param name="totalTime"></param>
    public void SetSkillCD( int skillResID, float restime, float totalTime )
	{
        // If nothing matches, temate stays null and no slot receives this CD.
        if (teamates == null)
            return;

        // The first slot whose SkillResID matches wins; null slots are skipped.
        int num = teamates.Length;
		FTeamateUI temate = null;
		for( int i = 0; i < num; i++ )
		{
			if( teamates[i] == null ) continue;
			
			if( teamates[i].SkillResID == skillResID ) { temate = teamates[i]; break; }
		}

	    if (temate)
	    {
	        temate.SetSkillCD(restime, totalTime);
	    }
	}

    private void InitButtonSizeAndPos()
    {
    }
}
