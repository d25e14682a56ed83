/*
 * Fills the quality-up result popup for the current lansquenet with its stars, battle power,
 * level, name, icon, and a tip quoting the max level of its new quality. It then restarts the
 * tween on the continue prompt, and OnDestroy unloads the icon texture.
 */
using UnityEngine;

public class FUIPopActorUpQuality : MonoBehaviour
{
    public UILabel BattlePower;
    public UILabel LvLabel;
    public UILabel NameLabel;
    public UITexture ActorIcon;
    public UILabel TipsLabel;

    public UILabel ContinueLabel;
    public TweenAlpha alphaContinue;

    public UISprite[] QualityStarList;

    void Start()
    {

    }

    public void UpdateInfo()
    {
        FTempLansquenetData data = FUIActorUtil.Instance.GetNowLansquenetData();
        tdrStruct.ResLansquenetBase LansquenetBase = FTableMgr.Instance.lansquenetBaseTable.FindRecord(data.resId);

        FUIActorUtil.Instance.SetQualityStar(data.quality,QualityStarList);

        if (BattlePower)
        {
            BattlePower.text =  data.attrCalculator.BattlePower.ToString();
        }
        if (LvLabel)
        {
            LvLabel.text =  data.level.ToString();
        }
        if (NameLabel)
        {
            NameLabel.text =  FTableMgr.BytesToString(ref LansquenetBase.szDisplayName);
        }
        if (ActorIcon)
        {
            FUICommon.SetMainRoleIcon(data.resId, ActorIcon); 
        }

        tdrStruct.ResLansquenetQuality Quality = FTableMgr.Instance.lansquenetQualityTable.FindRecord(data.quality);
        if (TipsLabel)
        {
            // The tip is a pop-message format string filled with that quality's max level.
            TipsLabel.text = string.Format( FTableMgr.Instance.GetPopMsgStr(400),  Quality.iMaxLevel );

        }
        // Replays the continue prompt's alpha tween from its start on every refresh.
        alphaContinue.ResetToBeginning();
    }

    void OnClickClose()
    {
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        Resources.UnloadAsset(ActorIcon.mainTexture);
        ActorIcon.mainTexture = null;
    }
}
