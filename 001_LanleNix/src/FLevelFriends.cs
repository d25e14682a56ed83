/*
 * Popup that lists friends with a score for a level, either total PvE score or the current week's
 * challenge score, in a recycled scroll view. It registers itself with the front-end HUD singleton
 * on Awake and clears that link on destroy, so other code reaches it through the HUD. Each Show
 * overload wires the close buttons once, stores the list, sets the title and binds the scroll view
 * to a row callback that reads the stored list. The player's own row is filled from local account
 * data instead of the list entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using tdrStruct;

using protocol;

public class FLevelFriends : MonoBehaviour {

    public GameObject btnClose;
    public UILabel title;
    public FScrollView svFriends;
    public GameObject btnCloseCollider;

    /// <summary>
    /// Assigned by Show before the scroll view is bound, and read by both row callbacks.
    /// </summary>
    List<FriendNewBaseInfo> list;
    /// <summary>
    /// Guards Init so the click handlers are assigned only on the first Show call.
    /// </summary>
    bool isInit;


    void Awake() {
        FFrontEndHUD.Instance.LevelFriends = this;
    }

    void OnDestroy() {
        // The HUD singleton can be null here during teardown, hence the check before clearing the
        // back-reference.
        if(FFrontEndHUD.Instance != null)
            FFrontEndHUD.Instance.LevelFriends = null;
    }


    void Init() {
        UIEventListener.Get(btnClose).onClick = OnBtnCloseClick;
        UIEventListener.Get(btnCloseCollider).onClick = OnBtnCloseClick;
    }

    public void Show(List<FriendNewBaseInfo> data, string title = null) {
        if(isInit == false) {
            Init();
            isInit = true;
        }

        // Init still runs, but a null list or null title leaves the popup as it was and does not
        // activate it.
        if(data == null || title == null)
            return;

        list = data;

        this.title.text = string.Format(FTableMgr.Instance.GetPopMsgStr(322), title);
        // Binds the row count and starts at position 0; the scroll view calls UpdateItemByIndex
        // with a row transform and index for each row it fills.
        svFriends.BindDataSource(list.Count, this.UpdateItemByIndex, 0);

        gameObject.SetActive(true);
    }

    public void Show(List<FriendNewBaseInfo> data, int tag, string title = null) {
        if(isInit == false) {
            Init();
            isInit = true;
        }

        if(data == null || title == null)
            return;

        list = data;

        this.title.text = string.Format(FTableMgr.Instance.GetPopMsgStr(323), title);
        // Same flow as the other overload, but the title uses message 323 and the rows show the
        // current week's challenge score.
        svFriends.BindDataSource(list.Count, this.UpdateChlgItemByIndex, 0);

        gameObject.SetActive(true);
    }

    public void Hide() {
        gameObject.SetActive(false);
    }


    void UpdateItemByIndex(Transform item, int index) {
        FLevelFriendItem data = item.GetComponent<FLevelFriendItem>();
        // Skips rows that lack the component or whose index lies past the list, e.g. index 5 when
        // only 5 friends exist.
        if(data == null || index >= list.Count)
            return;

        // The player's own row shows the local open ID and name from account data, while other
        // rows pass the GID as text in that first slot.
        if(list[index].ullGID == FGlobalPlayerData.Instance.PlayerGid) {         // Player Self
            data.SetData(
                FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szOpenID),
                FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szName), 
                list[index].stRoleBaseInfo.iPveTotalScore, 
                list[index].ullGID, true
            );
        } else {
            data.SetData(
                list[index].ullGID.ToString(), 
                FTableMgr.BytesToString(ref list[index].stRoleBaseInfo.szName), 
                list[index].stRoleBaseInfo.iPveTotalScore, 
                list[index].ullGID, true
            );
        }
    }

    void UpdateChlgItemByIndex(Transform item, int index) {
        FLevelFriendItem data = item.GetComponent<FLevelFriendItem>();
        if(data == null || index >= list.Count)
            return;

        if(list[index].ullGID == FGlobalPlayerData.Instance.PlayerGid) {         // Player Self
            data.SetData(
                FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szOpenID),
                FTableMgr.BytesToString(ref FGlobalPlayerData.Instance.AccountInfo.szName), 
                list[index].stRoleBaseInfo.iChlgCurWkScore, 
                list[index].ullGID, true
            );
        } else {
            data.SetData(
                list[index].ullGID.ToString(), 
                FTableMgr.BytesToString(ref list[index].stRoleBaseInfo.szName), 
                list[index].stRoleBaseInfo.iChlgCurWkScore, 
                list[index].ullGID, true
            );
        }
    }


    #region Button Handler
    void OnBtnCloseClick(GameObject btn) {
        Hide();
    }
    #endregion
}
