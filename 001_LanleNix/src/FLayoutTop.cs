//-----------------------------
//@FrameLayout ----按钮UI的布局
//@FLayoutTop
//@date: 2015/12/3
//@desc: 移除一些UIWidget，AspectRatio等东西，快速布局
//-----------------------------
using UnityEngine;

/// <summary>
/// Stretches the top bar (backgrounds, power, gold, diamond, network state) over the extra screen
/// width and raises it by offsetH. It then drops the bar in from above on each enable, using
/// unscaled time.
/// </summary>
public class FLayoutTop : MonoBehaviour
{
    public UISprite bgLeft;
    public UISprite bgMid;
    public UISprite bgRight;
    public UISprite power;
    public UISprite gold;
    public UISprite diamond;
    public Transform netState;

    private bool posInit = false;
    private float toY = 0f;
    private TweenPosition tween;

	void Awake()
    {
        if (tween == null)
            tween = this.gameObject.AddComponent<TweenPosition>();
        tween.duration = 0.3f;
        // ignoreTimeScale makes the tween run on real time, so it still plays while Time.timeScale
        // is 0.
        tween.ignoreTimeScale = true;
        tween.enabled = false;
    }

    void Start()
    {
        if (!posInit)
        {
            InitPos();
        }
    }

    void OnEnable()
    {
        if (posInit)
        {
            if (tween != null)
            {
                tween.from.x = transform.localPosition.x;
                tween.to.x = transform.localPosition.x;
                // Drops from 80 units above toY down to toY over 0.3 s, keeping x unchanged.
                tween.from.y = toY + 80f;
                tween.to.y = toY;
                tween.ignoreTimeScale = true;
                tween.ResetToBeginning();
                tween.enabled = true;
            }
        }
    }

    //UI过度动画:淡出
    public void ActionFadeOut()
    {
        if (posInit)
        {
            if (tween != null)
            {
                // Raises the bar 80 units from where it is now. It also hides the HUD's
                // btnActiveExpand, but only when Instance, _leftTopPanel and
                // leftTopPanel.btnActiveExpand all test true.
                tween.from = transform.localPosition;
                tween.to.y = transform.localPosition.y + 80f;
                tween.ignoreTimeScale = true;
                tween.ResetToBeginning();
                tween.enabled = true;
            }

            if (FFrontEndHUD.Instance
                && FFrontEndHUD.Instance._leftTopPanel
                && FFrontEndHUD.Instance.leftTopPanel.btnActiveExpand)
            {
                FFrontEndHUD.Instance.leftTopPanel.btnActiveExpand.gameObject.SetActive(false);
            }
        }
    }

    private void InitPos()
    {
        // Nothing here is null-checked: every sprite and netState must be assigned, and power,
        // gold and diamond each need at least two children. With offsetW = offsetSpriteW = 100,
        // bgMid and bgRight grow 100 and the three counters 50. Then bgLeft moves -100, bgMid and
        // power -50, bgRight +50, netState +100, diamond +75 and gold +12.5; each counter's child
        // 1 moves +25 and child 0 -12.5.
        float w = FLayoutConst.offsetW;
        float spriteW = FLayoutConst.offsetSpriteW;
        bgMid.width += (int)spriteW;
        bgRight.width += (int)spriteW;
        spriteW *= 0.5f;   
        power.width += (int)spriteW;
        gold.width += (int)spriteW;
        diamond.width += (int)spriteW;

        FLayoutConst.Translate(bgLeft.transform, -w, 0f);
        
        w *= 0.5f;
        FLayoutConst.Translate(bgMid.transform, -w, 0f);
        FLayoutConst.Translate(bgRight.transform, w, 0f);
        FLayoutConst.Translate(power.transform, -w, 0f);
        FLayoutConst.Translate(netState, w * 2, 0f);

        float spriteW2 = w * 0.5f;

        FLayoutConst.Translate(diamond.transform, w + spriteW2, 0f);
        FLayoutConst.Translate(power.transform.GetChild(1), spriteW2, 0f);
        FLayoutConst.Translate(gold.transform.GetChild(1), spriteW2, 0f);
        FLayoutConst.Translate(diamond.transform.GetChild(1), spriteW2, 0f);

        spriteW2 *= 0.5f;
        FLayoutConst.Translate(gold.transform, spriteW2, 0f);
        FLayoutConst.Translate(power.transform.GetChild(0), -spriteW2, 0f);
        FLayoutConst.Translate(gold.transform.GetChild(0), -spriteW2, 0f);
        FLayoutConst.Translate(diamond.transform.GetChild(0), -spriteW2, 0f);

        // The bar is raised by offsetH before toY is recorded, so the drop-in ends at the raised
        // position. OnEnable is then called because the first real enable ran before this.
        FLayoutConst.Translate(this.transform, 0f, FLayoutConst.offsetH);

        toY = this.transform.localPosition.y;

        posInit = true;

        OnEnable();
    }	
}
