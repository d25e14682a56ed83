/*
 * Follow-up popup shown after a successful batch decompose, reached by the batch popup through the
 * HUD field set in Awake. OnShowPopWeaponDecompose restarts the frame's child tweens and shows the
 * return items with tween type 1, so the list keeps the endpoints already on its tween.
 * OnHideDecomposePanel shows the storage pane again and restores the top-left panel.
 */
using UnityEngine;

public class UIPopWeaponBatchDecomposeBack : MonoBehaviour
{
    public Transform mainFrame;
    public UIPopRetBatchItemShow retItemShow;

    protected bool bAwaked;
    protected UITweener[] tweenList;
    private FFrontEndHUD mHud;

    private void Awake()
    {
        if (bAwaked)
        {
            return;
        }

        mHud = FFrontEndHUD.Instance;
        if (mHud)
        {
            mHud.weaponUIPopBatchDecomposeBack = this;
        }

        if (mainFrame != null)
        {
            tweenList = mainFrame.GetComponentsInChildren<UITweener>(true);
        }
        bAwaked = true;
    }

    public void OnShowPopWeaponDecompose()
    {
        // bAwaked makes repeat calls return early; calling it here fills tweenList before
        // PlayFrameAnimTween iterates it.
        Awake();

        gameObject.SetActive(true);

        UpdateWeaponDecomposeShow();

        if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(false);
        }
    }

    protected void UpdateWeaponDecomposeShow()
    {
        PlayFrameAnimTween();
        UpdateWeaponDetailShow();
    }

    private void PlayFrameAnimTween()
    {
        UITweener tempTweener = null;
        for (int i = 0; i < tweenList.Length; i++)
        {
            tempTweener = tweenList[i];
            if (tempTweener == null)
            {
                return;
            }
            tempTweener.ResetToBeginning();
            tempTweener.enabled = true;
        }
    }

    protected void UpdateWeaponDetailShow()
    {
        if (retItemShow)
        {
            // Type 1 keeps the tween's current from and to instead of recomputing a 336-unit
            // slide.
            retItemShow.OnShowRetItems(1);
        }
    }

    public void OnHide()
    {
        gameObject.SetActive(false);
    }

    public void OnHideDecomposePanel()
    {
        //Return Back
        if (FFrontEndHUD.Instance._uiStorageSelectPane != null)
        {
            FFrontEndHUD.Instance._uiStorageSelectPane.ShowPanel();
        }

        if (FFrontEndHUD.Instance && FFrontEndHUD.Instance.leftTopPanel != null)
        {
            FFrontEndHUD.Instance.leftTopPanel.SetActiveState(true);
        }
        gameObject.SetActive(false);
    }
}
