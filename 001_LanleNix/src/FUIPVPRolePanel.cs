/*
 * Runs the PVP role panel: a left button list whose entries select one of several right-hand
 * panels, plus a battle record list. Showing the last panel asks the result manager for the battle
 * record. While the panel is enabled, the record-update event rebinds the record list.
 */
using UnityEngine;
using tdrStruct;
using protocol;

public class FUIPVPRolePanel : MonoBehaviour, IEventListener
{

    public GameObject[] rightpanellist;
    /// <summary>
    /// Pop message ids for button labels by index; indices 0 and 1 share id 157 and differ only by
    /// the "1V1" and "2V2" suffix added in UpdateleftBtn.
    /// </summary>
    private int[] namelist3 = {157,157, 158, 568, 569, 570, 571 };

    public FScrollView scrollview;
    public FScrollView recordScrollView;

    void Awake()
    {

    }

    void Start()
    {
        // One button per right-hand panel; buttons past the end of namelist3 keep their existing
        // label but still get an index.
        scrollview.BindDataSource(rightpanellist.Length, UpdateleftBtn);
    }

    void UpdateleftBtn(Transform tran, int index)
    {
        FUIPVPRoleButton item = tran.GetComponent<FUIPVPRoleButton>();
        if(index < namelist3.Length)
        {
            item.NameLabel.text = FTableMgr.Instance.GetPopMsgStr(namelist3[index]);
            if(index == 0)
            {
                item.NameLabel.text = item.NameLabel.text + "1V1";
            }
            else if(index == 1)
            {
                item.NameLabel.text = item.NameLabel.text + "2V2";
            }
        }
        item.index = index;
    }

    void OnEnable()
    {
        // The top-left HUD panel is hidden while this one is open; ClickClose shows it again.
        FFrontEndHUD.Instance.leftTopPanel.gameObject.SetActive(false);
        ShowInddex(0);
        AttachEvent();
    }

    void OnDisable()
    {
        DetachEvent();
    }

    public void ShowInddex(int index)
    {
        for (int i = 0; i < rightpanellist.Length; i++)
        {
            if (i == index)
            {
                // Only the last panel loads the battle record, which is requested each time that
                // panel is selected.
                if( i >= rightpanellist.Length -1)
                {
                    FPVPManger.Instance.ResultMgr.GetBattleRecord();
                }
                rightpanellist[i].SetActive(true);
            }
            else
            {
                rightpanellist[i].SetActive(false);
            }
        }
    }

    public void ClickClose()
    {
        gameObject.SetActive(false);
        FFrontEndHUD.Instance.leftTopPanel.gameObject.SetActive(true);
    }

    void UpdateRecordList(Transform tran, int index)
    {
        FUIPVPOneMatchItem item = tran.GetComponent<FUIPVPOneMatchItem>();        
        var recorddatalist = FPVPManger.Instance.ResultMgr.pvpBattleRecordList;
        item.battleRecordInfo = null;
        // Records are shown in reverse order: with 5 records, index 0 shows entry 4 and index 4
        // shows entry 0.
        int in2 = recorddatalist.Count - index - 1;
        if (in2 < recorddatalist.Count)
        {
            item.battleRecordInfo = recorddatalist[in2];
        }
        item.UpdateInfo();
    }

    public void UpdateRecordScrollView()
    {
        // pvp
        recordScrollView.BindDataSource(FPVPManger.Instance.ResultMgr.pvpBattleRecordList.Count, UpdateRecordList);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if(key == FEventDefine.FGC_PVP_BATTLE_RECORD_UPDATE)
        {
            UpdateRecordScrollView();
            return true;
        }

        // Returns true only for the record-update event.
        return false;
    }
    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FGC_PVP_BATTLE_RECORD_UPDATE);
    }
    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FGC_PVP_BATTLE_RECORD_UPDATE);
    }
}
