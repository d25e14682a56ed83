/*
 * Award box button for one team PvE sub-level. Clicking requests the drop details for subLevelId
 * unless the level manager already holds them, then opens the awards panel for that id. The button
 * starts hidden, and the component disables itself when no button is assigned.
 */
using UnityEngine;

public class FPVETeamSubLevelInfo : MonoBehaviour
{
    public GameObject btnAwardBox;
    [HideInInspector]
    public int subLevelId;

    void Awake()
    {
        if (btnAwardBox != null)
        {
            UIEventListener.Get(btnAwardBox).onClick = OnBtnAwardBoxClick;
        }
        else
        {
            this.enabled = false;
        }

        if (btnAwardBox != null)
        {
            btnAwardBox.SetActive(false);
        }
    }

    void OnBtnAwardBoxClick(GameObject go)
    {
        //发送Req请求掉落信息
        if (!FGameRoot.Instance.levelMgr.dicTeamPveDropDetail.ContainsKey(subLevelId))
        {
            FGameRoot.Instance.levelMgr.HandleTeamPveDropDetailReq(subLevelId);
        }

        //显示
        FFrontEndHUD.Instance.PveTeamAwards.Show(subLevelId);
    }
}
