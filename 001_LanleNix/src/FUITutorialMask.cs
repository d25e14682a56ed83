/*
 * Controls a tutorial mask built from two NGUI panels. PanelMask gets a clip region over the
 * highlighted area. PanelTopMask holds a glow sprite framing that area, either rectangular
 * (SpriteTopMask) or circular (SpriteTopMask2). Callers pass the edges as left, top, right, bottom
 * with y pointing up, in the mask's local space. Each setter turns them into the centre-and-size
 * Vector4 that baseClipRegion takes. SetMaskNull leaves a 1×1 region and hides the glow,
 * SetMaskFull uses the whole view, and HidePanel turns everything off.
 */
using UnityEngine;

/// <summary>
/// 带遮罩
/// </summary>
public class FUITutorialMask : MonoBehaviour
{
    [Tooltip("计算遮罩面板")]
    public UIPanel PanelMask = null;
    [Tooltip("镂空光边裁切版")]
    public UIPanel PanelTopMask = null;
    [Tooltip("镂空处的光边")]
    public UISprite SpriteTopMask = null;
    [Tooltip("镂空处的圆形光边")]
    public UISprite SpriteTopMask2 = null;

    /// <summary>
    /// 设置遮罩显示区域
    /// </summary>

    public void SetMaskRect(float left, float top, float right, float bottom, float offsetx=0f, float offsety=0f)
    {
        this.gameObject.SetActive(true);

        if (SpriteTopMask2)
        {
            SpriteTopMask2.gameObject.SetActive(false);
        }
        if (SpriteTopMask)
        {
            SpriteTopMask.gameObject.SetActive(true);
        }

        if (PanelMask)
        {
            PanelMask.gameObject.SetActive(true);

            // Abs keeps the size positive, but the centre assumes left < right and top > bottom.
            // Left 80, top 30, right 320, bottom -150 give width 240, height 180 and centre (200,
            // -60).
            float width = Mathf.Abs(right - left);
            float height = Mathf.Abs(bottom - top);
            float cx = left + width * 0.5f;
            float cy = top - height * 0.5f;
            PanelMask.baseClipRegion = new Vector4(cx, cy, width, height);

            // A zero width or height hides the glow panel and keeps only the clip region.
            if (width > 0 && height > 0)
            {
                if (PanelTopMask)
                {
                    PanelTopMask.gameObject.SetActive(true);

                    // The offsets shift only the glow panel's clip region, not PanelMask's.
                    PanelTopMask.baseClipRegion = new Vector4(cx + offsetx, cy + offsety, width, height);

                    if (SpriteTopMask)
                    {
                        SpriteTopMask.transform.localPosition = new Vector3(cx - 2f, cy + 2f, 0f);
                        // The rectangular glow is resized to 4 units larger than the hole in each
                        // direction.
                        SpriteTopMask.width = (int)width + 4;
                        SpriteTopMask.height = (int)height + 4;
                    }
                }
            }
            else if (PanelTopMask)
            {
                PanelTopMask.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 设置Mask的显示区域
    /// </summary>
    public void SetMaskCircular(float left, float top, float right, float bottom)
    {
        this.gameObject.SetActive(true);

        if (SpriteTopMask2)
        {
            SpriteTopMask2.gameObject.SetActive(true);
        }
        if (SpriteTopMask)
        {
            SpriteTopMask.gameObject.SetActive(false);
        }

        if (PanelMask)
        {
            PanelMask.gameObject.SetActive(true);

            float width = Mathf.Abs(right - left);
            float height = Mathf.Abs(bottom - top);
            float cx = left + width * 0.5f;
            float cy = top - height * 0.5f;
            PanelMask.baseClipRegion = new Vector4(cx, cy, width, height);

            if (width > 0 && height > 0)
            {
                if (PanelTopMask)
                {
                    PanelTopMask.gameObject.SetActive(true);

                    // The circular glow panel is always shifted 0.3 in x.
                    PanelTopMask.baseClipRegion = new Vector4(cx + 0.3f, cy, width, height);

                    if (SpriteTopMask2)
                    {
                        SpriteTopMask2.transform.localPosition = new Vector3(cx - 2f, cy + 2f, 0f);
                        // The circular sprite is scaled rather than resized. A 100-wide sprite
                        // around a 196-wide hole gets x scale 2.
                        float scalex = (width + 4f) / SpriteTopMask2.width;
                        float scaley = (height + 4f) / SpriteTopMask2.height;
                        SpriteTopMask2.transform.localScale = new Vector3(scalex, scaley, 1f);
                    }
                    else if (SpriteTopMask)
                    {
                        // 如果没有镂空光边图片，就不显示该光边
                        SpriteTopMask.gameObject.SetActive(false);
                    }
                }
            }
            else if (PanelTopMask)
            {
                PanelTopMask.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Keeps the mask active with a 1×1 clip region at the origin and hides the glow panel. Sprites
    /// are left as they were.
    /// </summary>
    public void SetMaskNull()
    {
        this.gameObject.SetActive(true);

        if (PanelMask)
        {
            PanelMask.gameObject.SetActive(true);
            PanelMask.baseClipRegion = new Vector4(0, 0, 1, 1);
        }
        if (PanelTopMask)
        {
            PanelTopMask.gameObject.SetActive(false);
        }
    }

    public void SetMaskFull()
    {
        // The view size needs the panel's UIRoot, so without it the code falls back to
        // SetMaskNull.
        if ((PanelMask == null) || (PanelMask.root == null))
        {
            SetMaskNull();
            return;
        }

        this.gameObject.SetActive(true);

        if (SpriteTopMask2)
        {
            SpriteTopMask2.gameObject.SetActive(false);
        }
        if (SpriteTopMask)
        {
            SpriteTopMask.gameObject.SetActive(true);
        }

        if (PanelMask)
        {
            PanelMask.gameObject.SetActive(true);

            Vector2 screen = GetViewSize(PanelMask.root);
            // The region is centred on the origin and spans the whole view.
            PanelMask.baseClipRegion = new Vector4(0, 0, screen.x, screen.y);

            if (screen.x > 0 && screen.y > 0)
            {
                if (PanelTopMask)
                {
                    PanelTopMask.gameObject.SetActive(true);
                    PanelTopMask.baseClipRegion = new Vector4(0, 0, screen.x, screen.y);

                    if (SpriteTopMask)
                    {
                        SpriteTopMask.transform.localPosition = new Vector3(-2f, 2f, 0f);
                        SpriteTopMask.width = (int)screen.x + 4;
                        SpriteTopMask.height = (int)screen.y + 4;
                    }
                }
            }
            else if (PanelTopMask)
            {
                PanelTopMask.gameObject.SetActive(false);
            }
        }
    }

    public void HidePanel()
    {
        if (PanelMask)
        {
            PanelMask.gameObject.SetActive(false);
        }
        if (PanelTopMask)
        {
            PanelTopMask.gameObject.SetActive(false);
        }
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Screen pixels times the root's pixel-size adjustment, giving the size in the root's units.
    /// For example, 1920×1080 with an adjustment of 0.5 gives 960×540.
    /// </summary>
    public Vector2 GetViewSize(UIRoot rt)
    {
        Vector2 screen = new Vector2(Screen.width, Screen.height);
        if (rt != null)
        {
            screen *= rt.GetPixelSizeAdjustment(Screen.height);
        }
        return screen;
    }
}
