//-----------------------------
//@FrameLayout ----按钮UI的布局
//@FLayoutBottom
//@date: 2015/12/3
//@desc: 移除一些UIWidget，AspectRatio等东西，快速布局
//-----------------------------

using UnityEngine;

/// <summary>
/// Stretches and spreads a bottom button bar over the extra screen width measured by FLayoutConst.
/// It slides the bar in from below on each enable and out again on ActionFadeOut.
/// </summary>
public class FLayoutBottom : MonoBehaviour
{
    public UISprite main;
    public UISprite team;
    public UISprite storage;
    public UISprite activeSprite;
    public UISprite bgLeft;
    public UISprite bgRight;
    public GameObject pk;
    public GameObject level;
    public GameObject chlg;

    /// <summary>
    /// posInit stays false until InitPos has moved everything. Until then OnEnable and
    /// ActionFadeOut do nothing, because toY does not yet hold the final position.
    /// </summary>
    private bool posInit = false;
    /// <summary>
    /// Resting local y of the bar after InitPos has lowered it by offsetH; the slide-in always ends
    /// here.
    /// </summary>
    private float toY = 0f;
    private TweenPosition tween;
    private TweenPosition twnPK;
    void Awake()
    {
        if (tween == null)
        {
            // The bar's own tween is added at runtime with a 0.3 s duration and kept disabled, so
            // it plays only once OnEnable or ActionFadeOut has set its path. The pk tween must
            // already exist on pk.
            tween = this.gameObject.AddComponent<TweenPosition>();
        }
        tween.duration = 0.3f;
        tween.enabled = false;

        if (pk != null)
        {
            twnPK = pk.GetComponent<TweenPosition>();
        }
        if (twnPK != null)
        {
            twnPK.enabled = false;
        }
    }

    void Start()
    {
        // Start runs after the first OnEnable, while posInit is still false, so InitPos calls
        // OnEnable itself at its end to play the first slide-in.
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
                // Slides only vertically, from 100 units below toY up to toY, keeping the current
                // x: toY = -300 gives -400 → -300.
                tween.@from.x = transform.localPosition.x;
                tween.to.x = transform.localPosition.x;
                tween.@from.y = toY - 100f;
                tween.to.y = toY;
                tween.ResetToBeginning();
                tween.enabled = true;
            }

            if (twnPK != null)
            {
                // pk rises from y 0 to 102 after a 0.3 s delay, which is once the bar's own 0.3 s
                // slide has finished.
                twnPK.@from.y = 0;
                twnPK.to.y = 102;
                twnPK.delay = 0.3f;
                twnPK.ResetToBeginning();
                twnPK.enabled = true;
            }
        }
    }

    public void ActionFadeOut()
    {
        if (posInit)
        {
            if (tween != null)
            {
                // Starts wherever the bar is now and drops it 100 units; nothing disables the
                // object. pk falls back from 102 to 0 at the same time, with no delay.
                tween.@from = transform.localPosition;
                tween.to.y = transform.localPosition.y - 100f;
                tween.ResetToBeginning();
                tween.enabled = true;
            }

            if (twnPK != null)
            {
                twnPK.@from.y = 102f;
                twnPK.to.y = 0;
                twnPK.delay = 0f;
                twnPK.ResetToBeginning();
                twnPK.enabled = true;
            }
        }
    }

    void InitPos()
    {
        // Worked with offsetW = offsetSpriteW = 100: bgLeft grows 150, bgRight 50 and each of the
        // four buttons 25. Then bgLeft moves -25, bgRight +75, main -50, activeSprite +50, team
        // -25 + 6.25 = -18.75, storage +18.75 and level +12.5. Each halving of spriteW, w and
        // expandW sets the fraction used by the calls after it, so the order of these lines
        // matters.
        float w = FLayoutConst.offsetW;
        float spriteW = FLayoutConst.offsetSpriteW;
        ChangeWidth(bgLeft, spriteW + spriteW * 0.5f);
        spriteW *= 0.5f;
        ChangeWidth(bgRight, spriteW);
        spriteW *= 0.5f;
        ChangeWidth(main, spriteW);
        ChangeWidth(team, spriteW);
        ChangeWidth(storage, spriteW);
        ChangeWidth(activeSprite, spriteW);
        w *= 0.5f;
        float expandW = w * 0.5f;
        Translate(bgLeft, -w + expandW);
        Translate(bgRight, w + expandW);
        Translate(main, -w);
        Translate(activeSprite, w);
        w *= 0.5f;
        Translate(team, -w);
        Translate(storage, w);
        expandW *= 0.5f;
        w *= 0.5f;
        Translate(level, w);
        expandW *= 0.5f;
        Translate(team, expandW);
        Translate(storage, -expandW);

        // Lowers the whole bar by offsetH and only then records toY, so the intro tween ends at
        // the lowered position.
        FLayoutConst.Translate(this.transform, 0f, -FLayoutConst.offsetH);
        toY = this.transform.localPosition.y;
        posInit = true;

        OnEnable();
    }

    private void ChangeWidth(UISprite target, float width)
    {
        if (target != null)
        {
            // The (int) cast truncates, so 12.5 adds 12; a negative offset shrinks the sprite.
            target.width += (int)width;
        }
    }

    /// <summary>
    /// Both Translate overloads skip unassigned targets and shift relative to the current local
    /// position, so every shift adds to wherever the element already is.
    /// </summary>
    private void Translate(UISprite target, float x, float y = 0)
    {
        if (target != null)
        {
            FLayoutConst.Translate(target.transform, x, y);
        }
    }

    private void Translate(GameObject target, float x, float y = 0)
    {
        if (target != null)
        {
            FLayoutConst.Translate(target.transform, x, y);
        }
    }
}
