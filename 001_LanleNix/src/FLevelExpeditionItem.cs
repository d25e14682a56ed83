/*
 * Renders one expedition level node as passed, current or locked, and passes the same indices on
 * to its reward box.
 */
using UnityEngine;

public class FLevelExpeditionItem : MonoBehaviour
{
    /// <summary>
    /// 通关文本
    /// </summary>
    public UILabel passedName;

    public UILabel currentName;

    public GameObject passed;

    public GameObject current;

    public GameObject lockFlag;


    public GameObject lockLine;

    public GameObject line;

    public FLevelExpeditionBox box;

    private FSubLevel subLevel;

    private int index = 0;


    /// <summary>
    /// A null info leaves the widget unchanged. Below curIdx is passed; equal to both indices is
    /// current; anything else is locked. Example: with curIdx 3 and curAwardIdx 2, node 3 shows
    /// locked until box 2 is claimed.
    /// </summary>
    public void SetData(FSubLevel info, int idx, int curIdx, int curAwardIdx)
    {
        if (info == null)
        {
            return;
        }

        subLevel = info;
        index = idx;

        passed.SetActive(false);
        current.SetActive(false);
        lockFlag.SetActive(false);

        // The name label is shown by default and hidden only for the current node, which uses
        // currentName instead.
        passedName.gameObject.SetActive(true);

        if (index < curIdx)
        {
            // 已通关
            passed.SetActive(true);
            passedName.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700633), index + 1);
        }
        else if (index == curIdx && index == curAwardIdx)
        {
            // 当前关卡
            current.SetActive(true);
            currentName.text = string.Format(FTableMgr.Instance.GetPopMsgStr(280), index + 1);
            passedName.gameObject.SetActive(false);
        }
        else
        {
            // 锁定状态
            passedName.text = string.Format(FTableMgr.Instance.GetPopMsgStr(280), index + 1);
            lockFlag.SetActive(true);
        }

        // Both optional lines follow the lock flag.
        if (line)
        {
            line.SetActive(!lockFlag.activeSelf);
        }

        if (lockLine)
        {
            lockLine.SetActive(lockFlag.activeSelf);
        }

        box.SetData(index, curIdx, curAwardIdx);
    }
}
