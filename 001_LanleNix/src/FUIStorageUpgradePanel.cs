using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The weapon level-up side of the storage selection panel: the player ticks weapons and adds
/// experience items one unit at a time; FWeaponUtil keeps the choice and works out the experience
/// and the level it reaches, which the labels show.
/// </summary>
public class FUIStorageUpgradePanel : MonoBehaviour
{
    /// <summary>At most this many kinds of item and weapon together, as the upgrade request carries.</summary>
    public const int MAX_CONSUME_KINDS = 6;

    public UILabel LabelSelectCount;
    public UILabel LabelSelectExpCount;
    public UILabel LabelCanUpLevel;

    public void ShowPanel()
    {
        gameObject.SetActive(true);
        Refresh();
    }

    public void HidePanel()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The toggle still holds the state from before the click: off means the weapon is being
    /// picked. A pick past the limit flips the toggle back.
    /// </summary>
    public void OnClickWeaponSlot(FUIStorageWeaponSlot slot)
    {
        if (slot == null || slot.mWeaponBaseProp == null)
        {
            return;
        }
        if (slot.toggleCheck == null || slot.toggleCheck.value == false)
        {
            if (SelectedKinds() >= MAX_CONSUME_KINDS)
            {
                if (slot.toggleCheck != null)
                {
                    slot.toggleCheck.value = !slot.toggleCheck.value;
                }
                return;
            }
            FWeaponUtil.Instance.AddSingleWeapon(slot.mWeaponBaseProp);
        }
        else
        {
            FWeaponUtil.Instance.DelSingleWeapon(slot.mWeaponBaseProp);
        }
        FWeaponUtil.Instance.OnUpdateConsumInfo();
        Refresh();
    }

    /// <summary>Adds one unit of the slot's item, up to what storage holds.</summary>
    public void OnClickConsumeSlot(FUIStoragePropsSlot slot)
    {
        if (slot == null)
        {
            return;
        }
        int resID = slot.GetPropResID();
        FBaseProp owned = StorageModule.Instance.GetBaseItem(resID);
        if (owned == null)
        {
            return;
        }
        FBaseProp chosen = FindItem(resID);
        if (chosen == null)
        {
            if (SelectedKinds() >= MAX_CONSUME_KINDS)
            {
                return;
            }
            chosen = new FConsumeProp();
            chosen.resID = resID;
            chosen.gID = owned.gID;
            FWeaponUtil.Instance.AddSingleItem(chosen);
        }
        if (chosen.count >= owned.count)
        {
            return;
        }
        chosen.count++;
        FWeaponUtil.Instance.OnUpdateConsumInfo();
        slot.SetPropsInfo(resID, true, chosen.count);
        Refresh();
    }

    /// <summary>Takes one unit of the slot's item back; at none it leaves the choice.</summary>
    public void OnConsumeCountChange(FUIStoragePropsSlot slot)
    {
        if (slot == null)
        {
            return;
        }
        int resID = slot.GetPropResID();
        FBaseProp chosen = FindItem(resID);
        if (chosen == null)
        {
            return;
        }
        chosen.count--;
        if (chosen.count <= 0)
        {
            FWeaponUtil.Instance.GetSelectedItemList().Remove(chosen);
        }
        FWeaponUtil.Instance.OnUpdateConsumInfo();
        slot.SetPropsInfo(resID, chosen.count > 0, chosen.count > 0 ? chosen.count : 0);
        Refresh();
    }

    private FBaseProp FindItem(int resID)
    {
        List<FBaseProp> items = FWeaponUtil.Instance.GetSelectedItemList();
        for (int i = 0; i < items.Count; ++i)
        {
            if (items[i].resID == resID)
            {
                return items[i];
            }
        }
        return null;
    }

    private int SelectedKinds()
    {
        return FWeaponUtil.Instance.GetSelectedItemList().Count + FWeaponUtil.Instance.GetSelectedWeaponList().Count;
    }

    private void Refresh()
    {
        UpgradeConsumeInfo info = FWeaponUtil.Instance.GetConsumeListInfo();
        if (LabelSelectCount != null)
        {
            LabelSelectCount.text = SelectedKinds() + "/" + MAX_CONSUME_KINDS;
        }
        if (LabelSelectExpCount != null)
        {
            LabelSelectExpCount.text = info.iGetExp.ToString();
        }
        if (LabelCanUpLevel != null)
        {
            LabelCanUpLevel.text = info.iCanUpLevel.ToString();
        }
    }
}
