/*
 * Shows one reward chest on the expedition map and handles taps on it. SetData picks from four
 * texture paths read in Awake: indices 2, 5, 8 and so on use the Shop_JinBX pair and the others
 * the Shop_YinBX pair, with the opened variant once the index is below the claimed-award index.
 * Tapping the next box to claim, once its level is passed, sends a claim request; any other tap
 * opens the detail popup.
 */
using UnityEngine;

public class FLevelExpeditionBox : MonoBehaviour
{
    public UITexture boxIcon;
    public GameObject lockLine;
    public GameObject line;

    /// <summary>
    /// Set by SetData; OnBoxClick compares it with the manager's live indices, not with the values
    /// SetData received.
    /// </summary>
    private int index = 0;

    string iconPath1 = string.Empty;
    string iconPath2 = string.Empty;
    string iconPath3 = string.Empty;
    string iconPath4 = string.Empty;

    void Awake()
    {
        iconPath1 = FDefaultValues.Instance.GetString("Shop_JinBX");
        iconPath2 = FDefaultValues.Instance.GetString("Shop_JinBXOpen");
        iconPath3 = FDefaultValues.Instance.GetString("Shop_YinBX");
        iconPath4 = FDefaultValues.Instance.GetString("Shop_YinBXOpen");
    }

    public void SetData(int idx, int curIdx, int curAwardIdx)
    {
        index = idx;
        if ((idx + 1) % 3 == 0)
        {
            if (idx < curAwardIdx)
            {
                FResourceMgr.Instance.LoadTexture(boxIcon, iconPath2);
            }
            else
            {
                FResourceMgr.Instance.LoadTexture(boxIcon, iconPath1);
            }
        }
        else
        {
            if (idx < curAwardIdx)
            {
                FResourceMgr.Instance.LoadTexture(boxIcon, iconPath4);
            }
            else
            {
                FResourceMgr.Instance.LoadTexture(boxIcon, iconPath3);
            }
        }

        if (line)
        {
            // The connector line shows once the level or the box at this index is passed; lockLine
            // shows its inverse when both are assigned.
            line.SetActive(idx < curAwardIdx || idx < curIdx);
        }

        if (lockLine && line)
        {
            lockLine.SetActive(!line.activeSelf);
        }
    }

    /// <summary>
    /// 领取奖励或显示领取奖励界面
    /// </summary>
    public void OnBoxClick()
    {
        if (index == FGameRoot.Instance.expeditionMgr.curAwardIdx && index < FGameRoot.Instance.expeditionMgr.curExpeditionIdx)
        {
            // The claim request takes a 1-based number, e.g. box index 2 sends 3.
            FGameRoot.Instance.expeditionMgr.HandleCrusadeGetAwardReq((index + 1));
        }
        else if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._levelExpedition != null)
        {
            FFrontEndHUD.Instance._levelExpedition.ShowAwardDetail(index);
        }
    }
}
