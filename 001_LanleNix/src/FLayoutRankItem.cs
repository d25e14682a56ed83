//-----------------------------
//@FrameLayout ----按钮UI的布局
//@FLayoutRankItem
//@date: 2015/12/3
//@desc: 移除一些UIWidget，AspectRatio等东西，快速布局
//-----------------------------
using UnityEngine;

public class FLayoutRankItem : MonoBehaviour
{
    public UIWidget rankItem;
    public UIAnchor anchorLeft;
    public UIAnchor anchorRight;

	// Use this for initialization
    void Start()
    {
        // Widens the item by half of offsetSpriteW, then runs the anchor pass now and again 0.1 s
        // later.
        if (rankItem != null)
        {
            rankItem.width += (int)(FLayoutConst.offsetSpriteW * 0.5f);
        }
        AutoResizeEnd();
        Invoke("AutoResizeEnd", 0.1f);
    }

    void AutoResizeEnd()
    {
        // Briefly enables both anchors with runOnlyOnce off, fires UICamera.onScreenResize so they
        // reposition, turns runOnlyOnce back on, and has EnableAnchor disable them 0.1 s later.
        // Both anchors must be assigned.
        if (anchorLeft == null || anchorRight == null)
        {
            return;
        }
        anchorLeft.enabled = true;
        anchorRight.enabled = true;
        
        anchorLeft.runOnlyOnce = false;
        anchorRight.runOnlyOnce = false;
        UICamera.onScreenResize.Invoke();
        anchorLeft.runOnlyOnce = true;
        anchorRight.runOnlyOnce = true;
        Invoke("EnableAnchor", 0.1f);
    }

    void EnableAnchor()
    {
        anchorLeft.enabled = false;
        anchorRight.enabled = false;
    }
}
