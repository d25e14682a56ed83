/*
 * Handles a tap on one lansquenet equipment slot. If equipment upgrades are disabled, it shows a
 * tip for 2 seconds and stops; otherwise it fires the right-panel event and opens the equipment
 * popup for equipIndex.
 */
using UnityEngine;

public class FUIActorWeapon : MonoBehaviour
{
    public UILabel levellabel;
    public int equipIndex;


    public GameObject canUpLevelGO;
    public GameObject MaxObject;
    void Start()
    {

    }

    void OnClickEquip()
    {
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_LansqEquipUpgrade) ==
            FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(400021), 2.0f);
            return;
        }
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.EVENT_OPRIGHTPANEL, null, null);
        FFrontEndHUD.Instance.actorPanel.ShowEquipPopPanel(equipIndex,0);
    }
}
