/*
 * Shows the result after a shake: the ids of the roles found are copied from
 * FLbsManager.lbsShakeRoleDic into a list that drives a scroll view of FUIShakeFriendListItem
 * rows. When nothing was found, a fallback panel appears instead, offering either a retry with the
 * remaining count or just a confirm button once all shakes are used up. Every button hides this
 * panel and, if the friend system's nearby view is still open, reopens its shake panel. Closing
 * also clears the shared result dictionary; retrying does not.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FShakeSuccessPanel : MonoBehaviour
{
    public GameObject showPersonPanel;      // 有摇道人时显示的界面
    public GameObject cannotgetPersonPanel; // 没摇到人时显示的界面
    public FScrollView friendListScrollView;

    public GameObject ensureBtn01;
    public GameObject closeBtn02;
    public GameObject ensureBtn02;
    public GameObject tryAgain02;

    public UILabel timesLabel;
    public UILabel timesUseUpLabel;
    public AudioSource audioSource;

    /// <summary>
    /// Role ids backing the scroll view; its order follows the key enumeration of lbsShakeRoleDic.
    /// </summary>
    private List<UInt64> lbsRoleChooseList = new List<UInt64>();


    void Awake()
    {
        if (ensureBtn01)
        {
            // Both confirm buttons and the close button share Close, so each of them clears the
            // shake results.
            UIEventListener.Get(ensureBtn01).onClick = Close;
        }
        if (closeBtn02)
        {
            UIEventListener.Get(closeBtn02).onClick = Close;
        }
        if (ensureBtn02)
        {
            UIEventListener.Get(ensureBtn02).onClick = Close;
        }
        if (tryAgain02)
        {
            UIEventListener.Get(tryAgain02).onClick = TryAgain;
        }
    }


    void Start()
    {
    }

    public void Show()
    {
        // The list is rebuilt before RefreshShow, because RefreshShow chooses its layout from the
        // list count.
        RefreshShakeFriendList();
        RefreshShow();
        gameObject.SetActive(true);

        // On Show the sound plays only when someone was found, but the device vibrates either way.
        // Refresh plays the sound unconditionally.
        if (lbsRoleChooseList.Count > 0 && audioSource)
        {
            audioSource.Play();
        }
        Handheld.Vibrate();   //震动
    }

    public void Refresh()
    {
        RefreshShakeFriendList();
        RefreshShow();

        if (audioSource)
        {
            audioSource.Play();
        }
        Handheld.Vibrate();   //震动
    }

    public void RefreshShow()
    {
        if (lbsRoleChooseList.Count == 0)
        {
            if (showPersonPanel)
            {
                showPersonPanel.SetActive(false);
            }
            if (cannotgetPersonPanel)
            {
                cannotgetPersonPanel.SetActive(true);
            }

            // No roles found and no shakes left: the retry button is replaced by confirm and the
            // remaining count by the used-up label.
            if (FLbsManager.Instance.usedShakeTimes >= FLbsManager.Instance.totalShakeTimes)
            {
                if (tryAgain02)
                {
                    tryAgain02.SetActive(false);
                }
                if (ensureBtn02)
                {
                    ensureBtn02.SetActive(true);
                }
                if (timesLabel)
                {
                    timesLabel.gameObject.SetActive(false);
                }
                if (timesUseUpLabel)
                {
                    timesUseUpLabel.gameObject.SetActive(true);
                }
            }
            else
            {
                if (tryAgain02)
                {
                    tryAgain02.SetActive(true);
                }
                if (ensureBtn02)
                {
                    ensureBtn02.SetActive(false);
                }
                if (timesLabel)
                {
                    timesLabel.gameObject.SetActive(true);
                    // Example: total 5 and used 3 shows "2" beside the retry button.
                    timesLabel.text = (FLbsManager.Instance.totalShakeTimes - FLbsManager.Instance.usedShakeTimes).ToString();
                }
                if (timesUseUpLabel)
                {
                    timesUseUpLabel.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            if (showPersonPanel)
            {
                showPersonPanel.SetActive(true);
            }
            if (cannotgetPersonPanel)
            {
                cannotgetPersonPanel.SetActive(false);
            }
        }
    }

    void Close(GameObject btn)
    {
        Hide();
        // Runs after Hide, so the next RefreshShakeFriendList starts from an empty dictionary
        // unless new results arrive.
        FLbsManager.Instance.lbsShakeRoleDic.Clear();
        // Each step of the chain HUD, friend panel, nearby view and shake panel must exist and be
        // active before the shake panel is reopened. If any step fails, the method only hides.
        if (FFrontEndHUD.Instance == null || FFrontEndHUD.Instance.FriendSysPanel == null)
        {
            return;
        }
        if (!FFrontEndHUD.Instance.FriendSysPanel.gameObject.activeSelf)
        {
            return;
        }
        if (!FFrontEndHUD.Instance.FriendSysPanel.nearFriendView)
        {
            return;
        }
        if (!FFrontEndHUD.Instance.FriendSysPanel.nearFriendView.gameObject.activeSelf)
        {
            return;
        }
        if (FFrontEndHUD.Instance.FriendSysPanel.nearFriendView.shakePanel == null)
        {
            return;
        }
        FFrontEndHUD.Instance.FriendSysPanel.nearFriendView.shakePanel.Show();
    }

    void TryAgain(GameObject btn)
    {
        // Unlike Close, the result dictionary is left as it is, so any earlier entries remain for
        // the next list build unless other code clears them.
        Hide();
        if (FFrontEndHUD.Instance == null || FFrontEndHUD.Instance.FriendSysPanel == null)
        {
            return;
        }
        if (!FFrontEndHUD.Instance.FriendSysPanel.gameObject.activeSelf)
        {
            return;
        }
        if (!FFrontEndHUD.Instance.FriendSysPanel.nearFriendView)
        {
            return;
        }
        if (!FFrontEndHUD.Instance.FriendSysPanel.nearFriendView.gameObject.activeSelf)
        {
            return;
        }
        if (FFrontEndHUD.Instance.FriendSysPanel.nearFriendView.shakePanel == null)
        {
            return;
        }
        FFrontEndHUD.Instance.FriendSysPanel.nearFriendView.shakePanel.Show();//第二次摇 不需要定位位置了
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    // 刷新摇一摇玩家列表
    public void RefreshShakeFriendList()
    {
        lbsRoleChooseList.Clear();
        lbsRoleChooseList.AddRange(FLbsManager.Instance.lbsShakeRoleDic.Keys);
        // The scroll view gets only the count and the callback; each row is filled on demand with
        // the id at its index.
        friendListScrollView.BindDataSource(lbsRoleChooseList.Count, this.UpdateListItemByIndex, 0);
    }

    void UpdateListItemByIndex(Transform tran, int index)
    {
        FUIShakeFriendListItem itemView = tran.GetComponent<FUIShakeFriendListItem>();
        if (itemView != null)
        {
            // Rows without FUIShakeFriendListItem are left untouched.
            itemView.SetData(lbsRoleChooseList[index]);
        }
    }
}
