/*
 * Shows one row of the kill feed. SetKillInfo fills the killer and victim portraits, the weapon or
 * damage icon, names and team frames according to the game mode, then activates the row and starts
 * a countdown that Update uses to hide it. Icon names come from the lansquenet, soldier and weapon
 * type tables. SetInfo copies another row's visible state so a manager can shift rows.
 */
using UnityEngine;

public class FKillInfo : MonoBehaviour
{
    public float leftTime = 0.0f;
    public UITexture spriteKiller;
    public UITexture spriteVictim;
    public UISprite spriteWeapon;
    public UISprite spriteDeathMark;
    public UISprite spriteBG;

    public UISprite spriteMarginKiller;
    public UISprite spriteMarginVictim;

    public UILabel killerName;
    public UILabel victimName;
	
	// Update is called once per frame
	void Update ()
    {
        // The row hides itself once leftTime reaches zero. A row shown with durTime 0 or less
        // never counts down and stays visible.
        if (gameObject.activeSelf && leftTime > 0.0f)
        {
            leftTime -= Time.deltaTime;
            if (leftTime <= 0.0f)
            {
                gameObject.SetActive(false);
            }
        }
	}

    public void SetKillInfo(FPawn killer, FPawn victim, DamageType damageType, float durTime)
    {
        // Standalone PVE shows only kills involving a lansquenet. When the lansquenet is the
        // killer, the victim's soldier icon goes into spriteVictim and the lansquenet's own icon
        // into spriteKiller.
        if (FGlobalMiscData.Instance.IsStandalonePVEMode())
        {
            if (killer is FLansquenetPawn)
            {
                //怪物头像
                string killerIcon = GetPawnIconName(victim);
                //雇佣兵头像名和武器icon
                string victimIcon = GetLansquenetIconName(killer, false);
                string weaponName = GetDamageTypeSpriteName(victim.isHeadShoot, damageType, killer);

                if (spriteVictim)
                {
                    FUICommon.SetItemIconByName(spriteVictim, killerIcon);
                }
                spriteDeathMark.gameObject.SetActive(false);

                if (spriteVictim != null)
                    spriteVictim.gameObject.SetActive(true);
                spriteWeapon.gameObject.SetActive(true);
                spriteWeapon.spriteName = weaponName;
                spriteBG.gameObject.SetActive(true);

                if (spriteKiller)
                {
                    FUICommon.SetItemIconByName(spriteKiller, victimIcon);
                }
            }
            else if (victim is FLansquenetPawn)
            {
                // A dead lansquenet is shown alone: its grayed icon appears in the spriteKiller
                // slot with the death mark, and the victim, weapon and background are hidden.
                string itemIconName = GetLansquenetIconName(victim, true);
                spriteDeathMark.gameObject.SetActive(true);
                spriteVictim.gameObject.SetActive(false);
                spriteWeapon.gameObject.SetActive(false);
                spriteBG.gameObject.SetActive(false);

                if (spriteKiller)
                {
                    FUICommon.SetItemIconByName(spriteKiller, itemIconName);
                }
            }
            else
            {
                // Kills with no lansquenet on either side return before the row is shown or its
                // timer is reset.
                return;
            }

            // Name labels are hidden for every PVE row shown.
            if (killerName != null)
                killerName.enabled = false;
            if (victimName != null)
                victimName.enabled = false;
        }
        else if (FGlobalMiscData.Instance.IsPVPMode())
        {
            //只处理玩家之间 击杀信息
            if (killer is FRefinablePawn && victim is FRefinablePawn)
            {
			    //铭牌和玩家头像
                if (killerName != null)
                { killerName.enabled = true; killerName.text = killer.pawnName; }
                if (victimName != null)
                { victimName .enabled = true; victimName.text = victim.pawnName; }
                // In PVP only kills between two FRefinablePawn are shown, with both names, both
                // portraits by resource id and the damage icon.
                string weaponName = GetDamageTypeSpriteName(victim.isHeadShoot, damageType, killer);

			    if (spriteKiller)
                {
                    FUICommon.SetItemIcon(killer.GetResId(), spriteKiller);
				}
			    if (spriteVictim)
                {
				    FUICommon.SetItemIcon(victim.GetResId(), spriteVictim);
			    }
			
                spriteVictim.gameObject.SetActive(true);
                spriteDeathMark.gameObject.SetActive(false);
                spriteWeapon.gameObject.SetActive(true);
                spriteWeapon.spriteName = weaponName;
                spriteBG.gameObject.SetActive(true);

                // Each frame sprite follows its pawn's team relative to the local player; friendly
                // and enemy get different sprite names.
                if (FHUD.IsLocalPlayerFriend(killer.teamNum))
                    spriteMarginKiller.spriteName = "icon_touxiang";//自己为蓝色
                else
                    spriteMarginKiller.spriteName = "icon_touxiang_diren";//红色
				
                if (FHUD.IsLocalPlayerFriend(victim.teamNum))
                    spriteMarginVictim.spriteName = "icon_touxiang";//自己为蓝色
                else
                    spriteMarginVictim.spriteName = "icon_touxiang_diren";//红色
            }
            else
            {
                return;
            }
        }

        // In modes that are neither standalone PVE nor PVP, the row is shown with its previous
        // contents.
        gameObject.SetActive(true);
        leftTime = durTime;
    }

    private string GetLansquenetIconName(FPawn lansquenet, bool isVictim)
    {
        // Returns an empty name when the pawn is not a lansquenet or the table is missing, and a
        // fixed default icon name when the record is missing. Otherwise it returns the table's
        // icon, with "_gray" appended for a victim, so "abc" becomes "abc_gray".
        FLansquenetPawn lansquenetPawn = lansquenet as FLansquenetPawn;
        if (lansquenetPawn == null)
            return string.Empty;

        string itemIconName = string.Empty;
        FTableMgr tableMgr = FTableMgr.Instance;
        if (tableMgr == null || tableMgr.lansquenetBaseTable == null)
            return itemIconName;

        tdrStruct.ResLansquenetBase lansquenetRes = tableMgr.lansquenetBaseTable.FindRecord(lansquenetPawn.lansquenetResId);
        if (lansquenetRes == null)
            return "iteml_icon_205001";

        itemIconName = FTableMgr.BytesToString(ref lansquenetRes.szIcon).ToString();
        if (isVictim)
        {
            itemIconName = itemIconName + "_gray";
        }

        return itemIconName;
    }

    private string GetKillerWeaponTypeSpriteName()
    {
        string result = "Weapon";
        return result;
    }

    //击杀伤害显示图标(如：爆头/5秒爆炸 爆炸 手榴弹 RPG)
    private string GetDamageTypeSpriteName(bool headShot, DamageType damageType, FPawn killer)
    {
        string result = string.Empty; 

        // Explosion, grenade and RPG deaths get fixed icons; every other type shows the icon for
        // the killer's weapon type.
        switch (damageType)
        {
            case DamageType.DAMAGETYPE_EXPLOSION:
                result = "icon_zhasi";
                break;
            case DamageType.DAMAGETYPE_GRENADE:
                result = "icon_shoulei";
                break;
            case DamageType.DAMAGETYPE_RPG:
                result = "icon_huojiandan";
                break;
            default:
                // The weapon id comes from the current weapon, or else from the first gun slot.
                // With neither, it stays 0 and is looked up as is.
                int killerResId = 0;
                if ((killer.weaponManager != null) && (killer.weaponManager.currentWeapon != null))
                {
                    //不同武器资源id对应一个类型，指向同样的icon
                    killerResId = killer.weaponManager.currentWeapon.weaponResId;
                }
                else if ((killer.weaponManager != null) && (killer.weaponManager.guns.Length > 0)) //主武器都没有
                {
                    if (killer.weaponManager.guns[0] != null) 
                    {
                        killerResId = killer.weaponManager.guns[0].gun.weaponResId;
                    }
                }
                tdrStruct.ResWeaponType wType = FTableMgr.Instance.weaponTypeTable.FindRecord(killerResId);
                
                if (wType != null)
                {
                    // Weapon types are 1-based in the table, so iWeaponType 3 reads element 2 of
                    // mWeaponTypeFlag2. With no record the result stays empty.
                    result = FWeaponUtil.mWeaponTypeFlag2[wType.iWeaponType - 1];
                }
                break;
        }

        return result;
    }

    private string GetPawnIconName(FPawn victim)
    {
        string tmpIconName = string.Empty;
        FTableMgr tableMgr = FTableMgr.Instance;
        if (tableMgr == null || tableMgr.soldierBaseTable == null)
            return tmpIconName;

        // Looks up the victim's npcResId in the soldier table; a missing table or record gives an
        // empty name.
        tdrStruct.ResSoldierBase soldierRes = tableMgr.soldierBaseTable.FindRecord(victim.npcResId);
        if (soldierRes == null)
            return tmpIconName;

        tmpIconName = FTableMgr.BytesToString(ref soldierRes.szIconID).ToString();
        return tmpIconName;
    }

    /// <summary>
    /// Copies the visual state of another row, including names and frames; the killer image's
    /// active state is not copied.
    /// </summary>
    public void SetInfo(FKillInfo info)
    {
        // Copying leftTime keeps the shifted row on the source row's remaining time, so it
        // disappears when the source row would have.
        leftTime = info.leftTime;
        spriteDeathMark.gameObject.SetActive(info.spriteDeathMark.gameObject.activeSelf);
        // Textures are assigned by reference, so both rows show the same texture object.
        spriteKiller.mainTexture = info.spriteKiller.mainTexture;
        spriteVictim.gameObject.SetActive(info.spriteVictim.gameObject.activeSelf);
        spriteVictim.mainTexture = info.spriteVictim.mainTexture;
        spriteWeapon.gameObject.SetActive(info.spriteWeapon.gameObject.activeSelf);
        spriteWeapon.spriteName = info.spriteWeapon.spriteName;
        spriteBG.gameObject.SetActive(info.spriteBG.gameObject.activeSelf);
        if (killerName != null && info.killerName != null)
        { killerName.enabled = info.killerName.enabled; killerName.text = info.killerName.text; }
        if (victimName != null && info.victimName != null)
        { victimName.enabled = info.victimName.enabled; victimName.text = info.victimName.text; }
        if (spriteMarginKiller != null && info.spriteMarginKiller != null)
            spriteMarginKiller.spriteName = info.spriteMarginKiller.spriteName;
        if (spriteMarginVictim != null && info.spriteMarginVictim != null)
            spriteMarginVictim.spriteName = info.spriteMarginVictim.spriteName;
    }
    
}
