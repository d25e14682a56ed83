/*
 * Shows a report dialog for a chat, PVP or team PVE target and lets the player add text and pick
 * reasons. ShowReportPanel stores the target and context, loads that type's semicolon-separated
 * reason texts and binds them to the scroll view. Toggling an item adds or removes its 1-based id
 * in reportItemDic. Send requires either text or one reason, turns the selection into a six-slot
 * flag array and passes it to the FReportMgr method for the stored type. Sending does not hide the
 * panel; cancel and close do.
 */
using protocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FReportPanel : MonoBehaviour
{
    public UIInput labContent;
    public UILabel labTips;
    public GameObject btnSend;
    public GameObject btnCancel;
    public GameObject btnClose;
    public FScrollView reportItemScrollView;

    const int REPORT_CONTENT_MAX_NUM = 100;
    const int CHAT_REPORT_CONTENT_ID = 700149;
    const int TEAMPVE_REPORT_CONTENT_ID = 700151;
    const int PVP_REPORT_CONTENT_ID = 700150;
    const int NULL_REPORT_CONTENT_TIPS_ID = 700153;   /*反馈内容不能为空，请填写反馈内容*/
    const int RESAONLIST_NUM = 6;
    /// <summary>
    /// Reason texts for the current type, indexed from 0; item ids are index + 1.
    /// </summary>
    string[] reportItemContent;
    /// <summary>
    /// These four fields hold the context from ShowReportPanel that OnBtnSendClick later passes to
    /// FReportMgr.
    /// </summary>
    CSReportType reportType;
    ulong reportRoleId;
    ChatBody chatBody;
    int battleID;
    Dictionary<byte, bool> reportItemDic = new Dictionary<byte, bool>();//反馈的缘由列表， 第一个byte代表缘由等级(从1-6),第二个bool代表是否已经被选中了
    void Awake()
    {
        if (null != FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.reportPanel = this;
        }
        UIEventListener.Get(btnSend).onClick = OnBtnSendClick;
        UIEventListener.Get(btnCancel.gameObject).onClick = OnBtnCancelClick;
        UIEventListener.Get(btnClose.gameObject).onClick = OnBtnCloseClick;
    }
    void OnDestroy()
    {
        if (null != FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.reportPanel = null;
        }
    }
    void Start()
    {

    }

    void Update()
    {
        // Characters left out of 100, updated every frame.
        labTips.text = string.Format(FTableMgr.Instance.GetPopMsgStr(482), (REPORT_CONTENT_MAX_NUM - labContent.value.Length).ToString());
    }

    public void ShowReportPanel(CSReportType reportType, ulong reportRoleId, ChatBody chatBody, int battleID)
    {
        labContent.value = string.Empty;
        this.reportType = reportType;
        this.reportRoleId = reportRoleId;
        this.chatBody = chatBody;
        this.battleID = battleID;
        // The texts are reset first, so an unknown type logs an error and returns before the
        // selection is cleared or the list is bound, and the panel is not shown.
        this.reportItemContent = null;
      
        switch (reportType)
        {
            case CSReportType.CSREPORT_TYPE_CHAT:
                // Splitting "a;b;c" gives three items with ids 1 to 3; a trailing semicolon adds
                // an empty last item.
                this.reportItemContent = FTableMgr.Instance.GetPopMsgStr(CHAT_REPORT_CONTENT_ID).Split(';');
                break;
            case CSReportType.CSREPORT_TYPE_MULPVE:
                this.reportItemContent = FTableMgr.Instance.GetPopMsgStr(TEAMPVE_REPORT_CONTENT_ID).Split(';');
                break;
            case CSReportType.CSREPORT_TYPE_PVP:
                this.reportItemContent = FTableMgr.Instance.GetPopMsgStr(PVP_REPORT_CONTENT_ID).Split(';');
                break;
            default:
                FFileLogger.LogError("FReportPanel::ShowReportPanel() error report type:" + reportType);
                return;
        }

        // Earlier selections are dropped before the list is bound again.
        reportItemDic.Clear();
        reportItemScrollView.BindDataSource(reportItemContent.Length, UpdateReportItem);
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void UpdateReportItem(Transform tran, int index)
    {
        FReportItem item = tran.gameObject.GetComponent<FReportItem>();
        if (null != item)
        {
            // Index 0 gets id 1, which GetReportReasonList maps back to slot 0.
            item.SetData(reportItemContent[index], (byte)(index + 1));
        }

        // The toggle handler is attached only when the item has no click handler yet, so an
        // existing handler is left in place.
        if (null == UIEventListener.Get(tran.gameObject).onClick)
        {
            UIEventListener.Get(tran.gameObject).onClick = OnTogReportItemButton;
        }
    }

    public void OnTogReportItemButton(GameObject go)
    {
        FReportItem reportItem = go.GetComponent<FReportItem>();
        if (null == reportItem)
        {
            FFileLogger.LogError("FReportPanel::OnTogReportItemButton() reportItem is null");
            return;
        }

        UIToggle tog = go.GetComponent<UIToggle>();
        // Checked adds or updates the id and unchecked removes it, so the dictionary holds only
        // true values and its Count equals the number selected.
        if (tog.value == true)
        {
            if (reportItemDic.ContainsKey(reportItem.id))
            {
                reportItemDic[reportItem.id] = true;
            }
            else
            {
                reportItemDic.Add(reportItem.id, true);
            }
        }
        else
        {
            if (reportItemDic.ContainsKey(reportItem.id))
            {
                reportItemDic.Remove(reportItem.id);
            }
        }
    }

    void OnBtnSendClick(GameObject btn)
    {
        // Sending goes ahead when there is any text or at least one reason.
        if (string.Empty == labContent.value && 0 >= reportItemDic.Count)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(NULL_REPORT_CONTENT_TIPS_ID), 2.0f, 0, 0);
            return;
        }
       
        switch (reportType)
        {
            case CSReportType.CSREPORT_TYPE_CHAT:
                FReportMgr.Instance.HandleChatReportReq(reportRoleId, labContent.value, GetReportReasonList(), chatBody);
                break;
            case CSReportType.CSREPORT_TYPE_PVP:
                FReportMgr.Instance.HandlePVPReportReq(reportRoleId, labContent.value, GetReportReasonList(), battleID);
                break;
            case CSReportType.CSREPORT_TYPE_MULPVE:
                FReportMgr.Instance.HandleTeamPveReportReq(reportRoleId, labContent.value, GetReportReasonList(), battleID);
                break;
            default:
                FFileLogger.LogError("FReportPanel::OnBtnSendClick() error report type:" + reportType);
                break;
        }
    }

    byte[] GetReportReasonList()
    {
        // One slot per reason id 1 to 6; for example, selected ids 2 and 5 give {0,1,0,0,1,0}.
        byte[] reasonList = new byte[RESAONLIST_NUM];

        if (null == reportItemDic || 0 >= reportItemDic.Count)
        {
            return reasonList;
        }


        foreach (byte key in reportItemDic.Keys)
        {
            // Ids outside 1 to 6 are logged and skipped, so a seventh or later reason in the table
            // is never sent.
            if (key > reasonList.Length || key <= 0)
            {
                FFileLogger.LogWarning("FReporaPanel::GetReportReasonList() reson key is error,key:" + key);
                continue;
            }
            reasonList[key - 1] = 1;
        }

        return reasonList;
    }

    void OnBtnCancelClick(GameObject btn)
    {
        // Cancel and close both only hide the panel; the typed text and selection are reset the
        // next time ShowReportPanel runs.
        this.gameObject.SetActive(false);
    }

    void OnBtnCloseClick(GameObject btn)
    {
        this.gameObject.SetActive(false);
    }
}
