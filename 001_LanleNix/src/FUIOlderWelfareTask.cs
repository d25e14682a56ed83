/*
 * One growth task row. SetData shows the task's title, text, icon and state, then switches between
 * the normal, go-to and finish buttons according to the task's state flag. It also fills award
 * items from the task's network data. The go-to button runs the task's own go-to action, and the
 * finish button sends an award request for the task when its state is set.
 */
using UnityEngine;

public class FUIOlderWelfareTask : MonoBehaviour
{
    public UILabel taskName;
    public UILabel taskDesc;
    public UILabel taskState;
    public UISprite taskIcon;
    public GameObject btnGoTo;
    public GameObject btnNormal;
    public GameObject btnFinish;
    public GameObject enableAwardFlag;
    public FUIItem[] items;

    private FRandTask info;

    void Awake()
    {
        UIEventListener.Get(btnGoTo).onClick = OnBtnGotoClick;
        UIEventListener.Get(btnFinish).onClick = OnBtnFinishClick;
    }

    void OnBtnGotoClick(GameObject go)
    {
        if(info != null)
        {
            info.OnGoto();
        }
    }

    void OnBtnFinishClick(GameObject go)
    {
        if (info != null && info.state)
        {
            FRandTaskMgr.HandleRandTaskAwardReq(info.net.nID, protocol.RandTaskSetType.NRD_TASK);
        }
    }

    public void SetData(FRandTask info)
    {
        // A null task keeps the previous task and visuals, so the buttons still act on that task.
        if (info == null)
            return;

        this.info = info;

        taskName.text = FTableMgr.BytesToString(ref info.cfg.szTitle);
        taskDesc.text = FTableMgr.BytesToString(ref info.cfg.szContent);
        taskIcon.spriteName = FTableMgr.BytesToString(ref info.cfg.szIcon);
        taskState.text = info.GetStateDesc();
        // A true state shows the finish button and the award flag. A false state shows the state
        // text and the normal button, plus the go-to button only when gotoFlag is set.
        taskState.gameObject.SetActive(!info.state);
        btnNormal.gameObject.SetActive(!info.state);
        btnFinish.gameObject.SetActive(info.state);
        btnGoTo.gameObject.SetActive(!info.state && info.gotoFlag);
        enableAwardFlag.gameObject.SetActive(info.state);

        // Fills as many slots as both the UI and the award count allow and hides the rest, e.g. 3
        // slots and 1 award hide slots 1 and 2.
        int itemNum = Mathf.Min(items.Length, info.net.iAwardTypeNum);
        for (int i = 0; i < itemNum; ++i)
        {
            protocol.TaskAwardDesc award = info.net.astAwardForTask[i];
            items[i].SetData(award.iAwardItemID, award.iAwardRevID, award.iAwardNum, 0);
        }
        for (int i = itemNum; i < items.Length; ++i)
        {
            items[i].gameObject.SetActive(false);
        }
    }
}
