/*
 * Shows the equipment slot states for the unit selected in FUIActorUtil. UpdateInfo reads the
 * equipment level array and the unit level from either the main role or a lansquenet.
 * UpdateEquipInfo then sets each FUIActorWeapon's level text and index and shows one of three
 * markers, chosen by FUIActorUtil.IsEuqipCanUpLevel. The slot click handlers show a tip when the
 * lansquenet equipment upgrade system is disabled.
 */
using UnityEngine;
using protocol;
using tdrStruct;

/// <summary>
/// 佣兵的装备信息（等级，可用的装备强化道具等）
/// </summary>
public class FUIActorEquipInfo : MonoBehaviour
{
    public const int MATERIAL_WIDGET_NUM = 6;  //强化材料货用栏位

    public FUIActorWeapon[] WeaponList;

    // Use this for initialization
    void Start()
    {
        UpdateInfo();
    }

    public void UpdateInfo()
    {
        int id = FUIActorUtil.Instance.NowShowGid;
        if (StorageModule.Instance.IsMainRole(id))
        {
            FTempRoleData playerData = FRoleManager.Instance.FindSingleRoleData(id);
            // A missing record returns without touching the slots, leaving their previous state on
            // screen.
            if (playerData == null) return;
            UpdateEquipInfo(playerData.equipmentLevel, playerData.level);
        }
        else
        {
            FTempLansquenetData lansquenet = FLansquenetManager.Instance.FindLansquenetData(id);
            if (lansquenet == null) return;
            UpdateEquipInfo(lansquenet.equipmentLevel, lansquenet.level);
        }
    }

    //updateequip
    private void UpdateEquipInfo(int[] attrlist, int roleLevel)
    {
        // Slots past the end of the level array are left unchanged.
        for (int i = 0; i < WeaponList.Length; i++)
        {
            if (i < attrlist.Length)
            {
                WeaponList[i].levellabel.text = "LV." + attrlist[i].ToString();
                WeaponList[i].equipIndex = i;
                // All three markers are hidden first, so exactly one ends up visible for each
                // filled slot.
                WeaponList[i].levellabel.gameObject.SetActive(false);
                WeaponList[i].canUpLevelGO.SetActive(false);
                WeaponList[i].MaxObject.SetActive(false);
                // States 0, 3 and 4 show the upgrade marker, state 5 shows the max marker, and any
                // other value shows the plain level label. For example, state 5 keeps the LV text
                // hidden and shows MaxObject.
                int state = FUIActorUtil.Instance.IsEuqipCanUpLevel(i, attrlist[i], roleLevel);
                //能强化
                if (state == 0 || state == 3 || state == 4)
                {
                    WeaponList[i].canUpLevelGO.SetActive(true);
                }
                else if (state == 5)
                {
                    WeaponList[i].MaxObject.SetActive(true);
                }
                else
                {
                    WeaponList[i].levellabel.gameObject.SetActive(true);
                }
            }
        }
    }
    private void OnClickEquipHeadArmor()
    {
        // Each slot handler repeats this check: when access is disabled, a timed tip is shown and
        // the handler returns.
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_LansqEquipUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400021), 2, 0, 0);
            return;
        }
    }
    private void OnClickEquipHeadCloth()
    {
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_LansqEquipUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400021), 2, 0, 0);
            return;
        }
    }
    private void OnClickEquipHeadATrourser()
    {
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_LansqEquipUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400021), 2, 0, 0);
            return;
        }
    }
    private void OnClickEquipHeadShoe()
    {
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_LansqEquipUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400021), 2, 0, 0);
            return;
        }
    }
    private void OnClickEquipHeadGlove()
    {
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_LansqEquipUpgrade) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400021), 2, 0, 0);
            return;
        }
    }
}
