//-----------------------------
//@FrameLayout ----按钮UI的布局
//@FLayoutConst
//@date: 2015/12/3
//@desc: 移除一些UIWidget，AspectRatio等东西，快速布局
//-----------------------------

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the screen-fit offsets every FLayout script reads, plus shared helpers to shift and grow
/// UI elements. It also runs a frame-count callback queue driven by this component's Update.
/// </summary>
public class FLayoutConst : MonoBehaviour
{
    [HideInInspector]
    public const float offsetScale = 0.5f;
    /// <summary>
    /// These are static so every layout script reads the same values. They stay 0 until Awake runs,
    /// and a script whose Start or InitPos runs earlier moves and resizes nothing.
    /// </summary>
    [HideInInspector]
    public static float offsetW = 0;
    [HideInInspector]
    public static float offsetH = 0;
    [HideInInspector]
    public static float offsetSpriteW = 0;

    void Awake()
    {
        // offsetSpriteW is half of how far UIRoot.GetAjustWidth exceeds manualWidth: 1336 against
        // 1136 gives 100. offsetH is half the extra UI height: manualHeight 640 and manualWidth
        // 1136 on a 1136×852 screen give max(0.751, 1) × 852 = 852, then (852 - 640) / 2 = 106.
        offsetSpriteW = (UIRoot.GetAjustWidth() - UIRoot.manualWidth) * 0.5f;
        offsetW = offsetSpriteW;
        offsetH = Mathf.Max(UIRoot.manualHeight / (float)Screen.height, UIRoot.manualWidth / (float)Screen.width) * Screen.height;
        offsetH = (offsetH - UIRoot.manualHeight) * 0.5f;
    }

    public static void Translate(Transform t, float x, float y)
    {
        Vector3 pos = t.localPosition;
        pos.x += x;
        pos.y += y;
        t.localPosition = pos;
    }

    public static void ExpandSize(UIPanel panel, float width, float height)
    {
        if (panel == null)
        {
            return;
        }
        // NGUI keeps the clip size in z (width) and w (height), and the centre in x and y is left
        // alone, so the region grows equally on both sides.
        Vector4 cliRegion = panel.baseClipRegion;
        cliRegion.z += width;
        cliRegion.w += height;
        panel.baseClipRegion = cliRegion;
    }

    public static void ExpandSize(UIWidget widget, float width, float height)
    {
        if (widget == null)
        {
            return;
        }
        // Both sizes are truncated to int before being added.
        widget.width += (int)width;
        widget.height += (int)height;
    }

    [HideInInspector]
    public delegate void EventHandler();
    private class FFrameTimer
    {
        public EventHandler handler = null;
        public int frameTimer = 0;
        public FFrameTimer(int frameTimer, EventHandler handler)
        {
            this.frameTimer = frameTimer;
            this.handler = handler;
        }
    }
    /// <summary>
    /// The list is static, so it is shared by all instances; with no FLayoutConst in the scene,
    /// nothing ever fires.
    /// </summary>
    private static List<FFrameTimer> listTimer = new List<FFrameTimer>();
    void Update()
    {
        // Each entry counts down once per Update and fires when it reaches 0 or below:
        // FrameInvote(2, h) fires on the third Update after it was added, and 0 fires on the next
        // one. After a fired entry is removed the index is not advanced, since RemoveAt shifts the
        // following entry into slot i. Count is re-read on every loop, so entries added by a
        // handler are reached in the same pass.
        int i = 0;
        while (i < listTimer.Count)
        {
            FFrameTimer trigger = listTimer[i];
            if (trigger != null)
            {
                if (trigger.frameTimer <= 0)
                {
                    if (trigger != null)
                    {
                        trigger.handler();
                    }
                    listTimer.RemoveAt(i);
                    continue;
                }
                else
                {
                    --trigger.frameTimer;
                }
            }
            ++i;
        }
    }

    public static void FrameInvote(int frameTimer, EventHandler handler)
    {
        listTimer.Add(new FFrameTimer(frameTimer, handler));
    }
}
