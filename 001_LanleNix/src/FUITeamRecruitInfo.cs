/*
 * Shows the state of one team recruit slot. Show chooses a hint message, the unlock or deploy
 * button and a red-point marker from the slot type and the slot number. SubLansShow only toggles
 * the two buttons. Both methods first activate the object and hide every button and the red point,
 * so each call starts from a blank slate and only the matching case turns things back on. Hint
 * texts come from FTableMgr pop-message strings, and lock hints for slots 1 to 3 read the unlock
 * level from lansUnLockCfg. Hide just deactivates the object.
 */
using UnityEngine;

public class FUITeamRecruitInfo : MonoBehaviour {
    /// <summary>
    /// Slot display states. None, or any value the switch does not handle, leaves only the reset:
    /// every button is hidden and the label is left unchanged.
    /// </summary>
    public enum Type {
        None = 0,
        Empty = 1,
        Lock = 2,
        FriendEmpty = 3,
        FriendLock = 4,
    }
    [Tooltip("解锁槽位按钮")]
    public UIButton ButtonUnLock;
    [Tooltip("上阵按钮")]
    public UIButton ButtonBattle;


    [Tooltip("提示语文本")]
    public UILabel LabelInfo;

    public GameObject ButtonRedpoint;


    /// <summary>
    /// slot is only read for Lock. Slots 1 to 3 look up lansUnLockCfg, slot 4 has its own message,
    /// and any other value falls back to the generic locked message.
    /// </summary>
    public void Show(Type type, int slot) {
        gameObject.SetActive(true);
        if (ButtonBattle) {
            ButtonBattle.gameObject.SetActive(false);
        }
        if (ButtonUnLock) {
            ButtonUnLock.gameObject.SetActive(false);
        }
        if (ButtonRedpoint) {
            ButtonRedpoint.SetActive(false);
        }

        switch (type) {
            case Type.Empty:
                if (LabelInfo) {
                    LabelInfo.text = FTableMgr.Instance.GetPopMsgStr(470);
                }
                if (ButtonBattle) {
                    ButtonBattle.gameObject.SetActive(true);
                }
                break;
            case Type.Lock:
                if (LabelInfo) {
                    // For a config record whose iUnlockLevel is 20, the value 20 is passed as the
                    // single format argument of the looked-up message.
                    if (slot > 0 && slot < 4) {
                        var lanslot = FTableMgr.Instance.lansUnLockCfg.FindRecord(slot);
                        if (lanslot != null) {
                            LabelInfo.text = string.Format(FTableMgr.Instance.GetPopMsgStr(50017), lanslot.iUnlockLevel);
                        }
                        else {
                            LabelInfo.text = FTableMgr.Instance.GetPopMsgStr(471);
                        }
                    }
                    else if(slot == 4){
                        LabelInfo.text = FTableMgr.Instance.GetPopMsgStr(50018);
                    }
                    else {
                        LabelInfo.text = FTableMgr.Instance.GetPopMsgStr(471);
                    }
                }
                // Slot 4 never gets the unlock button, whatever its label says.
                if (ButtonUnLock && slot != 4) {
                    ButtonUnLock.gameObject.SetActive(true);
                }
                // For slot 2 the red point shows when the VIP level is strictly above the record's
                // VIP requirement, or when the current main role's level has reached the record's
                // unlock level.
                if (slot == 2)
                {
                    var info = FTableMgr.Instance.lansUnLockCfg.FindRecord(slot);
                    if (FGlobalPlayerData.Instance.VipLevel > info.iUnlockVipLevel ||
                        StorageModule.Instance.GetNowMainRoleInfo().teamMemberDetail.iLevel >= info.iUnlockLevel)
                    {
                        if (ButtonRedpoint)
                        {
                            ButtonRedpoint.SetActive(true);
                        }
                    }
                }
                
                // For slot 3 the VIP check is inclusive (at or above), and holding at least one of
                // item 3185 also lights the red point.
                if (slot == 3)
                {
                    var info = FTableMgr.Instance.lansUnLockCfg.FindRecord(slot);
                    if (FGlobalPlayerData.Instance.VipLevel >= info.iUnlockVipLevel ||
                        StorageModule.Instance.GetItemCount(3185) > 0)
                    {
                        if (ButtonRedpoint)
                        {
                            ButtonRedpoint.SetActive(true);
                        }
                    }
                }
                break;
            // Friend slots only set text; both buttons and the red point stay hidden from the
            // reset above.
            case Type.FriendEmpty:
                if (LabelInfo) {
                    LabelInfo.text = FTableMgr.Instance.GetPopMsgStr(472);
                }
                break;
            case Type.FriendLock:
                if (LabelInfo) {
                    LabelInfo.text = FTableMgr.Instance.GetPopMsgStr(471);
                }
                break;
        }
    }

    /// <summary>
    /// Simpler variant that never touches the label. Empty shows the deploy button, and every other
    /// type, None included, shows the unlock button.
    /// </summary>
    public void SubLansShow(Type type)
    {
        gameObject.SetActive(true);
        if (ButtonBattle)
        {
            ButtonBattle.gameObject.SetActive(false);
        }
        if (ButtonUnLock)
        {
            ButtonUnLock.gameObject.SetActive(false);
        }
        if (ButtonRedpoint)
        {
            ButtonRedpoint.SetActive(false);
        }

        if (type == Type.Empty)
        {
            if (ButtonBattle)
            {
                ButtonBattle.gameObject.SetActive(true);
            }
        }
        else
        {
            if (ButtonUnLock)
            {
                ButtonUnLock.gameObject.SetActive(true);
            }
        }
        
    }


    public void Hide() {
        gameObject.SetActive(false);
    }
}
