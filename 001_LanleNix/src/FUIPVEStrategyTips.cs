/*
 * Strategy tip popup for the current team PvE level. Each time it is enabled, it reads the current
 * sub-level id and bot level index, titles the popup with message 700433 formatted with the
 * 1-based level, and looks up the strategy record keyed by their sum, turning each ';' into a line
 * break. It returns without updating when the game manager or the bot manager is missing.
 */
using UnityEngine;

public class FUIPVEStrategyTips : MonoBehaviour 
{
    // 标题
    public UILabel titleLabel;
    // 阵容策略描述
    public UILabel descLabel;
    // 关闭
    public GameObject closeObj;

    void Awake()
    {
        if (closeObj)
        {
            UIEventListener.Get(closeObj).onClick = CloseOnClick;
        }
    }

    void OnEnable()
    {
        if (FGameManager.Instance == null)
        {
            return;
        }

        if (FGameManager.Instance.TeamPVEBotMgr == null)
        {
            return;
        }

        int mapId = FSectionMgr.Instance.GetCurSublevel();
        int npcLevel = FGameManager.Instance.TeamPVEBotMgr.GetCurLevelIndex();

        if (titleLabel)
        {
            titleLabel.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700433), (npcLevel + 1));
        }
        
        if (descLabel)
        {
            // The record key is sub-level id plus level index, e.g. 1000 and 2 give 1002; a
            // missing record leaves the previous text in place.
            tdrStruct.ResPVELevelStrategyCfg record = FTableMgr.Instance.resPVELevelStrategyCfg.FindRecord(mapId + npcLevel);
            if (record != null)
            {
                string desc = FTableMgr.BytesToString(ref record.szContent);
                desc = desc.Replace(";", "\n");
                descLabel.text = desc;
            }
        }
    }

    /// 关闭
    public void CloseOnClick(GameObject btn)
    {
        this.gameObject.SetActive(false);
    }
}
