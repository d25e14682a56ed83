/*
 * Row for a random task showing its icon, title, description, award items and claim state. SetData
 * stores the task, fills the award slots from the network data, formats the texts from table byte
 * strings and then sets the claim button. The button sends the player to the task through the
 * stored info.
 */
using System;
using UnityEngine;

public class FUIAlarmTaskItem : MonoBehaviour
{
    public UILabel labTaskName;
    public UILabel labTaskDesc;
    public UISprite imgTaskIcon;
    public GameObject alreadyGet;
    public GameObject imgTaskMask;
    public GameObject btnGet;
    public FUIItem[] items;
    [HideInInspector] public FRandTask info;

    public FUIAlarmTaskItem()
    {
    }

    void Start()
    {
        UIEventListener.Get(btnGet).onClick = OnBtnGetClick;
    }

    //任务信息
    public void SetData(FRandTask info)
    {
        // A null task is stored, but the previous display is left untouched.
        if ((this.info = info) == null)
        {
            return;
        }
        SetNetData();
        imgTaskIcon.spriteName = FTableMgr.BytesToString(ref info.cfg.szIcon);
        try
        {
            // The title is a format template given iParam1; if formatting throws, the error is
            // logged and the raw template is shown instead. The description below works the same
            // way with iParam2.
            labTaskName.text = string.Format(FTableMgr.BytesToString(ref info.cfg.szTitle), info.cfg.iParam1);
        }
        catch (Exception exception)
        {
            FFileLogger.LogError("FTaskItem::SetData(FMainTask info) set labTaskName error. szTitle:"
                + FTableMgr.BytesToString(ref info.cfg.szTitle) + "iParam1:" + info.cfg.iParam1 + " exception:" + exception);
            labTaskName.text = FTableMgr.BytesToString(ref info.cfg.szTitle);
        }
        try
        {
            labTaskDesc.text = string.Format(FTableMgr.BytesToString(ref info.cfg.szContent), info.cfg.iParam2);
        }
        catch (Exception exception)
        {
            FFileLogger.LogError("FTaskItem::SetData(FMainTask info) set labTaskDesc error. szContent:"
                + FTableMgr.BytesToString(ref info.cfg.szContent) + "iParam2:" + info.cfg.iParam2 + " exception:" + exception);
            labTaskDesc.text = FTableMgr.BytesToString(ref info.cfg.szContent);
        }
        SetState();
    }

    private void SetNetData()
    {
        // Slots beyond the server's award list are hidden; e.g. 4 slots and 2 awards fill slots 0
        // and 1 and hide 2 and 3.
        int minCount = Mathf.Min(items.Length, info.net.astAwardForTask.Length);
        for (int i = 0; i < minCount; i++)
        {
            items[i].SetData(info.net.astAwardForTask[i].iAwardItemID, info.net.astAwardForTask[i].iAwardRevID, info.net.astAwardForTask[i].iAwardNum, 1);
        }

        for (int i = minCount; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }
    }
    
    //属性状态
    private void SetState()
    {
        if (info == null)
        {
            return;
        }
        // A true state hides the button and shows the already-collected mark; false shows the
        // button instead.
        bool isFinish = info.state;
        if (isFinish)
        {
            btnGet.SetActive(false);
            alreadyGet.SetActive(true);
        }
        else
        {
            btnGet.SetActive(true);
            alreadyGet.SetActive(false);
        }
    }

    private void OnBtnGetClick(GameObject btn)
    {
        if (info != null)
        {
            info.OnGoto();
        }
    }
}
