/*
 * Asks the player to confirm leaving a challenge round. Show stores the round and fills the tip
 * with the refund and the fee kept. OK sends the signout request for that stored round and then
 * hides. Cancel and close only hide, so the request goes out from the OK path alone.
 */
using UnityEngine;
using protocol;

public class FChlgQuitConfirmView : MonoBehaviour
{
    public GameObject btnClose;
    public GameObject btnCancel;
    public GameObject btnOK;
    public UILabel tips;
    /// <summary>
    /// Round from the last Show call. OK reads its round ID, so Show with a non-null round must
    /// come first.
    /// </summary>
    private CSMttRoundInfo info;

    private void Awake()
    {
        UIEventListener.Get(btnCancel).onClick = OnBtnCloseClick;
        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
        UIEventListener.Get(btnOK).onClick = OnBtnOkClick;
    }

    public void Show(CSMttRoundInfo info)
    {
        if(info == null)
        {
            return;
        }
        this.info = info;
        this.gameObject.SetActive(true);

        string SignupCostStr = FTableMgr.Instance.GetPopMsgStr(546);
        if (info.iSignupCostType == 2)
        {
            SignupCostStr = FTableMgr.Instance.GetPopMsgStr(111);
        }

        int SignoutReturn = info.iSignoutRetValue;
        // The fee kept is the signup cost minus the refund. For example, a cost of 100 and a
        // refund of 80 give 20.
        int ServiceCost = info.iSignupCostValue - info.iSignoutRetValue;

        tips.text = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.CHLG_VS_ATTENTIVE_TIPS), SignoutReturn + SignupCostStr, ServiceCost + SignupCostStr);
    
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
   

    private void OnBtnCloseClick(GameObject go)
    {
        Hide();
    }

    private void OnBtnOkClick(GameObject go)
    {
        FGameRoot.Instance.gamebleMgr.HandleSignoutReq(info.ullRoundID);
        Hide();
    }
}
