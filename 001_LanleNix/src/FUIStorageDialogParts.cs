/*
 * Shows the detail panel for a part. Show fills the slot, description and price from the local
 * item table, then picks buttons from the slot's progress bar. A full bar (value ≥ 1) offers only
 * compose; anything less offers sell, drop detail and the price row. Sell and drop clicks go
 * through the manager's ShowDialog and share a 0.5 s cooldown. Compose asks for confirmation and
 * then sends a compose request to the server. While enabled, the panel listens for
 * Lobby_Storage_Fragile_Change; on that event it closes the dialogs and opens the weapon compose
 * popup for the item.
 */
using UnityEngine;
using UnityEngine.UI;
using protocol;
using tsf4g_tdr_csharp;

public class FUIStorageDialogParts : MonoBehaviour, IEventListener
{
    [Tooltip("道具描述")]
    public UILabel LabelDescription;

    [Tooltip("道具的单价")]
    public UILabel LabelPropsPrice;

    [Tooltip("道具的信息Slot")]
    public FUIStoragePartsSlot SlotParts;

    [Tooltip("对话框的尺寸")]
    public Vector2 DialogSize;

    [Tooltip("合成按钮")]
    public GameObject ButtonCompose;

    [Tooltip("出售按钮")]
    public GameObject ButtonSell;

    [Tooltip("掉落详情按钮")]
    public GameObject ButtonDetail;

    [HideInInspector]
    public FUIStorageDialogParts.VoidDelegate onCloseCallback;

    [HideInInspector]
    public FUIStorageDialogMgr mDialogManager;

    private int mShowResID;

    private int mComposeWeaponID;

    private bool isBtnCD;

    private void Start()
    {
    }

    /// <summary>
    /// Clears the click cooldown and cancels any pending timer, so a reopened panel takes clicks at
    /// once. It also re-enables buttons that an earlier click disabled. Example: progress 0.6 shows
    /// sell, detail and price; progress 1.0 shows only compose.
    /// </summary>
    public void Show(int nResID)
    {
        isBtnCD = false;
        this.CancelInvoke("OnClickCoolTimer");
        this.ResetButton();        
        this.mShowResID = nResID;
        if (this.SlotParts != null)
        {
            this.SlotParts.SetPropsInfo(nResID, 1);
            if (SlotParts.partsProgress.value >= 1)
            {
                ButtonCompose.SetActive(true);
                ButtonDetail.SetActive(false);
                ButtonSell.SetActive(false);
                LabelPropsPrice.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                ButtonCompose.SetActive(false);
                ButtonDetail.SetActive(true);
                ButtonSell.SetActive(true);
                LabelPropsPrice.transform.parent.gameObject.SetActive(true);
            }
        }
        // If the item has no table row, the description is blanked and the price shows "0".
        // mComposeWeaponID then keeps whatever it held from an earlier item.
        tdrStruct.ResItemInfo structExtern = StorageModule.Instance.GetLocalItemDescByResID(nResID);
        if (structExtern == null)
        {
            if (this.LabelDescription != null)
            {
                this.LabelDescription.text = string.Empty;
            }
            if (this.LabelPropsPrice != null)
            {
                this.LabelPropsPrice.text = "0";
            }
        }
        else
        {
            // This value is only logged when composing. The request itself sends mShowResID.
            mComposeWeaponID = structExtern.iComposeID;

            if (this.LabelDescription != null)
            {
                this.LabelDescription.text = FTableMgr.BytesToString(ref structExtern.szDescription);
            }
            if (this.LabelPropsPrice != null)
            {
                this.LabelPropsPrice.text = structExtern.iPrice.ToString();
            }
        }
    }

    /// <summary>
    /// With a manager, closing goes through CloseDialog so paired panels close together. Without
    /// one, only this panel hides.
    /// </summary>
    public void Close()
    {
        if (this.mDialogManager != null)
        {
            this.mDialogManager.CloseDialog();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// isBtnCD blocks repeat clicks until OnClickCoolTimer runs 0.5 s later. ResetButton first
    /// re-enables both buttons, then the pressed NGUI button (UIButton.current) is disabled until
    /// the next reset.
    /// </summary>
    public void OnClickSell()
    {
        if (isBtnCD)
        {
            return;
        }
        isBtnCD = true;
        Invoke("OnClickCoolTimer", 0.5f);
        this.ResetButton();
        UIButton.current.enabled = false;
        if (this.mDialogManager != null)
        {
            this.mDialogManager.ShowDialog(FUIStorageDialogMgr.DialogType.Props_Sell, this.mShowResID, 0, WeaponDecomposeType.DecomposeTypeNull);
        }
    }

    public void OnClickProduce()
    {
        if (isBtnCD)
        {
            return;
        }
        isBtnCD = true;
        Invoke("OnClickCoolTimer", 0.5f);
        this.ResetButton();
        UIButton.current.enabled = false;
        if (this.mDialogManager != null)
        {
            this.mDialogManager.ShowDialog(FUIStorageDialogMgr.DialogType.Props_Produce, this.mShowResID, 0, WeaponDecomposeType.DecomposeTypeNull);
        }
    }

    /// <summary>
    /// Shows an OK/NO confirmation, and POPMSG_CALLBACK_Compose receives the answer.
    /// </summary>
    public void OnClickCompose()
    {
        FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(700071), POPMSG_TYPE.OK_NO, string.Empty, POPMSG_CALLBACK_Compose, null, null);
    }

    /// <summary>
    /// The request is sent only when the player confirms and a manager is set. It carries the shown
    /// resource ID.
    /// </summary>
    public void POPMSG_CALLBACK_Compose(bool isConfirmed)
    {
        if (isConfirmed && mDialogManager != null)
        {
            CSComposeWeaponReq msgBody = new CSComposeWeaponReq();
            FDebug.Log("ComposeWeapon resID:" + mShowResID + " weaponID:" + mComposeWeaponID);

            msgBody.iResId = mShowResID;

            FNetMsgManager.Instance.SendMsgToServer((ushort)MsgID.MSGID_COMPOSE_WEAPON_REQ, msgBody, null, false, false, false);
        }
    }

    /// <summary>
    /// Expects children named exactly "ButtonSell" and "ButtonDetail", each with a UIButton. If
    /// either is missing, FindChild returns null and this call throws.
    /// </summary>
    public void ResetButton()
    {
        this.transform.FindChild("ButtonSell").GetComponent<UIButton>().enabled = true;
        this.transform.FindChild("ButtonDetail").GetComponent<UIButton>().enabled = true;
    }

    private void OnEnable()
    {
        this.AttachEvent();
    }

    /// <summary>
    /// Stops listening and disables any TweenPosition left on the object, so a slide stops when the
    /// panel is hidden.
    /// </summary>
    private void OnDisable()
    {
        this.DetachEvent();
        TweenPosition tween = base.gameObject.GetComponent<TweenPosition>();
        if (tween != null)
        {
            tween.enabled = false;
        }
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, LobbyUIEventDefs.Lobby_Storage_Fragile_Change);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNext(this, LobbyUIEventDefs.Lobby_Storage_Fragile_Change);
    }

    /// <summary>
    /// Keys other than Lobby_Storage_Fragile_Change are ignored, and true is returned in every
    /// case. param1 is unboxed as an int resource ID, and its item's compose IDs open the
    /// Weapon_Compose popup.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (key != LobbyUIEventDefs.Lobby_Storage_Fragile_Change)
        {
        }
        else
        {
            this.mDialogManager.CloseDialog();
            if (param1 != null)
            {
                tdrStruct.ResItemInfo resItemInfo = StorageModule.Instance.GetLocalItemDescByResID((int)param1);
                if (resItemInfo != null)
                {
                    mDialogManager.ShowDialog(FUIStorageDialogMgr.DialogType.Weapon_Compose, resItemInfo.iComposeID, resItemInfo.iComposeRevID, WeaponDecomposeType.DecomposeTypeNull);
                }
                else
                {
                    FFileLogger.LogError("[FUIStorageDialogParts]:Lobby_Storage_Fragile_Change param1=" + param1 + " GetResItemInfo is null.");
                }
            }
        }
        return true;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// Ends the click cooldown and cancels any further pending timer calls.
    /// </summary>
    private void OnClickCoolTimer()
    {
        isBtnCD = false;
        this.CancelInvoke("OnClickCoolTimer");
    }

    public delegate void VoidDelegate();
}
