/*
 * A single task row. It shows a task's icon, formatted title and description, its reward slots,
 * and one of two looks: reward ready or still in progress. The two SetData overloads build text
 * from config byte arrays and fall back to the raw template, after logging, when string.Format
 * throws. Both call SetNetData, which fills the rewards, calls SetState and shows a disabled mask
 * for forbidden tasks. The owning panel sets index and hideGoto before SetData and wires btnNormal
 * and btnFinish; the row handles btnGet itself.
 */
using UnityEngine;
using System;
using protocol;

public class FTaskItem : MonoBehaviour
{
    public UILabel labTaskName;
    public UILabel labTaskDesc;
    public UILabel labTaskState;
    public UISprite imgTaskIcon;
    public GameObject imgTaskMask;
    public GameObject btnNormal;
    public GameObject btnFinish;
    public GameObject btnGet;
    public UILabel labBtnGet;
    public FUIItem[] items;

	[Tooltip("任务禁用的遮罩")]
	public GameObject DisableStateMask;
    [HideInInspector]
    public int index;
    [HideInInspector]
    public FTaskBase info;
    [HideInInspector]
    public bool hideGoto;
    /// <summary>
    /// A shared Color that SetLabelColor changes in place and then assigns to labels.
    /// </summary>
    Color col = new Color();

    void Awake()
    {
        info = null;
        UIEventListener.Get(btnGet).onClick = OnBtnGetClick;
    }
    
    /// <summary>
    /// The info field is set before the null checks, so a row with a null net or cfg still keeps
    /// the reference while its display stays unchanged.
    /// </summary>
    public void SetData(FDailyTask info)
    {
        this.info = info;
        if (this.info == null || info.net == null || info.cfg == null)
            return;

        imgTaskIcon.spriteName = FTableMgr.BytesToString(ref info.cfg.szIcon);
        try
        {
            // iParam1 fills the {0} slot of the title template. A malformed template, or one that
            // asks for more arguments, throws a FormatException and shows the raw template
            // instead.
            labTaskName.text = string.Format(FTableMgr.BytesToString(ref info.cfg.szTitle), info.cfg.iParam1);
        }
        catch (Exception e)
        {
            FFileLogger.LogError("FTaskItem::SetData(FDailyTask info) set labTaskName error. szTitle:"
                + FTableMgr.BytesToString(ref info.cfg.szTitle) + "iParam1:" + info.cfg.iParam1 + " exception:" + e);
            labTaskName.text = FTableMgr.BytesToString(ref info.cfg.szTitle);
        }
        try
        {
            // The daily description is formatted with the server-side iTotalNum, while the
            // main-task overload uses the config's iParam2.
            labTaskDesc.text = string.Format(FTableMgr.BytesToString(ref info.cfg.szContent), info.net.iTotalNum);
        }
        catch (Exception e)
        {
            FFileLogger.LogError("FTaskItem::SetData(FDailyTask info)set labTaskDesc error. szContent:"
                + FTableMgr.BytesToString(ref info.cfg.szContent) + "itoTalName:" + info.net.iTotalNum + " exception:" + e);
            labTaskDesc.text = FTableMgr.BytesToString(ref info.cfg.szContent);
        }

        SetNetData();
    }

    public void SetData(FMainTask info)
    {
        this.info = info;
        if (this.info == null )
            return;

        // Here SetNetData runs before the description is set, so the labTaskDesc assignment below
        // replaces the extra text that SetState appended.
        SetNetData();
        imgTaskIcon.spriteName = FTableMgr.BytesToString(ref info.cfg.szIcon);
        try
        {
            labTaskName.text = string.Format(FTableMgr.BytesToString(ref info.cfg.szTitle), info.cfg.iParam1);
        }
        catch (Exception e)
        {
            FFileLogger.LogError("FTaskItem::SetData(FMainTask info) set labTaskName error. szTitle:"
                + FTableMgr.BytesToString(ref info.cfg.szTitle) + "iParam1:" + info.cfg.iParam1 + " exception:" + e);
            labTaskName.text = FTableMgr.BytesToString(ref info.cfg.szTitle);
        }
        try
        {
            labTaskDesc.text = string.Format(FTableMgr.BytesToString(ref info.cfg.szContent), info.cfg.iParam2);
        }
        catch (Exception e)
        {
            FFileLogger.LogError("FTaskItem::SetData(FMainTask info) set labTaskDesc error. szContent:" 
                + FTableMgr.BytesToString(ref info.cfg.szContent) + "iParam2:" + info.cfg.iParam2+ " exception:" + e);
            labTaskDesc.text = FTableMgr.BytesToString(ref info.cfg.szContent);
        }
    }

    /// <summary>
    /// The mask is cleared first so that a mask from an earlier SetData does not stay on when the
    /// row shows another task.
    /// </summary>
    void SetNetData()
    {
		//屏蔽的头任务
		if(DisableStateMask)
			DisableStateMask.SetActive(false);

        // Example: 3 slots and 2 awards fill slots 0 and 1 and hide slot 2.
        int n = Mathf.Min(items.Length, info.net.astAwardForTask.Length);
        for (int i = 0; i < n; i++)
        {
            items[i].SetData(info.net.astAwardForTask[i].iAwardItemID, info.net.astAwardForTask[i].iAwardRevID, info.net.astAwardForTask[i].iAwardNum, 1);
        }
        for (int i = n; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(false);
        }

        SetState();

		// The forbid check runs after SetState, so the mask is switched on over the finished row.
		if(FForbidManager.Instance.CheckTaskForbid(info.net.nID))
		{
			if(DisableStateMask)
				DisableStateMask.SetActive(true);
		}
    }

    void SetState()
    {
        // When state is true the row shows its claim look: mask on, finish button shown, and
        // labels in colour type 1.
        bool state = info.state;

        labTaskState.text = info.GetStateDesc();
        // The extra text is appended, not assigned, so each call adds to whatever labTaskDesc
        // holds at that moment.
        labTaskDesc.text += info.GetExDesc();

        if( state ) //有奖励
        {
            imgTaskMask.SetActive(true);
            btnGet.SetActive(false);
            labTaskState.gameObject.SetActive(false);
            btnFinish.SetActive(true);
            btnNormal.SetActive(false);
            SetLabelColor(labTaskDesc, 1);
            SetLabelColor(labTaskName, 1);
            for (int i = 0; i < items.Length; i++)
            {
                SetLabelColor(items[i].itemNum, 1);
            }
        }
        else
        {
            imgTaskMask.SetActive(false);
            // The go-to button appears only when the task allows it and the panel has not set
            // hideGoto.
            btnGet.SetActive( info.goFlag && !hideGoto );
            labTaskState.gameObject.SetActive(true);
            labBtnGet.text = FTableMgr.Instance.GetPopMsgStr(520);
            btnFinish.SetActive(false);
            btnNormal.SetActive(true);
            SetLabelColor(labTaskDesc, 2);
            SetLabelColor(labTaskName, 0);
            for (int i = 0; i < items.Length; i++)
            {
                SetLabelColor(items[i].itemNum, 0);
            }
        }
    }

    void OnBtnGetClick(GameObject btn)
    {
        // A forbidden task shows tip 521 for 2 seconds and stops before OnGoto.
        if (FForbidManager.Instance.CheckTaskForbid(info.net.nID))
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(521), 2f);
            return;
        }

        if (info != null)
            info.OnGoto();
    }

    /// <summary>
    /// Alpha is forced to 1 even when the label is null. An unknown type keeps whatever RGB the
    /// shared col held from its previous call.
    /// </summary>
    void SetLabelColor(UILabel lab, int type = 0)
    {
        col.a = 1;
        if (lab == null)
            return;
        switch (type)
        {
            case 0:
                col.r = 1f;
                col.g = 1f;
                col.b = 1f;
                break;

            case 1:
                col.r = 0.420f;
                col.g = 0.098f;
                col.b = 0.236f;
                break;

            case 2:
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
