/*
 * Shows a captured screenshot with share buttons for the player's login platform, and passes
 * button clicks to the share manager. Show takes the texture and its screen rect, fits the texture
 * over that rect and hides every button. Update then waits cutTime before BeginAni shrinks and
 * raises the image, and when the scale tween finishes it calls ShowButton to reveal the buttons.
 * Clicks are gated by a cooldown that Update counts down, and each click records onClickState on
 * the share manager. When the share callback event arrives, the handler copies the manager's
 * disabled flags back, redraws the buttons and tells the owning share panel that the clicked
 * target is done.
 */
using System;
using protocol;
using UnityEngine;

public class FShareInterfacePanel : MonoBehaviour, IEventListener
{
    public UITexture mainTexture;
    public UISprite texborder;

    public GameObject shareToWXFriendBtn;
    public GameObject shareToWXSpaceBtn;
    public GameObject shareToQQFriendBtn;
    public GameObject shareToQQSpaceBtn;

    public GameObject shareToWXFriendGray;
    public GameObject shareToWXSpaceGray;
    public GameObject shareToQQFriendGray;
    public GameObject shareToQQSpaceGray;

    public GameObject closeBtn;

    public UILabel shareTips;

    /// <summary>
    /// Delay in seconds, counted in Update with RealTime.deltaTime, between Show and the start of
    /// the shrink animation.
    /// </summary>
    public float cutTime = 0.001f;
    /// <summary>
    /// Duration of the scale tween; the position tween runs 0.1 seconds shorter.
    /// </summary>
    public float scaleTime = 0.22f;

    /// <summary>
    /// Time accumulated toward cutTime; RefreshData resets it to zero on each Show.
    /// </summary>
    private float interTime;
    /// <summary>
    /// True from RefreshData until BeginAni runs; while it is false, Update skips the animation
    /// timer.
    /// </summary>
    private bool isAction;
    /// <summary>
    /// Set by every click handler and cleared by Update after cdTime, so a second click within that
    /// window is ignored.
    /// </summary>
    private bool isShareCD;
    private float interCDTime;

    /// <summary>
    /// Target uniform scale for the image at the end of BeginAni; Show overwrites it with its
    /// argument.
    /// </summary>
    private float scaleFactor = 0.85f;

    /// <summary>
    /// Share cooldown length in seconds.
    /// </summary>
    private float cdTime = 2f;

    /// <summary>
    /// Panel passed to Show that receives ShareFriendDone or ShareSpaceDone; it may be null, in
    /// which case no done call is made.
    /// </summary>
    private FSharePanelBase sharePanel;

    public delegate void VoidCallback();

    /// <summary>
    /// Local copies of the manager's disabled flags, taken in RefreshData and on each share
    /// callback event; RefreshButton reads these copies rather than the manager's fields.
    /// </summary>
    private bool isDisabledFriend = false;
    private bool isDisabledSpace = false;


    /// <summary>
    /// Registers this panel with the front-end HUD and the player HUD when those exist, subscribes
    /// to the share callback event, wires the click handlers, and starts hidden until Show is
    /// called.
    /// </summary>
    private void Awake()
    {
        if(FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.shareInterfacePanel = this;
        }

        if(FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.shareInterface = this;
        }

        AttachEvent();

        shareToQQFriendBtn = new GameObject();
        shareToWXSpaceBtn= new GameObject();
        shareToQQFriendGray= new GameObject();
        shareToWXSpaceGray= new GameObject();

        // Of the click handlers, only these two share handlers are attached here: the WX friend
        // button runs ClickShareToGasFriend and the QQ space button runs ClickShareToFBWall.
        UIEventListener.Get(shareToWXFriendBtn).onClick = ClickShareToGasFriend;
        UIEventListener.Get(shareToQQSpaceBtn).onClick = ClickShareToFBWall;
        UIEventListener.Get(closeBtn).onClick = ClickClose;

        // Deactivated last, after the event subscription is made, so the panel stays subscribed
        // while hidden; OnFireEvent ignores events until Show activates it.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Undoes what Awake registered and resets the manager's panel state. The texture reference is
    /// released here, but unlike Hide the texture is not destroyed.
    /// </summary>
    void OnDestroy()
    {
        DetachEvent();

        FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.NULL;
        FShareManager.Instance.EmptyDelegate();

        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.shareInterfacePanel = null;
        }

        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.shareInterface = null;
        }

        if (mainTexture.mainTexture != null)
        {
            mainTexture.mainTexture = null;
            FGameRoot.UnloadUnusedAssets();
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Share cooldown. With frames of 0.8 s: 0.8, then 1.6, then 2.4 reaches cdTime (2), which
        // clears the flag and resets the timer. The else branch clears a timer that is already at
        // or past cdTime.
        if (isShareCD)
        {
            if (interCDTime < cdTime)
            {
                interCDTime += RealTime.deltaTime;
                if (interCDTime >= cdTime)
                {
                    isShareCD = false;
                    interCDTime = 0f;
                }
            }
            else
            {
                interCDTime = 0f;
                isShareCD = false;
            }
        }

        // Everything below runs only between RefreshData and the frame in which BeginAni fires.
        if (!isAction)
        {
            return;
        }

        // RefreshData resets interTime to 0, so BeginAni runs once per Show, on the first frame
        // whose accumulated time reaches cutTime.
        if (interTime < cutTime)
        {
            interTime += RealTime.deltaTime;
            if (interTime >= cutTime)
            {
                BeginAni();
            }
        }

        // Still runs in the frame where BeginAni clears isAction, because that flag is only
        // checked at the top of Update.
        if (MSDK.Instance.loginRetInfo.platform == PlatformType.QQ)
        {
            shareToWXFriendBtn.SetActive(false);
        }


    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.E_OnShareCallBackEvent);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.E_OnShareCallBackEvent);
    }

    /// <summary>
    /// Handles only the share callback event, and only while the panel is active. It always returns
    /// false.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (!gameObject.activeSelf)
        {
            return false;
        }

        switch (key)
        {
            case FEventDefine.E_OnShareCallBackEvent:
                if (FShareManager.Instance != null)
                {
                    // The flags are copied before RefreshButton because that method reads the
                    // local copies.
                    isDisabledFriend = FShareManager.Instance.isDisabledFriend;
                    isDisabledSpace = FShareManager.Instance.isDisabledSpace;
                    RefreshButton();
                    // A done notice is sent only when the target the player last clicked has
                    // become disabled. For example, with onClickState FRIEND and isDisabledFriend
                    // true, ShareFriendDone is called; with SPACE but only the friend flag set,
                    // nothing is called.
                    if (sharePanel != null)
                    {
                        if (FShareManager.Instance.onClickState == FShareManager.ONCLICKSTATE.FRIEND)
                        {
                            if (FShareManager.Instance.isDisabledFriend)
                            {
                                sharePanel.ShareFriendDone();
                            }
                        }
                        if (FShareManager.Instance.onClickState == FShareManager.ONCLICKSTATE.SPACE)
                        {
                            if (FShareManager.Instance.isDisabledSpace)
                            {
                                sharePanel.ShareSpaceDone();
                            }
                        }
                    }
                }
                break;
            default:
                break;
        }

        return false;
    }

    /// <summary>
    /// Every event key gets the same priority, 0.
    /// </summary>
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public void ClickClose(GameObject btn)
    {
        Hide();
    }

    /// <summary>
    /// Clears the manager's click and panel state, then hides. The panel owns the texture given to
    /// Show, so the texture is destroyed here and assets are unloaded.
    /// </summary>
    public void Hide()
    {
        FShareManager.Instance.onClickState = FShareManager.ONCLICKSTATE.NULL;
        FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.NULL;
        FShareManager.Instance.EmptyDelegate();

        gameObject.SetActive(false);

        //panel closed ,on close texture destroyed
        if (mainTexture.mainTexture != null)
        {
            Destroy(mainTexture.mainTexture);
            mainTexture.mainTexture = null;
            FGameRoot.UnloadUnusedAssets();
        }
    }

    /// <summary>
    /// A null texture returns before any state changes, so the panel keeps whatever it showed
    /// before. When isResetShareData is true, the manager's disabled flags are cleared before
    /// RefreshData copies them, which re-enables both share targets.
    /// </summary>
    public void Show(Texture2D tex, Rect rect, float scaleFactor = 0.85f, FSharePanelBase sharePanel = null, bool isResetShareData = false)
    {
        FFileLogger.Log("---FShareInterfacePanel.show:");
        if (null == tex)
        {
            return;
        }

        this.scaleFactor = scaleFactor;
        this.sharePanel = sharePanel;

        // The panel is activated before SetShareDelegate and the refreshes run.
        gameObject.SetActive(true);

        FShareManager.Instance.SetShareDelegate();

        if (isResetShareData)
        {
            FShareManager.Instance.isDisabledFriend = false;
            FShareManager.Instance.isDisabledSpace = false;
        }
        RefreshShareAward();
        RefreshData(tex, rect);
        // RefreshShow hides every button. They stay hidden until the animation started in Update
        // finishes and ShowButton runs.
        RefreshShow();
    }

    /// <summary>
    /// The tip stays hidden unless an activity is active. The activity for the current panel state
    /// is checked first and, failing that, the activity with id 0. Each branch uses its own pop
    /// message for Weixin and for QQ.
    /// </summary>
    private void RefreshShareAward()
    {
        if (shareTips)
        {
            shareTips.gameObject.SetActive(false);
            //活动
            if (FShareManager.Instance.CheckActiveState((int)FShareManager.currentPanel))
            {
                var argInfo = FShareManager.Instance.GetActivityInfo((int)FShareManager.currentPanel);
                // With no activity info, the tip stays hidden.
                if (argInfo == null)
                {
                    return;
                }

                string awardStr = FShareManager.Instance.GetAwardString(argInfo);
                shareTips.gameObject.SetActive(true);
                // On any other platform the tip is shown but its text is left as it was.
                if (MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
                {
                    shareTips.text = String.Format(FTableMgr.Instance.GetPopMsgStr(700415), argInfo.iCon2, awardStr);
                }
                else if (MSDK.Instance.loginRetInfo.platform == PlatformType.QQ)
                {
                    shareTips.text = String.Format(FTableMgr.Instance.GetPopMsgStr(700416), argInfo.iCon2, awardStr);
                }
            }
            else if (FShareManager.Instance.CheckActiveState(0))
            {
                // Fallback when the current panel's activity is not active. It uses activity 0 and
                // a different pair of messages.
                var argInfo = FShareManager.Instance.GetActivityInfo(0);
                if (argInfo == null)
                {
                    return;
                }

                string awardStr = FShareManager.Instance.GetAwardString(argInfo);
                shareTips.gameObject.SetActive(true);
                if (MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
                {
                    shareTips.text = String.Format(FTableMgr.Instance.GetPopMsgStr(700413), argInfo.iCon2, awardStr);
                }
                else if (MSDK.Instance.loginRetInfo.platform == PlatformType.QQ)
                {
                    shareTips.text = String.Format(FTableMgr.Instance.GetPopMsgStr(700414), argInfo.iCon2, awardStr);
                }
            }

        }
    }

    /// <summary>
    /// data refresh
    /// </summary>
    /// <param name="tex"></param>
    /// 
    void RefreshData(Texture2D tex, Rect rect)
    {
        // Arms the Update timer and clears any running cooldown, so a new Show can be clicked at
        // once.
        isAction = true;
        interTime = 0f;
        isShareCD = false;
        interCDTime = 0f;
        isDisabledFriend = FShareManager.Instance.isDisabledFriend;
        isDisabledSpace = FShareManager.Instance.isDisabledSpace;

        // Clearing the click state keeps an earlier click from triggering a done notice for this
        // image.
        FShareManager.Instance.onClickState = FShareManager.ONCLICKSTATE.NULL;

        //to ensure no texture leaked.
        if (mainTexture.mainTexture != null)
        {
            // Only the reference to the previous texture is dropped here; UnloadUnusedAssets is
            // then asked to free unreferenced assets.
            mainTexture.mainTexture = null;
            FGameRoot.UnloadUnusedAssets();
        }

        mainTexture.mainTexture = tex;
        // Scale is reset before AdjustTexture because GetWorldScale multiplies in this transform's
        // scale. A scale left over from an earlier tween would otherwise shrink or enlarge the
        // computed size.
        mainTexture.gameObject.transform.localScale = Vector3.one;

        // The texture needs its final scale of one before its size is computed from the rect.
        AdjustTexture(rect);

        FDebug.Log("----mainTexture.width:" + mainTexture.width);
        FDebug.Log("----mainTexture.height:" + mainTexture.height);

        FFileLogger.Log("---FShareInterfacePanel.AfterRefreshData:");
    }

    /// <summary>
    /// Converts the screen rect into UI-camera world space, centres the texture on it keeping its
    /// own z, and sets its pixel size so that it spans the rect.
    /// </summary>
    void AdjustTexture(Rect rect)
    {
        Vector3 bottomLeft = new Vector3(rect.x, rect.y, 0);
        Vector3 topRight = new Vector3(rect.x + rect.width, rect.y + rect.height, 0);
        Vector3 bottomLeftWord = UICamera.mainCamera.ScreenToWorldPoint(bottomLeft);
        Vector3 topRightWord = UICamera.mainCamera.ScreenToWorldPoint(topRight);

        // Centre of the two converted corners; z is left unchanged.
        mainTexture.transform.position = new Vector3((topRightWord.x + bottomLeftWord.x) / 2,
            (topRightWord.y + bottomLeftWord.y) / 2, mainTexture.transform.position.z);


        //scale update
        Vector3 worldScale = GetWorldScale(mainTexture.transform);
        //texture wide height update
        mainTexture.width = (int)((topRightWord.x - bottomLeftWord.x) / worldScale.x);
        // World span divided by the accumulated scale gives the widget size. For example, a span
        // of 1.2 with a world scale of 0.0025 gives 480; the cast truncates any fraction.
        mainTexture.height = (int)((topRightWord.y - bottomLeftWord.y) / worldScale.y);
        if (texborder != null)
        {
            // The border stays 12 units larger than the texture in each dimension.
            texborder.width = mainTexture.width + 12;
            texborder.height = mainTexture.height + 12;
        }
    }

    /// <summary>
    /// Multiplies localScale up the parent chain to the root. For example, 1 × 0.5 × 0.0025 gives
    /// 0.00125. Rotation is not taken into account.
    /// </summary>
    Vector3 GetWorldScale(Transform tran)
    {
        Vector3 worldScale = Vector3.one;

        Transform tmp = tran;
        while (tmp != null)
        {
            Vector3 localScale = tmp.localScale;
            worldScale = new Vector3(worldScale.x * localScale.x, worldScale.y * localScale.y, worldScale.z * localScale.z);
            tmp = tmp.parent;
        }

        return worldScale;
    }

    /// <summary>
    /// base refresh
    /// </summary>
    void RefreshShow()
    {
        // Hides every grey and share button and the close button while the image animates in.
        if (shareToWXFriendGray)
        {
            shareToWXFriendGray.SetActive(false);
        }
        if (shareToWXSpaceGray)
        {
            shareToWXSpaceGray.SetActive(false);
        }
        if (shareToQQFriendGray)
        {
            shareToQQFriendGray.SetActive(false);
        }
        if (shareToQQSpaceGray)
        {
            shareToQQSpaceGray.SetActive(false);
        }

        // These four button fields and closeBtn are not null-checked, so each must refer to an
        // object.
        shareToWXFriendBtn.SetActive(false);
        shareToWXSpaceBtn.SetActive(false);

        shareToQQFriendBtn.SetActive(false);
        shareToQQSpaceBtn.SetActive(false);

        closeBtn.SetActive(false);
    }

    /// <summary>
    /// Runs once from Update. It starts a shrink to scaleFactor that calls ShowButton when it
    /// finishes, and a move to local position (0, 50, 0).
    /// </summary>
    void BeginAni()
    {
        FFileLogger.Log("---FShareInterfacePanel.BeforeBeginScaleAni:");
        isAction = false;
        if (null == mainTexture)
        {
            return;
        }

        // Starting from unit scale makes the tween's from-value, read from localScale, equal to
        // one.
        mainTexture.gameObject.transform.localScale = Vector3.one;
        float distY = 50;

        ActionScaleAndCallback(mainTexture.gameObject,
            new Vector3(scaleFactor, scaleFactor, scaleFactor),
            scaleTime,
            ShowButton);

        // With the default scaleTime of 0.22 the move takes 0.12 s. A scaleTime below 0.1 gives a
        // negative time, which ActionPosi clamps to 0.
        ActionPosi(mainTexture.gameObject, new Vector3(0, distY, 0), scaleTime - 0.1f);

        FFileLogger.Log("---FShareInterfacePanel.AfterBeginScaleAni:");
    }

    /// <summary>
    /// Deactivates and reactivates the object, starts a scale tween from its current scale, and
    /// adds the callback to the tween's onFinished list.
    /// </summary>
    public TweenScale ActionScaleAndCallback(GameObject go, Vector3 newScale, float time, VoidCallback callback)
    {
        go.SetActive(false);
        go.SetActive(true);
        TweenScale tweenScale = ActionScale(go, newScale, time);
        EventDelegate.Add(tweenScale.onFinished, () => { callback(); });
        return tweenScale;
    }

    public TweenPosition ActionPosi(GameObject go, Vector3 newPosi, float time)
    {
        if (time < 0)
        {
            time = 0;
        }

        TweenPosition tweenPosition = UITweener.Begin<TweenPosition>(go, time);
        if (tweenPosition)
        {
            // The tween starts from the object's current local position.
            tweenPosition.from = go.transform.localPosition;
            tweenPosition.to = newPosi;
        }

        return tweenPosition;
    }

    /// <summary>
    /// Negative times are clamped to zero; the from-value is the current localScale.
    /// </summary>
    public TweenScale ActionScale(GameObject go, Vector3 newScale, float time)
    {
        if (time < 0)
        {
            time = 0;
        }

        TweenScale tweenScale = UITweener.Begin<TweenScale>(go, time);
        if (tweenScale)
        {
            tweenScale.from = go.transform.localScale;
            tweenScale.to = newScale;
        }

        return tweenScale;
    }

    /// <summary>
    /// Runs when the shrink tween finishes. It deactivates and reactivates the texture object, then
    /// reveals the buttons for the platform.
    /// </summary>
    void ShowButton()
    {
        mainTexture.gameObject.SetActive(false);
        mainTexture.gameObject.SetActive(true);
        mainTexture.gameObject.SetActive(true);

        RefreshButton();
    }

    /// <summary>
    /// Hides everything first, then for QQ or Weixin shows, for each target, either the live button
    /// or its grey copy according to the local disabled flags. On any other platform only the close
    /// button appears.
    /// </summary>
    void RefreshButton()
    {
        if (shareToWXFriendGray)
        {
            shareToWXFriendGray.SetActive(false);
        }
        if (shareToWXSpaceGray)
        {
            shareToWXSpaceGray.SetActive(false);
        }
        if (shareToQQFriendGray)
        {
            shareToQQFriendGray.SetActive(false);
        }
        if (shareToQQSpaceGray)
        {
            shareToQQSpaceGray.SetActive(false);
        }

        shareToWXFriendBtn.SetActive(false);
        shareToWXSpaceBtn.SetActive(false);
        shareToQQFriendBtn.SetActive(false);
        shareToQQSpaceBtn.SetActive(false);

        closeBtn.SetActive(false);

        // The grey objects are optional and are null-checked; the live buttons are not.
        if (MSDK.Instance.loginRetInfo.platform == PlatformType.QQ)
        {
            if (isDisabledFriend)
            {
                if (shareToQQFriendGray)
                {
                    shareToQQFriendGray.SetActive(true);
                }
                
            }
            else
            {
                shareToQQFriendBtn.SetActive(true);
            }

            if (isDisabledSpace)
            {
                if (shareToQQSpaceGray)
                {
                    shareToQQSpaceGray.SetActive(true);
                }

            }
            else
            {
                shareToQQSpaceBtn.SetActive(true);
            }
        }
        else if (MSDK.Instance.loginRetInfo.platform == PlatformType.Weixin)
        {
            if (isDisabledFriend)
            {
                if (shareToWXFriendGray)
                {
                    shareToWXFriendGray.SetActive(true);
                }
            }
            else
            {
                shareToWXFriendBtn.SetActive(true);
            }

            // On Weixin the space state also drives the QQ space objects, whose button opens the
            // FB wall share.
            if (isDisabledSpace)
            {
                if (shareToWXSpaceGray)
                {
                    shareToWXSpaceGray.SetActive(true);
                }

                if (shareToQQSpaceGray)
                {
                    shareToQQSpaceGray.SetActive(true);
                }
            }
            else
            {
                shareToWXSpaceBtn.SetActive(true);

                if (shareToQQSpaceBtn)
                {
                    shareToQQSpaceBtn.SetActive(true);
                }
            }
        }

        // The close button is shown on every platform.
        closeBtn.SetActive(true);
    }

    /// <summary>
    /// All share handlers follow one pattern: return if on cooldown, start a new cooldown from
    /// zero, ask the manager to share, and record which target was clicked for OnFireEvent.
    /// </summary>
    public void ClickShareToQQFriend(GameObject btn)
    {
        if (isShareCD)
        {
            return;
        }

        isShareCD = true;
        interCDTime = 0f;

        FShareManager.Instance.ShareSnapshotToQQFriend(WXMsgTag.Invite);
        // The recorded state decides whether a later callback calls ShareFriendDone or
        // ShareSpaceDone.
        FShareManager.Instance.onClickState = FShareManager.ONCLICKSTATE.FRIEND;
    }

    public void ClickShareToQQSpace(GameObject btn)
    {
        if (isShareCD)
        {
            return;
        }

        isShareCD = true;
        interCDTime = 0f;

        FShareManager.Instance.ShareSnapshotToQQZone(WXMsgTag.Invite);
        FShareManager.Instance.onClickState = FShareManager.ONCLICKSTATE.SPACE;
    }


    public void ClickShareToWXFriend(GameObject btn)
    {
        if (isShareCD)
        {
            return;
        }

        isShareCD = true;
        interCDTime = 0f;

        FShareManager.Instance.ShareSnapshotToWXFriend(WXMsgTag.Invite);
        FShareManager.Instance.onClickState = FShareManager.ONCLICKSTATE.FRIEND;
    }

    public void ClickShareToWXSpace(GameObject btn)
    {
        if (isShareCD)
        {
            return;
        }

        isShareCD = true;
        interCDTime = 0f;

        FShareManager.Instance.ShareSnapshotToWXTimeLine(WXMsgTag.Invite);
        FShareManager.Instance.onClickState = FShareManager.ONCLICKSTATE.SPACE;
    }

    /// <summary>
    /// share to FB wall
    /// </summary>
    /// <param name="btn"></param>
    public void ClickShareToFBWall(GameObject btn)
    {
        // Here the click state is set before the share call rather than after it.
        if (isShareCD)
        {
            return;
        }

        isShareCD = true;
        interCDTime = 0f;

        FShareManager.Instance.onClickState = FShareManager.ONCLICKSTATE.SPACE;
        FShareManager.Instance.ShareSnapshotToFBWall();
    }

    public void ClickShareToGasFriend(GameObject btn)
    {
        if (isShareCD)
        {
            return;
        }

        isShareCD = true;
        interCDTime = 0f;

        // Records FRIEND before the share call.
        FShareManager.Instance.onClickState = FShareManager.ONCLICKSTATE.FRIEND;
        FShareManager.Instance.ShareSnapshotToGasFriend(WXMsgTag.Invite);
    }
}
