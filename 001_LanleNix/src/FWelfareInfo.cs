/*
 * Routes a welfare activity to the panel that displays it. SetWelfareInfo first hides every mode
 * panel, then switches on the config's chType and hands the activity to one panel, which it
 * activates. A type that matches no case leaves all panels hidden. ActivityAwardInfo is a plain
 * holder of award amounts, a completion flag and an item list.
 */
using UnityEngine;
using System.Collections.Generic;

using protocol;

public class ActivityAwardInfo
{
    public int iCon1;
    public int iCon2;
    public int iDiamond;
    public int iMoney;
    public int iPhysical;
    public int iScore;
    public bool isComplete;
    /// <summary>
    /// The item list starts empty rather than null.
    /// </summary>
    public List<ActivityItemInfo> astItemList = new List<ActivityItemInfo>();

}

public class FWelfareInfo : MonoBehaviour
{
    public FWelfareInfoAwardMode welfareInfoAwardMode;

    public FWelfareInfoCDMode welfareInfoCDMode;

    public FWelfareInfoShareMode welfareInfoShareMode;

    public FWelfareOlderGoalMode welfareInfoOlderGoalMode;

    public FWelfareCDKeyMode welfareCDKeyMode;

    public FWelfareMonthAwardMode welfareMonthAwardMode;

    public FWelfareWXGZHMode welfareWXGZHMode;

    public FWelfareHaulBackMode welfareInfoHaulBackMode;

    /// <summary>
    /// The only optional panel; it is checked for existence before every use.
    /// </summary>
    public FWelfareWMCardMode welfareWMCardMode;

    // Use this for initialization
    void Start()
    {

    }

    public void SetWelfareInfo(FIdipAct idipAct)
    {
        // With no activity or no config, nothing is hidden or shown, so the previous panel stays
        // visible.
        if (idipAct == null || idipAct.cfg == null) {
            FFileLogger.LogError("FWelfareInfo::SetWelfareInfo() dicShowActive is error");
            return;
        }
        welfareInfoAwardMode.gameObject.SetActive(false);
        welfareInfoCDMode.gameObject.SetActive(false);
        welfareInfoShareMode.gameObject.SetActive(false);
        welfareInfoOlderGoalMode.gameObject.SetActive(false);
        welfareCDKeyMode.gameObject.SetActive(false);
        welfareMonthAwardMode.gameObject.SetActive(false);
        welfareWXGZHMode.gameObject.SetActive(false);
        welfareInfoHaulBackMode.gameObject.SetActive(false);
        if (welfareWMCardMode) {
            welfareWMCardMode.gameObject.SetActive(false);
        }
        switch (idipAct.cfg.chType) {
            // All of these numeric types share the generic award panel.
            case 1:
            case 2:
            case 6:
            case 7:
            case 11:
            case 12:
            case 18:
            case 21:
            case 23:
            case 24:
            case 29:
            case 35:
            case 36:
            case 37:
            case 50:
            case 51:
            case 52:
            case 53:
            case 65:
                welfareInfoAwardMode.SetWelfareInfo(idipAct);
                welfareInfoAwardMode.gameObject.SetActive(true);
                break;
            case (sbyte)WFActivityType.CDTIME:
                welfareInfoCDMode.SetWelfareInfo(idipAct);
                welfareInfoCDMode.gameObject.SetActive(true);
                break;
            case (sbyte)WFActivityType.ACTIVITY_SHARE_WEIBO:
                welfareInfoShareMode.SetWelfareInfo(idipAct);
                welfareInfoShareMode.gameObject.SetActive(true);
                break;
            case (sbyte)WFActivityType.CONVALESCENT_TASK: //白拿+条件达成 老兵目标
                welfareInfoOlderGoalMode.SetWelfareInfo(idipAct);
                welfareInfoOlderGoalMode.gameObject.SetActive(true);
                break;
            //CDKey
            case (sbyte)WFActivityType.CDKEY_ACT:
                // The CDKey panel is activated before it receives data because its SetWelfareInfo
                // starts a coroutine, and Unity cannot start one on an inactive GameObject.
                welfareCDKeyMode.gameObject.SetActive(true);
                welfareCDKeyMode.SetWelfareInfo(idipAct);
                break;
            // Both enum values use the same panel.
            case (sbyte)WFActivityType.ACTIVITY_BIND_WEIXIN: //微信公众账号
            case (sbyte)WFActivityType.ACTIVITY_ADD_WEIXIN:  //添加客服
                welfareWXGZHMode.SetWelfareInfo(idipAct);
                welfareWXGZHMode.gameObject.SetActive(true);
                break;
            case (sbyte)WFActivityType.ACTIVITY_MONTH_CARD: //月卡
                welfareMonthAwardMode.SetWelfareInfo(idipAct);
                welfareMonthAwardMode.gameObject.SetActive(true);
                break;
            case (sbyte)WFActivityType.ACTIVITY_TUIGUANG_HUODONG:
                welfareInfoHaulBackMode.SetWelfareInfo(idipAct);
                welfareInfoHaulBackMode.gameObject.SetActive(true);
                break;
            case (sbyte)WFActivityType.WF_LIMITED_TIME_MONTH_CARD:
                // Clears the limited-time card's local new flag before showing the panel. If the
                // optional panel is absent, no panel is shown for this type.
                if (welfareWMCardMode) {
                    FWelfareMgr.Instance.ClearWMCardNewLocal();
                    welfareWMCardMode.SetWelfareInfo(idipAct);
                    welfareWMCardMode.gameObject.SetActive(true);
                }
                break;
        }
    }

}
