/*
 * Runs the confirmation dialog for joining a tournament round. Show fills the cost, service fee,
 * per-rank rewards and a tip from a CSMttRoundInfo. The OK button sends a signup request with that
 * round's id and then hides the dialog. Awake attaches the click handlers, so all three button
 * objects must be assigned before it runs.
 */
using UnityEngine;
using protocol;

public class FChlgJoinConfirmView : MonoBehaviour
{
    public GameObject btnClose;
    public GameObject btnCancel;
    public GameObject btnOK;
    public UILabel[] awardValue;
    public UILabel[] awardChlg;
    public UISprite[] awardType;
    public UISprite costType;
    public UILabel cost;
    public UISprite serviceType;
    public UILabel service;
    public UILabel tips;

    /// <summary>
    /// Holds the round last passed to Show; OK reads its id.
    /// </summary>
    CSMttRoundInfo info;

    void Awake()
    {
        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
        UIEventListener.Get(btnCancel).onClick = OnBtnCloseClick;
        UIEventListener.Get(btnOK).onClick = OnBtnOkClick;
    }
    
    public void Show(CSMttRoundInfo info)
    {
        if (info == null)
            return;
        this.info = info;
        gameObject.SetActive(true);
        // Cost type 1 selects gold icons and money amounts, and any other value selects diamonds.
        if (info.iSignupCostType == 1)
        {
            costType.spriteName = "T_Icon_Gold_01_50x40";
        }
        else
        {
            costType.spriteName = "T_Icon_Diamond_01";
        }
        serviceType.spriteName = costType.spriteName;

        for (int i = 0; i < awardType.Length; i++)
        {
            awardType[i].spriteName =  costType.spriteName;
        }


        // Fills the smaller of the label count and iAwardNum, reading astMttAwardList by index, so
        // that list needs at least that many entries.
        int count = Mathf.Min(awardValue.Length, info.iAwardNum);
        for (int i = 0; i < count; i++)
        {
            if (info.iSignupCostType == 1)
            {
                awardValue[i].text = info.astMttAwardList[i].iMoneyNum.ToString();
            }
            else
            {
                awardValue[i].text = info.astMttAwardList[i].iDiamondNum.ToString();
            }
        }
        count = Mathf.Min(awardChlg.Length, info.iAwardNum);
        for (int i = 0; i < count; i++)
        {
            awardChlg[i].text = info.astMttAwardList[i].iChlgCoinNum.ToString();
        }


        // The cost label shows the signout refund, and the service label shows what is kept. For
        // example, a cost of 100 and a refund of 90 display 90 and 10.
        cost.text = info.iSignoutRetValue.ToString();
        service.text = (info.iSignupCostValue - info.iSignoutRetValue).ToString();

		string currencyWord = FTableMgr.Instance.GetPopMsgStr(546);
		// The word picks on type 2, while the icons pick on type 1. A type other than 1 or 2
		// therefore shows diamond icons with the default word.
		if(info.iSignupCostType == 2)
		{
			 currencyWord = FTableMgr.Instance.GetPopMsgStr(111);
		}
		tips.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CHLG_VS_ATTENTIVE_TIPS), (info.iSignoutRetValue+currencyWord), (info.iSignupCostValue - info.iSignoutRetValue)+currencyWord);

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void OnBtnCloseClick(GameObject go)
    {
        Hide();
    }

    void OnBtnOkClick(GameObject gameobject)
    {
        // Sends the request before hiding; the dialog closes at once, without waiting for a reply.
        FGameRoot.Instance.gamebleMgr.HandleSignupReq(info.ullRoundID);
        Hide();
    }
}
