/*
 * A popup with up to two tip rows, listing expired armor or empty slots, that offers either a jump
 * to the armor screen or a one-key equip of default armor. It registers itself with the HUD on
 * Awake and starts hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using tdrStruct;
public class FArmorTipsPanel : MonoBehaviour
{
    public FArmorTipsItem[] ArmorTipsItems;
    private void Awake()
    {
        FFrontEndHUD.Instance.ArmorTipsPanel = this;
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.ArmorTipsPanel = null;
        }
    }

    public void ShowExpired(List<ArmorInfo> showArmorInfoList)
    {
        // With one entry, the first row is shown and the second hidden. With two or more, the next
        // block redraws both rows, and any entries after the second are ignored. With zero
        // entries, the rows are left as they were but the panel still opens. ArmorTipsItems needs
        // at least two elements.
        if (showArmorInfoList.Count > 0)
        {
            ArmorTipsItems[0].gameObject.SetActive(true);
            ArmorTipsItems[0].ShowExpired(showArmorInfoList[0]);
            ArmorTipsItems[1].gameObject.SetActive(false);
        }
        if (showArmorInfoList.Count > 1)
        {
            ArmorTipsItems[0].gameObject.SetActive(true);
            ArmorTipsItems[0].ShowExpired(showArmorInfoList[0]);
            ArmorTipsItems[1].gameObject.SetActive(true);
            ArmorTipsItems[1].ShowExpired(showArmorInfoList[1]);
        }
        

        gameObject.SetActive(true);
    }

    public void ShowNotEquip(List<ARMOR_SYSTEM_TYPE> notEquipInfoList)
    {
        // Rows are filled the same way as in ShowExpired, using slot types instead of armor
        // entries.
        if (notEquipInfoList.Count > 0)
        {
            ArmorTipsItems[0].gameObject.SetActive(true);
            ArmorTipsItems[0].ShowNotEquip(notEquipInfoList[0]);
            ArmorTipsItems[1].gameObject.SetActive(false);
        }
        if (notEquipInfoList.Count > 1)
        {
            ArmorTipsItems[0].gameObject.SetActive(true);
            ArmorTipsItems[0].ShowNotEquip(notEquipInfoList[0]);
            ArmorTipsItems[1].gameObject.SetActive(true);
            ArmorTipsItems[1].ShowNotEquip(notEquipInfoList[1]);
        }

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击前往装备按钮
    /// </summary>
    public void OnToArmorPanelBtnClicked()
    {
        // The popup is hidden before the state is replaced, so it does not stay open over the
        // armor screen.
        Hide();
        FFEStateManager.Instance.ReplaceState(typeof(FFEArmorSystemState));
    }

    /// <summary>
    /// 一键装备按钮
    /// </summary>
    public void OnOneKeyEquipBtnClicked()
    {
        // The popup closes before the default armor is equipped in one step through
        // ArmorDataSource.
        Hide();
        ArmorDataSource.Instance.OneKeyEquipDefault();
    }
}
