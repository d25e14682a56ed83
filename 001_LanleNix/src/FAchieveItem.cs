/*
 * Renders one achievement row from an FAchievementBase. SetData stores the record and fills the
 * icon and texts, SetNetData fills the award slots and hides unused ones, and SetState switches
 * between the done and in-progress looks. The done look shows the mask and finish button and hides
 * the progress label and slider; the in-progress look does the reverse. Label colors come from
 * SetLabelColor, which reuses one Color field across calls.
 */
using UnityEngine;

public class FAchieveItem : MonoBehaviour
{
    public UILabel labTaskName;
    public UILabel labTaskDesc;
    public UILabel labTaskState;
    public UISlider taskStateSlider;
    
    public UITexture imgAchieveTaskIcon;
    public GameObject imgTaskMask;
    public GameObject btnNormal;
    public GameObject btnFinish;
    
    public FUIItem[] items;
    
    [HideInInspector]
    public int index;
    [HideInInspector]
    public FAchievementBase info;
    /// <summary>
    /// Shared scratch color; each SetLabelColor call overwrites its channels before assigning it to
    /// a label.
    /// </summary>
    Color col = new Color();

    private void Awake()
    {
        info = null;
    }

    public void SetData(FAchievementBase info)
    {
        // info is stored before the null check. Passing null therefore clears the row's record but
        // leaves the UI as it was.
        if( (this.info = info) == null)
        {
            return;
        }

        SetNetData();

        if (null != imgAchieveTaskIcon && null != labTaskName && null != labTaskDesc)
        {
            FUICommon.SetItemIconByPath(imgAchieveTaskIcon,FTableMgr.BytesToString(ref info.cfg.szIcon));
            labTaskName.text = string.Format(FTableMgr.BytesToString(ref info.cfg.szTitle));
            // The content string is a format string whose {0} is replaced by iParam1. For example,
            // a content string containing {0} with iParam1 10 shows 10 in that place.
            labTaskDesc.text = string.Format(FTableMgr.BytesToString(ref info.cfg.szContent), info.cfg.iParam1);
        }
        else
        {
            FFileLogger.LogError("FAchieveItem::SetData() imgAchieveTaskIcon or labTaskName or labTaskDesc is null");
        }
    }

    private void SetNetData()
    {
        
        // The number of filled slots is capped by the slot array, the award array and iAwardCount.
        // For example, 3 slots, 5 array entries and iAwardCount 2 give 2 filled slots.
        int itemCount =Mathf.Min(items.Length,info.cfg.astAwards.Length);

        itemCount = Mathf.Min(itemCount, info.cfg.iAwardCount);
        for (int i = 0; i < itemCount; ++i)
        {
            items[i].SetData(info.cfg.astAwards[i].iID, 0,info.cfg.astAwards[i].iNum, 1,-1);
        }
        for (int i = itemCount; i < items.Length; ++i)
        {
            items[i].gameObject.SetActive(false);
        }

        SetState();
    }

    private void SetState()
    {
        // state is true for both COMPLETE and ERECEIVED records, as set in
        // FAchievementBase.OnCreate.
        bool tag = info.state;
        labTaskState.text = info.GetStateDesc();
        // This is float division: 3 finished of iParam1 10 gives 0.3. An iParam1 of 0 gives
        // infinity or NaN rather than an exception.
        taskStateSlider.value = info.net.iFinishNum /(float)info.cfg.iParam1;

        if (tag)
        {
            imgTaskMask.SetActive(true);
            labTaskState.gameObject.SetActive(false);
            taskStateSlider.gameObject.SetActive(false);
            btnFinish.SetActive(true);
            btnNormal.SetActive(false);
            SetLabelColor(labTaskDesc, 1);
            SetLabelColor(labTaskName, 1);

            for (int i = 0; i < items.Length; ++i)
            {
                SetLabelColor(items[i].itemNum, 1);
            }
        }
        else
        {
            imgTaskMask.SetActive(false);
            labTaskState.gameObject.SetActive(true);
            taskStateSlider.gameObject.SetActive(true);
            btnFinish.SetActive(false);
            btnNormal.SetActive(true);
            SetLabelColor(labTaskDesc, 2);
            SetLabelColor(labTaskName, 0);
            for (int i = 0; i < items.Length; ++i)
            {
                SetLabelColor(items[i].itemNum, 0);
            }
        }
    }

    /// <summary>
    /// type 0 white, 1 red, 2 cyan.
    /// </summary>
    private void SetLabelColor(UILabel lab, int type = 0) 
    {  
        // Alpha is reset on every call, even when lab is null. An unknown type keeps the rgb
        // values left by the previous call.
        col.a = 1f;
        if(lab == null )
        {
            return;
        }
 
        switch (type)
        {
            case 0://White
                col.r = 1f;
                col.g = 1f;
                col.b = 1f;
                break;
            case 1://red
                col.r = 0.42f;
                col.g = 0.098f;
                col.b = 0.236f;
                break;
            case 2://cyan
                col.r = 0.259f;
                col.g = 0.9f;
                col.b = 1f;
                break;
            default:
                break;
        }
          lab.color = col;
    }
   
}
