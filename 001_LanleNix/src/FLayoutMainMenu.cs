//-----------------------------
//@FrameLayout ----按钮UI的布局
//@FLayoutMainMenu
//@date: 2015/12/3
//@desc: 移除一些UIWidget，AspectRatio等东西，快速布局
//-----------------------------
using UnityEngine;

/// <summary>
/// Places the main-menu ranking panel just past the left edge of the adjusted width, and slides it
/// out and back by its own width on click. It also slides player info in from the right on each
/// enable.
/// </summary>
public class FLayoutMainMenu : MonoBehaviour
{
    public GameObject playerInfo;
    public UIWidget ranking;
    public GameObject btnShop;
    public GameObject squaddieLeft;
    public GameObject SquaddieRight;
    public UISprite imgRankBg;
    public UIPanel svPanel;
    private TweenPosition tweenRank;  
    private TweenPosition tweenRole;
    private TweenPosition tweenLeftLans;
    private TweenPosition tweenRightLans;

    private bool posInit = false;
    /// <summary>
    /// toX1 is the ranking's collapsed x set by InitPos; toX2 is the player info's laid-out x,
    /// where its intro tween ends.
    /// </summary>
    private float toX1 = 0f;
    private float toX2 = 0f;
    private bool mCurExpand = false;
    /// <summary>
    /// Blocks ranking clicks from the start of a ranking tween until OnCallFinish clears it.
    /// </summary>
    private bool mRankMoving = false;

    void Awake()
    {
        if (ranking != null)
        {
            tweenRank = ranking.GetComponent<TweenPosition>();
        }
        if (tweenRank != null)
        {
            tweenRank.enabled = false;
            // The rank tween reports completion through eventReceiver and callWhenFinished, which
            // reach OnCallFinish on this object by name; renaming that method would leave
            // mRankMoving stuck at true.
            tweenRank.eventReceiver =  this.gameObject;
            tweenRank.callWhenFinished = "OnCallFinish";
        }

        if(playerInfo != null)
        {
            tweenRole = playerInfo.GetComponent<TweenPosition>();
        }
        if(tweenRole != null)
        {
            tweenRole.enabled = false;
        }
        if (squaddieLeft != null)
        {
            tweenLeftLans = squaddieLeft.GetComponent<TweenPosition>();
        }
        if (tweenLeftLans != null)
        {
            tweenLeftLans.enabled = false;
        }
        if (SquaddieRight != null)
        {
            tweenRightLans = SquaddieRight.GetComponent<TweenPosition>();
        }
        if (tweenRightLans != null)
        {
            tweenRightLans.enabled = false;
        }

    }

    void Start()
    {
        if (!posInit)
        {
            InitPos();
        }
    }

    /// <summary>
    /// Reactivates the ranking, which OnDisable hid, and slides player info from 800 units right of
    /// toX2 back to toX2 after a 0.4 s delay. The first enable comes before Start, so InitPos calls
    /// this again.
    /// </summary>
    void OnEnable()
    {
        if (posInit)
        {
            if (ranking != null)
            {
                ranking.gameObject.SetActive(true);
            }
            if (playerInfo != null)
            {
                OnTweenPositionX(tweenRole, playerInfo.transform, toX2, 800f);
            }
            if (tweenRole != null)
            {
                tweenRole.delay = 0.4f;
            }
        }
    }

    public void ActionFadeOut()
    {
        if (posInit)
        {
            // Plays the player-info intro backwards, carrying it out to toX2 + 800. The swapped
            // endpoints are rewritten on the next OnEnable.
            TweenPlayReverse(tweenRole, 0f);
        }
    }

    void OnDisable()
    {
        ranking.gameObject.SetActive(false);
    }

    void InitPos()
    {
        if (ranking)
        {
            // Sets the ranking's x to minus half the adjusted width minus half its own width:
            // adjusted width 1336 and ranking width 300 give -668 - 150 = -818. Only x changes.
            float dstW = UIRoot.GetAjustWidth() * -0.5f - ranking.width * 0.5f;
            Vector3 pos = ranking.transform.localPosition;
            pos.x = dstW;
            ranking.transform.localPosition = pos;
        }
        if (ranking != null)
        {
            toX1 = ranking.transform.localPosition.x;
        }
        if (playerInfo != null)
        {
            toX2 = playerInfo.transform.localPosition.x;
        }

        posInit = true;

        OnEnable();
    }

    /// <summary>
    /// Sets a horizontal tween from toX + offsetX to toX at the transform's current y, then rewinds
    /// and starts it. OnTweenPositionY below does the same on the y axis.
    /// </summary>
    private void OnTweenPositionX(TweenPosition tween, Transform tran, float toX, float offsetX)
    {
        if (tween != null)
        {
            tween.@from.x = toX + offsetX;
            tween.to.x = toX;
            tween.@from.y = tran.localPosition.y;
            tween.to.y = tran.localPosition.y;
            tween.ResetToBeginning();
            tween.enabled = true;
        }
    }

    private void OnTweenPositionY(TweenPosition tween, Transform tran, float toY, float offsetY)
    {
        if (tween != null)
        {
            tween.@from.y = toY + offsetY;
            tween.to.y = toY;
            tween.@from.x = tran.localPosition.x;
            tween.to.x = tran.localPosition.x;
            tween.ResetToBeginning();
            tween.enabled = true;
        }
    }

    /// <summary>
    /// Rewinds first, then swaps from and to, so the tween plays its last configured path backwards
    /// from the start.
    /// </summary>
    private void TweenPlayReverse(TweenPosition tween, float delay = 0f)
    {
        if (tween)
        {
            tween.ResetToBeginning();
            Vector3 pos = tween.@from;
            tween.@from = tween.to;
            tween.to = pos;
            tween.delay = delay;
            tween.enabled = true;
        }
    }

    private void OnCallFinish()
    {
        // Switching off and on makes Unity run OnDisable and OnEnable for the ranking object's
        // components before clicks are accepted again.
        ranking.gameObject.SetActive(false);
        ranking.gameObject.SetActive(true);
        mRankMoving = false;
    }

    public void OnClickExpandRank()
    {
        if (mRankMoving)
        {
            return;
        }
        // Expanding slides from toX1 right by the panel's width (-818 → -518 in the example
        // above). Collapsing reverses that expand path back to toX1. Clicks alternate, so every
        // reverse follows an expand that set the path explicitly.
        mCurExpand = !mCurExpand;
        if (mCurExpand)
        {
            tweenRank.from.x = toX1;
            tweenRank.to.x = toX1 + ranking.width;
            tweenRank.ResetToBeginning();
            tweenRank.enabled = true;
        }
        else
        {
            TweenPlayReverse(tweenRank);
        }

        mRankMoving = true;
    }
}
