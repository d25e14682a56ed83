/*
 * Fills one party card on the expedition victory screen from either the player pawn or a mercenary
 * pawn: level, name, damage share of the party total, remaining health and a portrait. Health
 * comes from the expedition manager's battle record for the pawn's GID. Passing neither pawn turns
 * the card into an empty placeholder.
 */
using tdrStruct;
using UnityEngine;

public class FWinExpeditionRole : MonoBehaviour
{
    public UILabel lv;

    public UILabel nameLabel;

    public UILabel damage;

    public UISlider health;

    public UISlider damageSlider;

    public UITexture icon;

    public GameObject deadFlag;

    public GameObject bgIcon;

    public GameObject detailGo;

    public void SetData(FPlayerPawn mainRole, FLansquenetPawn other, float totalDamage)
    {
        // Placeholder: the background icon is turned on, the detail block off, and the rest of the
        // card is left as it was.
        if (mainRole == null && other == null)
        {
            if (this.bgIcon)
            {
                this.bgIcon.SetActive(true);
            }
            if (this.detailGo)
            {
                this.detailGo.SetActive(false);
            }
            return;
        }
        if (this.bgIcon)
        {
            this.bgIcon.SetActive(false);
        }
        if (this.detailGo)
        {
            this.detailGo.SetActive(true);
        }
        int gid = 0;
        int resId = 0;
        bool useAvatarIcon = false;
        ResAvatarType localAvatarInfo;
        // The main role always uses an avatar portrait; a mercenary uses one only when it is a
        // friend, and otherwise its lansquenet base table body image.
        if (mainRole != null)
        {
            gid = mainRole.roleGID;
            resId = mainRole.GetResId();
            this.nameLabel.text = mainRole.pawnName;
            this.lv.text = "Lv" + mainRole.level;
            // Here the bar is a share of the total, not of the top dealer: 300 of 1000 gives 30%
            // and a 0.3 bar. A total of zero or less shows 0(0%).
            if (totalDamage > 0f)
            {
                this.damage.text = ((int)mainRole.DamageOutput).ToString() + " (" + this.GetPercent((int)mainRole.DamageOutput, (int)totalDamage) + ")";
                this.damageSlider.value = mainRole.DamageOutput / totalDamage;
            }
            else
            {
                this.damage.text = "0(0%)";
                this.damageSlider.value = 0f;
            }
            useAvatarIcon = true;
        }
        else if (other != null)
        {
            useAvatarIcon = other.IsFriend;
            gid = other.lansquenetGID;
            resId = other.GetResId();
            this.lv.text = "Lv" + other.level;
            this.nameLabel.text = other.pawnName;
            if (totalDamage > 0f)
            {
                this.damage.text = ((int)other.DamageOutput).ToString() + " (" + this.GetPercent((int)other.DamageOutput, (int)totalDamage) + ")";
                this.damageSlider.value = other.DamageOutput / totalDamage;
            }
            else
            {
                this.damage.text = "0(0%)";
                this.damageSlider.value = 0f;
            }
        }
        // Health defaults to full. A record with positive health and maximum sets the ratio, so 30
        // of 120 gives 0.25; anything else marks the role dead. Without a record only a log entry
        // is written, and deadFlag keeps its previous state.
        this.health.value = 1f;
        FEpdtRoleBattle roleBattle = FGameRoot.Instance.expeditionMgr.GetRoleBattle(gid);
        if (roleBattle != null)
        {
            if (roleBattle.maxHealth > 0f && roleBattle.health > 0f)
            {
                this.health.value = roleBattle.health / (float)roleBattle.maxHealth;
                this.health.gameObject.SetActive(true);
                this.deadFlag.SetActive(false);
            }
            else
            {
                this.deadFlag.SetActive(true);
                this.health.gameObject.SetActive(false);
            }
        }
        else
        {
            FFileLogger.Log("[FWinExpeditionRole]roleBattle is null!!! gid:" + gid);
        }
        if (useAvatarIcon)
        {
            localAvatarInfo = StorageModule.Instance.GetLocalAvatarInfo(resId);
            // A missing avatar or lansquenet record returns before the card's object is activated.
            if (localAvatarInfo == null)
            {
                FDebug.LogError("localAvatarInfo is null in FWinExpeditionRole");
                return;
            }
            if (this.icon != null)
            {
                FUICommon.LoadUITexture(FTableMgr.BytesToString(ref localAvatarInfo.stAvatorDesc.szCardIconPath), this.icon);
            }
        }
        else
        {
            ResLansquenetBase resLansquenetBase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(resId);
            if (resLansquenetBase == null)
            {
                FDebug.LogError("lansquenet is null in FWinExpeditionRole");
                return;
            }
            if (this.icon != null)
            {
                FUICommon.LoadUITexture(FTableMgr.BytesToString(ref resLansquenetBase.szBodyPath), this.icon);
            }
        }
        base.gameObject.SetActive(true);
    }

    /// <summary>
    /// Same per-mille formatting as the detail panel: 1234 of 5000 shows 24.6%, exact tenths drop
    /// the decimal, and a maximum of zero or less gives 0%.
    /// </summary>
    private string GetPercent(int value, int valueMax)
    {
        string result = string.Empty;
        if (valueMax > 0)
        {
            int permille = value * 1000 / valueMax;
            if (permille % 10 == 0)
            {
                result = permille / 10 + "%";
            }
            else
            {
                result = string.Concat(new object[]
                {
                    permille / 10,
                    ".",
                    permille % 10,
                    "%"
                });
            }
        }
        else
        {
            result = "0%";
            FDebug.LogError("max damage is 0");
        }
        return result;
    }
}
