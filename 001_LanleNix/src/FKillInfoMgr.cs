/*
 * Registers itself as the HUD's kill feed manager. In PVP outside IsGetResMode, it writes each
 * kill into a free row, or recycles rows by shifting their contents.
 */
using UnityEngine;

public class FKillInfoMgr : MonoBehaviour
{
    public FKillInfo[] killInfos;
    public float duringTime = 3.0f;

	// Use this for initialization
	void Start ()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.killInfoMgr = this;
        }
	}
    
    public void SetKillInfo(FPawn killer, FPawn victim, DamageType damageType)
    {
        if (!FGlobalMiscData.Instance.IsPVPMode())
            return;

        //约定模式下，不显示击杀信息
        if (FPVPManger.Instance.IsGetResMode())
            return;

        FKillInfo info = GetAvailableKillInfo();
        if (info == null)
            return;

        info.SetKillInfo(killer, victim, damageType, duringTime); 
    }

    private FKillInfo GetAvailableKillInfo()
    {
        for (int i = 0; i < killInfos.Length; i++)
        {
            if (!killInfos[i].gameObject.activeSelf)//有非激活的(显示已消失)
                return killInfos[i];
        }

        //没有活动中的，则覆盖掉最老的
        for (int i = 1; i < killInfos.Length; i++)
        {
            // With all rows active, each row takes the next one's content (with three rows, 0←1
            // and 1←2), and the last row is returned for the new kill.
            killInfos[i - 1].SetInfo(killInfos[i]);
        }

        return killInfos[killInfos.Length - 1];

    }
}
