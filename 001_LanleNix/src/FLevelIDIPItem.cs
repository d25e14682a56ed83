/*
 * Fills one award description row: SetData formats a value label from two numbers and the award
 * kind's text, and SetChlgDropBoxDesc picks a challenge drop-box description from a role-up state.
 */
using UnityEngine;

using protocol;

public class FLevelIDIPItem : MonoBehaviour {

    public enum EAwardType {
        Money = 0,
        Diamond,
        Other,
    }

    public UISprite bg;
    public UILabel descLabel;
    public UILabel labelValue;


    // SetData(valueOne[金趨], valueTwo[鷹雫峇哘議狼定], awardType)
    public void SetData(int valueOne, int valueTwo, EAwardType awardType) {
        // Money maps to message 777 and Diamond to 776; Other and any value outside the enum fall
        // to 779.
        string awardTypeDesc = string.Empty;
        switch(awardType) {
            case EAwardType.Money:
                awardTypeDesc = FTableMgr.Instance.GetPopMsgStr(777);
                break;
            case EAwardType.Diamond:
                awardTypeDesc = FTableMgr.Instance.GetPopMsgStr(776);
                break;
            default:
                awardTypeDesc = FTableMgr.Instance.GetPopMsgStr(779);
                break;
        }
        
        // Without a value label the award text is looked up but not shown.
        if(labelValue) {
            labelValue.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1000038), valueOne, valueTwo.ToString(), awardTypeDesc);
        }
    }

    public void SetChlgDropBoxDesc(int con1) {
        if(null == descLabel) {
            return;
        }

        // Only Started, PassTask and Computed change the text; any other state leaves the previous
        // description in place.
        switch (con1) {
            case (int)RoleUpState.Started:
                descLabel.text = FTableMgr.Instance.GetPopMsgStr(700586);
                break;
            case (int)RoleUpState.PassTask:
                descLabel.text = FTableMgr.Instance.GetPopMsgStr(700587);
                break;
            case (int)RoleUpState.Computed:
                descLabel.text = FTableMgr.Instance.GetPopMsgStr(700588);
                break;
            default:
                break;
        }
    }
}
