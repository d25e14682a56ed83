/*
 * Shows one of several operation-scheme objects and records the choice. Start registers this
 * selector on the player HUD and applies the saved CurOperateID. OnChangeOperate hides the current
 * object, activates the requested one if it has an FPSTouchOperate, saves a changed choice and
 * fires a sync event.
 */
using UnityEngine;

public class FPSOperateSelector : MonoBehaviour 
{
    public GameObject[] operatings;
    public int curOperIdx = -1;

	// Use this for initialization
	void Start () 
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.operateSeletor = this;
        }
        OnChangeOperate(FGlobalMiscData.Instance.CurOperateID);
	}
	
    /// <summary>
    /// Changes the operate.
    /// </summary>
    /// <description>
    /// upper table's idx = operating's idx
    /// </description>
    /// <param name="idx">Index.</param>
	public void OnChangeOperate(int idx)
	{
        if (curOperIdx >= 0 && curOperIdx < operatings.Length)
        {
            if (operatings[curOperIdx] != null)
            {
                operatings[curOperIdx].SetActive(false);
            }
        }

        // Out-of-range indexes fall back to 0, so 5 with three entries selects 0; an empty array
        // then throws on the read below.
        idx = (idx < 0 || idx >= operatings.Length) ? 0 : idx;
        if (operatings[idx] != null)
        {
            FPSTouchOperate oper = operatings[idx].GetComponent<FPSTouchOperate>();
            if (oper != null)
            {
                operatings[idx].SetActive(true);
                curOperIdx = idx;

                oper.ChangeActive();
                // Uploads settings only when the choice differs from the stored one.
                if (FGlobalMiscData.Instance.CurOperateID != idx)
                {
                    FGlobalMiscData.Instance.CurOperateID = idx;
                    FGlobalMiscData.Instance.UploadUserSetting();
                }

                FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.Event_FreeMove_OpreationChange, null, null);
            }
            else
            {
                FFileLogger.Log("[Error]OnChangeOperate, Not has FPSTouchOperate compent, idx=" + idx);
            }
        }
        else
        {
            FFileLogger.Log("[Error]this.operatings[idx] == null, idx:" + idx);
        }
	}

    [ContextMenu("debug")]
    public void debug()
    {
        // Steps to the next scheme and wraps: 2 of 3 goes to 0, and -1 goes to 0.
        int idx = (curOperIdx + 1) % operatings.Length;
        OnChangeOperate(idx);
    }
}
