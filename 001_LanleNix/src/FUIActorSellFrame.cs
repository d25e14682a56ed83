/*
 * Fills the sell confirmation for the lansquenet currently shown, with its battle power, name,
 * icon, price, stars, level and quality bars. On confirm, OnSure sells a count of 1 of whatever
 * gid FUIActorUtil currently shows, then hides the frame.
 */
using UnityEngine;

public class FUIActorSellFrame : MonoBehaviour
{
    public UILabel BattlePower;
    public UILabel NameLabel;
    public UILabel MoneyLabel;
    public UITexture ActorIcon;
    public UISprite[] QualityStarList;

    public UILabel levelLabel;
    public UISprite qualityBar;
    public UISprite qualityBar2;
    
    void Start()
    {

    }
    
    public void UpdateInfo()
    {
        FTempLansquenetData data = FUIActorUtil.Instance.GetNowLansquenetData();
        BattlePower.text = data.attrCalculator.BattlePower.ToString();

        tdrStruct.ResLansquenetBase LansquenetBase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(data.resId);
        if (LansquenetBase != null)
        {
            NameLabel.text =  FTableMgr.BytesToString(ref LansquenetBase.szDisplayName);
        }
        if (ActorIcon)
        {
            FUICommon.SetMainRoleIcon(data.resId, ActorIcon);
        }
        tdrStruct.ResItemInfo itembase = FTableMgr.Instance.itemDescTable.FindRecord(data.resId);
        if (itembase!=null)
        {
            // The price is quality times 1000, so quality 3 shows 3000. It is written only when an
            // item description record exists.
            MoneyLabel.text =  (data.quality * 1000).ToString();
        }


        FUIActorUtil.Instance.SetQualityStar(data.quality, QualityStarList);

        if (levelLabel != null)
            levelLabel.text = "LV" + data.level.ToString();

        string qualitydesc;
        int QualityLevel = FWeaponUtil.Instance.GetWeaponQualityLevelDesc(data.quality, out qualitydesc);
        if (qualityBar != null)
            qualityBar.spriteName = "T_Icon_Quality_0" + QualityLevel;
        if (qualityBar2 != null)
            qualityBar2.spriteName = "T_Icon_Quality_0" + QualityLevel + "_1";
    }

    public void OnCancle()
    {
        gameObject.SetActive(false);
    }

    public void OnSure()
    {
        FBusinessMgr.Instance.SoldItem(protocol.SellOpType.SOLD_CHARACTER, FUIActorUtil.Instance.NowShowGid,1);
        OnCancle();
    }

    void OnDestroy()
    {
        // Unloads the icon texture set by UpdateInfo and clears the reference when the frame is
        // destroyed.
        Resources.UnloadAsset(ActorIcon.mainTexture);
        ActorIcon.mainTexture = null;
    }
}
