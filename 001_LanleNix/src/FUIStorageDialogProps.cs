/*
 * Shows the detail panel for props. Show fills the slot, title, description and price from the
 * local item table and records whether an avatar item may be sold. The sell button opens the sell
 * dialog through the manager unless the avatar check or the disabled sell system blocks it, in
 * which case a tip is shown instead. Close goes through onCloseCallback, which the manager sets to
 * its CloseDialog.
 */
using UnityEngine;
using UnityEngine.UI;
using protocol;
using tsf4g_tdr_csharp;

public class FUIStorageDialogProps : MonoBehaviour
{

    [Tooltip("道具描述")]
    public UILabel LabelDescription;

    [Tooltip("道具的单价")]
    public UILabel LabelPropsPrice;

    [Tooltip("道具的信息Slot")]
    public FUIStoragePropsSlot SlotProps;

    [Tooltip("对话框Title")]
    public UILabel LabelTitle;

    [Tooltip("对话框的尺寸")]
    public Vector2 DialogSize;

    [HideInInspector]
    public FUIStorageDialogProps.VoidDelegate onCloseCallback;

    [HideInInspector]
    public FUIStorageDialogMgr mDialogManager;

    private int mShowResID;

    private bool mIsCanSell = true;

    private void Start()
    {
    }

    /// <summary>
    /// mIsCanSell is updated only for avatar items, so for other types it keeps its last value.
    /// OnClickSell only checks it for avatar items.
    /// </summary>
    public void Show(int nResID)
    {
        this.ResetButton();
        this.mShowResID = nResID;
        if (this.SlotProps != null)
        {
            this.SlotProps.SetPropsInfo(nResID, false, 0);
        }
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
            // An avatar item can be sold only when the access check on its subtype returns
            // FSAS_NONE. Any other state blocks selling.
            if (structExtern.iType == (int)StorageSystem.PropsType.Props_Avatar)
            {
                FSysAccessController.AccessState state = FSysAccessController.Instance.CheckAccessSkillByResType(structExtern.iSubType);
                if (state == FSysAccessController.AccessState.FSAS_NONE)
                {
                    mIsCanSell = true;
                }
                else
                {
                    mIsCanSell = false;
                }
            }

            SetTitle(structExtern.iType);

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
    /// Only avatar and skill types change the title. For any other type the label keeps its
    /// previous text.
    /// </summary>
    void SetTitle(int iType)
    {
        if (null != LabelTitle)
        {
            if (iType == (int)(StorageSystem.PropsType.Props_Avatar))
            {
                LabelTitle.text = FTableMgr.Instance.GetPopMsgStr(597);
            }
            else if (iType == (int)(StorageSystem.PropsType.Props_Skill))
            {
                LabelTitle.text = FTableMgr.Instance.GetPopMsgStr(598);
            }
        }
    }

    public void Close()
    {
        if (this.onCloseCallback != null)
        {
            this.onCloseCallback();
        }
    }

    /// <summary>
    /// The checks run in order: first the avatar sell block, then the disabled sell system, and
    /// only then is the sell dialog opened. Unlike the parts panel, this has no click cooldown.
    /// </summary>
    public void OnClickSell()
    {
        tdrStruct.ResItemInfo itemInfo = StorageModule.Instance.GetLocalItemDescByResID(mShowResID);
        if ((null != itemInfo) &&  (int)StorageSystem.PropsType.Props_Avatar == itemInfo.iType && !mIsCanSell)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(599), 2f);
        }
        else if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_PropsSell) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
		    FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400025), 2f);
	    } 
   	    else
        {
            UIButton.current.enabled = false;
            if (this.mDialogManager != null)
            {
                this.mDialogManager.ShowDialog(FUIStorageDialogMgr.DialogType.Props_Sell, this.mShowResID, 0, WeaponDecomposeType.DecomposeTypeNull);
            }
        }
    }

    /// <summary>
    /// For the two listed resource IDs, a tip is shown and the method returns when CheckFuncForbid
    /// reports true.
    /// </summary>
    public void OnClickUse()
    {
        if (this.mShowResID == 3182 || this.mShowResID == 3183)
        {
            if (FGlobalMiscData.Instance.CheckFuncForbid(25))
            {
                FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS,
                   FTableMgr.Instance.GetPopMsgStr(700340), 2f);
                return;
            }
        }
    }

    /// <summary>
    /// Needs a child named exactly "ButtonSell" with a UIButton. The button disabled by a sell
    /// click is enabled again here on the next Show.
    /// </summary>
    public void ResetButton()
    {

        this.transform.FindChild("ButtonSell").GetComponent<UIButton>().enabled = true;
    }

    public delegate void VoidDelegate();
}
