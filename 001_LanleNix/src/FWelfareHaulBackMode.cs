/*
 * Shows the entry card for the HaulBack activity. SetWelfareInfo stores the activity config, then
 * sets the banner image, the date text, the red point and the VIP and level limit labels from it.
 * The banner comes from a local resource when the config lacks a start or end timestamp, and from
 * a network image otherwise. The enter button replaces the front-end state with FFEHaulBackState,
 * and the description button opens the matching rule panel.
 */
using UnityEngine;
using System;

using protocol;
public class FWelfareHaulBackMode : MonoBehaviour
{
    public GameObject btnEnter;
    public GameObject btnDesc;

    public FNetImageView activityImg;
    public UILabel descMode;
    public GameObject redPoint;
    public UILabel vipLimit;
    public UILabel levelLimit;

    private FIdipAct idipAct;

    private ActivityCfg activityCfg;

    void Awake()
    {
        UIEventListener.Get(btnEnter).onClick = OnBtnClick;
        UIEventListener.Get(btnDesc).onClick = OnBtnClick;
    }

    void OnBtnClick(GameObject btn)
    {
        // Both buttons share this handler and are told apart by reference. The rule panel opens
        // only when the HUD and its rule panel both exist.
        if (btn == btnEnter) {
            FFEStateManager.Instance.ReplaceState(typeof(FFEHaulBackState), null, null);
        }
        else if(btn == btnDesc && FFrontEndHUD.Instance && FFrontEndHUD.Instance.rulePanel)
        {
            FFrontEndHUD.Instance.rulePanel.Show(RulePanelType.HaulBack);
        }
    }
  
    void UpdateTGHZWelfareInfo()
    {
        SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_28"));
        SetWelfareDesc(activityCfg);
        // The red point shows when either check on the haul-back manager returns true.
        redPoint.SetActive(FGameRoot.Instance.haulBackMgr.CheckHasSummonAwards() || FGameRoot.Instance.haulBackMgr.CheckHasOlderAwards());
    }


    void SetWelfareTexture(string path)
    {
        if (null == activityImg) {
            FFileLogger.LogError("FWelfareCDKeyMode::SetWelfareTexture() activityImg is null");
            return;
        }
        // A missing config, or a zero begin or end timestamp, loads the given local path and shows
        // the image directly with both loading indicators hidden. Otherwise the network view loads
        // the URL built from the config's image bytes.
        if (null == activityCfg || 0 == activityCfg.dwBeginTimeStamp || 0 == activityCfg.dwEndTimeStamp) {
            FResourceMgr.Instance.LoadTexture(activityImg.Img, path);
            activityImg.Img.gameObject.SetActive(true);
            activityImg.Loading.SetActive(false);
            activityImg.LoadingLabel.gameObject.SetActive(false);
            return;
        }
        activityImg.SetData("http://files.game.example/act/" + FTableMgr.BytesToString(ref activityCfg.szImageUrl), null, false);
    }

    public void SetWelfareInfo(FIdipAct act)
    {
        idipAct = act;
        // The field must be set before UpdateTGHZWelfareInfo, because SetWelfareTexture reads
        // activityCfg rather than taking it as a parameter.
        activityCfg = idipAct.cfg;
        UpdateTGHZWelfareInfo();
        RefreshLimit(act.cfg);
    }
    
    void SetWelfareDesc(ActivityCfg activityCfg = null)
    {
        descMode.gameObject.SetActive(false);
        string str = string.Empty;
        // Dates appear only when both timestamps are non-zero. The stored begin and end strings
        // are parsed with Convert.ToDateTime, which throws on text it cannot read, and then
        // rewritten in yyyy/MM/dd HH:mm form after the message 405 text.
        if (activityCfg != null && activityCfg.dwBeginTimeStamp != 0 && activityCfg.dwEndTimeStamp != 0) {

            str = FTableMgr.Instance.GetPopMsgStr(405);
            str += Convert.ToDateTime(FTableMgr.BytesToString(ref activityCfg.szBeginTime)).ToString("yyyy/MM/dd HH:mm") +
             " - " + Convert.ToDateTime(FTableMgr.BytesToString(ref activityCfg.szEndTime)).ToString("yyyy/MM/dd HH:mm");
        }
        descMode.text = str;
        descMode.gameObject.SetActive(true);
    }

    void RefreshLimit(ActivityCfg cfg)
    {
        vipLimit.gameObject.SetActive(false);
        levelLimit.gameObject.SetActive(false);
        if (cfg == null) {
            return;
        }
        // A zero maximum keeps a label hidden. Equal VIP bounds go through template 700406, while
        // a range such as V3~V5 is set as plain text. The level label uses template 700408 in both
        // cases, filled with a single level or a text such as 10~20.
        if (cfg.chCompassableMaxVIPLevel != 0) {
            vipLimit.gameObject.SetActive(true);
            if (cfg.chCompassableMinVIPLevel == cfg.chCompassableMaxVIPLevel) {
                vipLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700406), "V" + cfg.chCompassableMaxVIPLevel);
            }
            else {
                vipLimit.text = "V" + cfg.chCompassableMinVIPLevel + "~V" + cfg.chCompassableMaxVIPLevel;
            }
        }
        if (cfg.chCompassableMaxLevel != 0) {
            levelLimit.gameObject.SetActive(true);
            if (cfg.chCompassableMinLevel == cfg.chCompassableMaxLevel) {
                levelLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700408), cfg.chCompassableMaxLevel);
            }
            else {
                levelLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700408), cfg.chCompassableMinLevel + "~" +  cfg.chCompassableMaxLevel);
            }
        }
    }
}
