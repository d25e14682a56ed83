/*
 * Shows a single reward card with two children: Target, the unlit face, and Detail, the revealed
 * face. Awake shows Target and hides Detail. OnFreeClicked and OnFeeClicked swap the two faces.
 * With networking on, each first requires its cached server response and does nothing if it is
 * missing.
 */
using UnityEngine;
using protocol;

public class FShootAwardItem : MonoBehaviour
{
    /*--- target 代表未点亮的牌, detail 代表已经点亮的牌，详情界面 ---*/
    private Transform detail;
    private Transform target;
    // Use this for initialization
    void Awake()
    {
        Init();
        ShowUI(target, true);
        ShowUI(detail, false);
    }

    private void Init()
    {
        detail = transform.FindChild("Detail");
        target = transform.FindChild("Target");
    }

    /// <summary>
    /// A missing child is skipped, so a card without Target or Detail does not throw.
    /// </summary>
    private void ShowUI(Transform ui, bool yes)
    {
        if (ui == null)
        {
            return;
        }
        ui.gameObject.SetActive(yes);
    }

    public void OnFreeClicked()
    {
        if (LoginControl.NET_TOGGLE)
        {
            FTempItem ti = FTempCache.GeItemtOf(FTempItemKey.GAME_END_RSP_DATA);
            if (ti == null)
            {
                return;
            }
        }

        ShowDetail(true);
        ShowTarget(false);
    }

    public void OnFeeClicked()
    {
        // The fee check applies only when the tutorial is disabled. During the tutorial the card
        // flips without a cached response.
        if (LoginControl.NET_TOGGLE && FGlobalMiscData.TutorialDisabled)
        {
            FTempItem ti = FTempCache.GeItemtOf(FTempItemKey.GAME_RAND_RSP_DATA);
            if (ti == null)
            {
                return;
            }
        }

        ShowDetail(true);
        ShowTarget(false);
    }


    public void ShowDetail(bool yes)
    {
        ShowUI(detail, yes);
    }

    public void ShowTarget(bool yes)
    {
        ShowUI(target, yes);
    }

    public void SetDetailIcon(PropItem item)
    {
        if (item == null)
        {
            return;
        }

        if (detail == null)
        {
            return;
        }
    }
}
