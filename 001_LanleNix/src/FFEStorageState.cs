/*
 * Storage screen state whose entry parameter is a StorageStatePare. When the new storage UI flag
 * is set and the sub-state is normal, it shows or hides the main storage panel. On exit SaveData
 * stores the entry parameter, tab choices and scroll position in the manager's top history entry.
 * When the manager re-enters this state from history, LoadData brings them back so
 * RestoreStoragePanel can put the list where it was.
 */
using UnityEngine;

/// <summary>
/// Parameter object handed to FFEStorageState as paramEnter. Only the current panel has a setter;
/// the sub-state, role id and select mode change together through SetStorageStatePare.
/// </summary>
public class StorageStatePare
{
    private ENM_STORAGE_TYPE curPanel = ENM_STORAGE_TYPE.STORAGE_TYPE_WEAPON;
    private STORAGE_STATE subState = STORAGE_STATE.STATE_NORMAL;
    private int roleid = 0;
    private SelectMode selectMode = SelectMode.SelectModeMajor;

    public ENM_STORAGE_TYPE storageCurPanel 
    {
        get
        {
            return curPanel;
        }
        set
        {
            curPanel = value;
        }
    }

    public STORAGE_STATE subStorageState
    {
        get
        {
            return subState;
        }
    }

    public int storageRoleid
    {
        get
        {
            return roleid;
        }
    }

    public SelectMode storageSelectMode
    {
        get
        {
            return selectMode;
        }
    }

    public void SetStorageStatePare(STORAGE_STATE subState, int roleid = 0, SelectMode selectMode = SelectMode.SelectModeMajor)
    {
        this.subState = subState;
        this.roleid = roleid;
        this.selectMode = selectMode;
    }
}

public class FFEStorageState : FFEStateBase
{
    public class FStateData
    {
        /// <summary>
        /// Holds the original StorageStatePare so that re-entry through ExitState, which passes no
        /// matching parameter, can get it back.
        /// </summary>
        public object paramEnter;
        /// <summary>
        /// Index of the item at the list's right border when the panel was left; it is stored only
        /// if the panel asked to save its scroll position.
        /// </summary>
        public int listEndIndex;
        public Vector2 clipOffset;
        public Vector3 svLocalPos;
        public FUIStorageMainPanel.StorageTabType storageTabIndex;
        public FUIStorageMainPanel.WeaponTabType listTabIndex;
    }

    /// <summary>
    /// Non-null only between a successful LoadData and the first handled event, which resets it.
    /// </summary>
    FStateData data = null;

    public override void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, LobbyUIEventDefs.Lobby_PlayTeamInfo_Change);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, LobbyUIEventDefs.Lobby_Storage_Weapon_Change);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, LobbyUIEventDefs.Lobby_Storage_Lansquenet_Change);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, LobbyUIEventDefs.Lobby_Storage_Fragile_Change);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, LobbyUIEventDefs.Lobby_Storage_Consume_Change);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, LobbyUIEventDefs.Lobby_Storage_Material_Change);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, LobbyUIEventDefs.Lobby_Show_Weapon_Flaunt);
    }

    public override void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_PlayTeamInfo_Change);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Storage_Weapon_Change);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Storage_Lansquenet_Change);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Storage_Fragile_Change);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Storage_Consume_Change);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Storage_Material_Change);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LobbyUIEventDefs.Lobby_Show_Weapon_Flaunt);
    }

    public override bool OnEnter()
    {
        if (FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
        }

        if (FFrontEndHUD.Instance.leftBottomPanel != null)
        {
            FFrontEndHUD.Instance.leftBottomPanel.SetActiveState(false);
        }

        if (FFrontEndHUD.Instance.uiShowCharacterCtrl != null)
        {
            FFrontEndHUD.Instance.uiShowCharacterCtrl.HideCharacter();
        }

        // LoadData has to run before the cast below, because it may swap paramEnter for the saved
        // StorageStatePare.
        LoadData();

        // An explicit cast, so a paramEnter of another type throws, while null leads to the false
        // return.
        StorageStatePare pare = (StorageStatePare)paramEnter;
        if (pare == null)
        {
            return false;
        }

        if (FBusinessMgr.Instance.IsCanUpdateExchangeStoreData())
        {
            FBusinessMgr.Instance.UpdateExchangeStoreData(true);
        }

        //新仓库界面处理
        if (FGlobalMiscData.gIsUseNewUIStorage)
        {
            if (pare.subStorageState == STORAGE_STATE.STATE_NORMAL && FFrontEndHUD.Instance.uiStorageMainPanel != null)
            {
                // The saved layout is used only when data was loaded and the scroll view exists;
                // otherwise the panel opens with ShowPanel(false).
                if (data != null && FFrontEndHUD.Instance.uiStorageMainPanel.ListScrollView != null)
                {
                    RestoreStoragePanel();
                }
                else
                {
                    FFrontEndHUD.Instance.uiStorageMainPanel.ShowPanel(false);
                }

                return true;
            }
        }

        return true;
    }

    public override void OnExit()
    {
        // Saves before HidePanel so the panel's scroll and tab state are read while it is still
        // set up.
        SaveData();
        if (FGlobalMiscData.gIsUseNewUIStorage)
        {
            StorageStatePare pare = (StorageStatePare)paramEnter;
            if (pare != null && pare.subStorageState == STORAGE_STATE.STATE_NORMAL && FFrontEndHUD.Instance.uiStorageMainPanel != null)
            {
                FFrontEndHUD.Instance.uiStorageMainPanel.HidePanel();
                return;
            }

        }
    }

    public override bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case LobbyUIEventDefs.Lobby_PlayTeamInfo_Change:
            case LobbyUIEventDefs.Lobby_Storage_Weapon_Change:
            case LobbyUIEventDefs.Lobby_Storage_Lansquenet_Change:
            case LobbyUIEventDefs.Lobby_Storage_Fragile_Change:
            case LobbyUIEventDefs.Lobby_Storage_Consume_Change:
            case LobbyUIEventDefs.Lobby_Storage_Material_Change:
                // This branch runs only on the first event after entering; because data is cleared
                // at the end, later events take the RefreshStorageData path.
                if (data != null && FFrontEndHUD.Instance.uiStorageMainPanel.ListScrollView != null)
                {
                    // 400101叠等级不能只刷新一个Item
                    if (FFrontEndHUD.Instance.uiStorageMainPanel.gameObject.activeSelf)
                        RestoreStoragePanel();
                }
                else
                {
                    FFrontEndHUD.Instance.uiStorageMainPanel.RefreshStorageData();
                }
                break;
            case LobbyUIEventDefs.Lobby_Show_Weapon_Flaunt:
                if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.uiStorageDialog != null)
                {
                    FFrontEndHUD.Instance.uiStorageDialog.CloseDialog();
                }
                break;

            default:
                break;
        }

        // Cleared for every key, including ones that are not handled.
        data = null;
        return true;
    }

    private void SaveData()
    {
        // This local shadows the field. An FStateData is saved even when the panel is missing, and
        // in that case it carries only paramEnter.
        FStateData data = new FStateData();
        data.paramEnter = paramEnter;

        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance.uiStorageMainPanel != null &&
            FFrontEndHUD.Instance.uiStorageMainPanel.ListScrollView != null)
        {
            FScrollView scrollView = FFrontEndHUD.Instance.uiStorageMainPanel.ListScrollView;
            // When scroll saving is off, listEndIndex and storageTabIndex keep their default
            // values.
            if (FFrontEndHUD.Instance.uiStorageMainPanel.isSaveScrollPosi)
            {
                data.listEndIndex = scrollView.GetRightBorderItemIndex();
                data.storageTabIndex = FFrontEndHUD.Instance.uiStorageMainPanel.StorageTabIndex;
            }

            data.clipOffset = scrollView.panel.clipOffset;
            data.svLocalPos = scrollView.scrollView.transform.localPosition;
            // The list sub-tab is captured only for the weapon and lansquenet tabs; other tabs
            // leave it at its default.
            switch (data.storageTabIndex)
            {
                case FUIStorageMainPanel.StorageTabType.Storage_Weapon:
                    data.listTabIndex = FFrontEndHUD.Instance.uiStorageMainPanel.WeaponTabIndex;
                    break;
                case FUIStorageMainPanel.StorageTabType.Storage_Lansquenet:
                    data.listTabIndex = FFrontEndHUD.Instance.uiStorageMainPanel.LansquenetTabIndex;
                    break;
            }
        }

        FFEStateManager.Instance.SaveCurStateData(data);
    }

    private void LoadData()
    {
        object data = FFEStateManager.Instance.LoadCurStateData();
        if (data != null && data is FStateData)
        {
            this.data = data as FStateData;
            paramEnter = this.data.paramEnter;
        }
    }

    private void RestoreStoragePanel()
    {
        FScrollView scrollView = FFrontEndHUD.Instance.uiStorageMainPanel.ListScrollView;
        // The sub-tab and the move index are set before ShowPanel(true), and MoveScrollView runs
        // last so the saved clip offset and local position are applied after the panel is shown.
        switch (data.storageTabIndex)
        {
            case FUIStorageMainPanel.StorageTabType.Storage_Weapon:
                FFrontEndHUD.Instance.uiStorageMainPanel.WeaponTabIndex = data.listTabIndex;
                break;
            case FUIStorageMainPanel.StorageTabType.Storage_Lansquenet:
                FFrontEndHUD.Instance.uiStorageMainPanel.LansquenetTabIndex = data.listTabIndex;
                break;
        }

        FFrontEndHUD.Instance.uiStorageMainPanel.listMoveIndex = data.listEndIndex;
        FFrontEndHUD.Instance.uiStorageMainPanel.ShowPanel(true);

        scrollView.MoveScrollView(data.clipOffset, data.svLocalPos);
    }
}
