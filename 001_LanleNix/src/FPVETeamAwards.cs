/*
 * Shows a scrollable list of drop items for one team PVE sub-level, read from the level manager's
 * cached drop details keyed by sub-level id. Show stores the id and binds the list at once when
 * that id is already cached; otherwise the list stays hidden until the drop-show response event
 * arrives while the panel is enabled, and RefreshData then binds from the same cache.
 * UpdateItemByIndex fills each row from the stored detail, and Hide clears it.
 */
using System;
using UnityEngine;
using protocol;

public class FPVETeamAwards : MonoBehaviour, IEventListener {
    public GameObject btnClose;
    public UILabel title;
    public FScrollView svAwards;

    public GameObject btnCloseCollider;

    /// <summary>
    /// Guards Init so the close handlers are assigned once, on the first Show rather than in Awake.
    /// </summary>
    private bool isInit = false;
    private int subLevelId;
    private CSMultiPveSubDropShowRsp awardDetail;

    private void Awake() {
        FFrontEndHUD.Instance.PveTeamAwards = this;
    }

    private void OnDestroy() {
        if (FFrontEndHUD.Instance != null) {
            FFrontEndHUD.Instance.PveTeamAwards = null;
        }
    }

    void OnEnable() {
        AttachEvent();
    }

    void OnDisable() {
        DetachEvent();
    }

    public void AttachEvent() {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.UGCRSP_CS_MULTI_PVE_SUB_DROP_SHOW);
    }

    public void DetachEvent() {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.UGCRSP_CS_MULTI_PVE_SUB_DROP_SHOW);
    }

    public bool OnFireEvent(uint key, System.Object param1, System.Object param2) {
        switch (key) {
            case FEventDefine.UGCRSP_CS_MULTI_PVE_SUB_DROP_SHOW: {
                    RefreshData();
                    break;
                }
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey) {
        return -1;
    }

    private void Init() {
        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
        UIEventListener.Get(btnCloseCollider).onClick = OnBtnCloseClick;
    }

    public void Hide() {
        awardDetail = null;
        gameObject.SetActive(false);
    }

    void OnBtnCloseClick(GameObject btn) {
        Hide();
    }

    /// <summary>
    /// An id of zero or below returns before any state changes, so the panel is not activated and
    /// keeps its previous id and detail.
    /// </summary>
    public void Show(int subLevelId) {
        if (!isInit) {
            Init();
            isInit = true;
        }

        if (subLevelId <= 0) {
            return;
        }

        // Clearing the detail and hiding the list first keeps rows of the previous sub-level from
        // showing while the new id has no cached data.
        awardDetail = null;
        svAwards.gameObject.SetActive(false);

        this.subLevelId = subLevelId;

        if (FGameRoot.Instance.levelMgr.dicTeamPveDropDetail.ContainsKey(subLevelId)) {
            awardDetail = FGameRoot.Instance.levelMgr.dicTeamPveDropDetail[subLevelId];
            svAwards.BindDataSource(awardDetail.iSubDropCnt, UpdateItemByIndex);
            svAwards.gameObject.SetActive(true);
        }

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Uses the id saved by Show and looks it up in the cache again; nothing changes when the id is
    /// still missing.
    /// </summary>
    public void RefreshData() {
        if (FGameRoot.Instance.levelMgr.dicTeamPveDropDetail.ContainsKey(subLevelId)) {
            awardDetail = FGameRoot.Instance.levelMgr.dicTeamPveDropDetail[subLevelId];
            svAwards.BindDataSource(awardDetail.iSubDropCnt, UpdateItemByIndex);
            svAwards.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Rows at or past the bound count, and every row while awardDetail is null after Hide, are
    /// left untouched.
    /// </summary>
    void UpdateItemByIndex(Transform item, int index) {
        FUIItem act = item.GetComponent<FUIItem>();
        if (act != null && awardDetail != null && index < awardDetail.iSubDropCnt) {
            act.SetData(awardDetail.SubDropIdList[index], 0, 0);
        }
    }
}
