/*
 * In challenge levels, compares the player's live score with a friend who is next to be overtaken.
 * That friend is kept in the shared FGlobalPlayerData.ChlgCurWillBeyondFrd and shown in a small
 * panel. When the score passes the friend's weekly challenge score, a banner slides in, waits and
 * slides out with an effect and a sound. The banner steps are chained with Invoke: FinishEnter
 * after enterDuration, FinishWait after waitTime more, then FinishLeave after leaveDuration.
 * FinishLeave clears the shared target, so the next Update asks the friend manager for a new one.
 */
using UnityEngine;
using protocol;

public class FBeyondFriend : MonoBehaviour
{
    /// <summary>
    /// The banner tweens only its x position: from enterX to waitX on entry, then from waitX to
    /// leaveX on exit.
    /// </summary>
    public float enterX = 600;
    public float waitX;
    public float leaveX = -600;    
    public float waitTime = 0.5f;
    public float enterDuration = 1f;
    public float leaveDuration = 1f;
    
    public UnityEngine.GameObject beyondText;
    public UnityEngine.GameObject frdbg;
    public UITexture frdIcon;
    public UILabel frdName;
    public UnityEngine.GameObject effect;
    //预超越好友
    public UnityEngine.GameObject willBeyondFrdObj;
    public UITexture wiilBeyondFrdIcon;
    public UILabel willBeyondFrdName;
    public UILabel willBeyondFrdScore;
    
    /// <summary>
    /// Holds the friend most recently shown in the banner. ShowBeyondFriend refuses to show a
    /// banner twice in a row for the same GID.
    /// </summary>
    private protocol.FriendNewBaseInfo lastShowBeyondFrdInfo;
    private TweenPosition twPos;
    private TweenAlpha twAlpha;
    /// <summary>
    /// Set when a banner starts and cleared in FinishLeave. While it is set, no new banner can
    /// start.
    /// </summary>
    private bool isPlaying;
    private AudioSource audioSrc;
    private bool _isChlgLevel;
    private FGlobalPlayerData _globalPlayerData;
    private FFriendSysManager _friendSysManager;
    private FSectionMgr _sectionMgr;
    private PlayerProgress _playerProgress;

    private void DoEnable()
    {
        if (frdIcon != null)
        {
            frdIcon.gameObject.SetActive(true);
        }
        if (frdName != null)
        {
            frdName.gameObject.SetActive(true);
        }
        if (frdbg != null)
        {
            frdbg.SetActive(true);
        }
        if (beyondText != null)
        {
            beyondText.SetActive(true);
        }
    }

    private void DoDisable()
    {
        if (frdIcon != null)
        {
            frdIcon.gameObject.SetActive(false);
        }
        if (frdName != null)
        {
            frdName.gameObject.SetActive(false);
        }
        if (frdbg != null)
        {
            frdbg.SetActive(false);
        }
        if (beyondText != null)
        {
            beyondText.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.beyondFriend = this;
        }

        twPos = GetComponent<TweenPosition>();
        if (twPos != null)
        {
            twPos.enabled = false;
        }
        twAlpha = GetComponent<TweenAlpha>();
        if (twAlpha != null)
        {
            twAlpha.enabled = false;
        }
        audioSrc = this.gameObject.GetComponent<AudioSource>();
        if (audioSrc != null)
        {
            audioSrc.enabled = false;
        }

        DoDisable();
        isPlaying = false;
        lastShowBeyondFrdInfo = null;
        _globalPlayerData = FGlobalPlayerData.Instance;
        // Worked out once in Start; if it is false, Update does nothing for the life of this
        // component.
        _isChlgLevel = FChallengeManager.IsChlging || FGlobalMiscData.Instance.IsChallengeNewMode();
        _friendSysManager = FFriendSysManager.Instance;
        _sectionMgr = FSectionMgr.Instance;
        _playerProgress = FGlobalMiscData.ProgressInfo;

        // A target kept in global data from earlier is shown at once instead of waiting for the
        // first Update.
        if (_isChlgLevel && _globalPlayerData.ChlgCurWillBeyondFrd != null)
        {
            ShowWillBeyondFriend(_globalPlayerData.ChlgCurWillBeyondFrd);
        }
    }
    
    // Update is called once per frame
    void Update()
    {
        if (_isChlgLevel)
        {
            int curScore = 0;
            if (FGlobalMiscData.Instance.IsChallengeNewMode())
            {
                curScore = FChallengeNewManager.Instance.GetRealtimeTotalScore();
            }
            else if (FChallengeManager.IsChlging)
            {
                // In the older challenge mode, the score depends on the level type of the current
                // sublevel.
                curScore = _globalPlayerData.GetChlgRealtimeTotalScore(_sectionMgr.GetSublevel(_playerProgress.CurLevelID).levelType);
            }

            // A new target is requested only when none is stored. It stays until FinishLeave runs
            // or a failed show clears it.
            if (_globalPlayerData.ChlgCurWillBeyondFrd == null)
            {
                _globalPlayerData.ChlgCurWillBeyondFrd = _friendSysManager.GetChallengeWillBeyondFriend(curScore);
                if (_globalPlayerData.ChlgCurWillBeyondFrd != null)
                {
                    ShowWillBeyondFriend(_globalPlayerData.ChlgCurWillBeyondFrd);
                }
            }

            UpdateCurScore(curScore);
        }
    }

    /// <summary>
    /// Rewinds the tween and sets only its duration and the x values of its from and to points; y
    /// and z are left as they are.
    /// </summary>
    private void EnableTweenPosition(float duration, float fromX, float toX)
    {
        if (twPos != null)
        {
            twPos.enabled = true;
            twPos.ResetToBeginning();
            twPos.duration = duration;
            twPos.from.x = fromX;
            twPos.to.x = toX;
        }
    }

    private void UpdateCurScore(int curScore)
    {
        // Needs a strictly higher score. For example, if the friend has 1200, a score of 1200 does
        // nothing and 1201 starts the banner.
        if (!isPlaying && FGlobalPlayerData.Instance.ChlgCurWillBeyondFrd != null && curScore > FGlobalPlayerData.Instance.ChlgCurWillBeyondFrd.stRoleBaseInfo.iChlgCurWkScore)
        {
            // If the banner starts, the friend is added to the overtaken list. If it is refused
            // because it is the same friend as last time, the target is dropped and the panel
            // hidden, so the next frame fetches a different friend.
            if (ShowBeyondFriend(FGlobalPlayerData.Instance.ChlgCurWillBeyondFrd))
            {
                FGlobalPlayerData.Instance.ChlgBeyondFriendList.Add(FGlobalPlayerData.Instance.ChlgCurWillBeyondFrd);
            }
            else
            {
                FGlobalPlayerData.Instance.ChlgCurWillBeyondFrd = null;
                HideWillBeyondFriend();
            }
        }
    }

    public void AppendWillBeyondFriendList(FriendNewBaseInfo frdInfo)
    {
    }

    private bool ShowWillBeyondFriend(FriendNewBaseInfo frdInfo)
    {
        if (frdInfo == null)
        {
            return false;
        }

        if (willBeyondFrdObj == null)
        {
            return false;
        }
        willBeyondFrdObj.SetActive(true);
        if (wiilBeyondFrdIcon != null)
        {
            // Picks the icon source: the player's own GID uses the self icon, a GID of 10000 or
            // less gets the default head icon, and any other GID is loaded by its string.
            if (frdInfo.ullGID == FGlobalPlayerData.Instance.PlayerGid)
            {
                MSDKUserMgr.Instance.GetSelfIcon(ref wiilBeyondFrdIcon);
            }
            else if (frdInfo.ullGID <= 10000ul)
            {
                FUICommon.SetDefaultHeadIcon(wiilBeyondFrdIcon);
            }
            else
            {
                MSDKUserMgr.Instance.GetUserIcon(frdInfo.ullGID.ToString(), ref wiilBeyondFrdIcon);
            }
        }
        if (willBeyondFrdName != null)
        {
            string frdNameStr = FTableMgr.BytesToString(ref frdInfo.stRoleBaseInfo.szName);
            willBeyondFrdName.text = frdNameStr;
        }
        if (willBeyondFrdScore != null)
        {
            willBeyondFrdScore.text = frdInfo.stRoleBaseInfo.iChlgCurWkScore.ToString();
        }
        return true;
    }

    private void HideWillBeyondFriend()
    {
        if (willBeyondFrdObj != null)
        {
            willBeyondFrdObj.SetActive(false);
        }
    }

    private bool ShowBeyondFriend(FriendNewBaseInfo frdInfo)
    {
        if (isPlaying)
        {
            return false;
        }
        if (lastShowBeyondFrdInfo != null && lastShowBeyondFrdInfo.ullGID == frdInfo.ullGID)
        {
            return false;
        }
        lastShowBeyondFrdInfo = frdInfo;

        DoEnable();
        if (frdIcon != null)
        {
            if (frdInfo.ullGID == FGlobalPlayerData.Instance.PlayerGid)
            {
                MSDKUserMgr.Instance.GetSelfIcon(ref frdIcon);
            }
            else if (frdInfo.ullGID <= 10000ul)
            {
                FUICommon.SetDefaultHeadIcon(frdIcon);
            }
            else
            {
                MSDKUserMgr.Instance.GetUserIcon(frdInfo.ullGID.ToString(), ref frdIcon);
            }
        }
        if (frdName != null)
        {
            string frdNameStr = FTableMgr.BytesToString(ref frdInfo.stRoleBaseInfo.szName);
            frdName.text = frdNameStr;
        }
        if (effect != null)
        {
            effect.SetActive(true);
        }

        EnableTweenPosition(enterDuration, enterX, waitX);

        if (effect != null)
        {
            effect.SetActive(true);
        }
        if (audioSrc != null)
        {
            audioSrc.enabled = true;
            audioSrc.Play();
        }
        isPlaying = true;
        // Starts the Invoke chain. isPlaying, set just above, stays true until FinishLeave.
        Invoke("FinishEnter", enterDuration);
        return true;
    }

    /// <summary>
    /// Stops the tweens at the waiting position and schedules the exit.
    /// </summary>
    private void FinishEnter()
    {
        if (twPos != null)
        {
            twPos.enabled = false;
        }
        if (twAlpha != null)
        {
            twAlpha.enabled = false;
        }

        Invoke("FinishWait", waitTime);
    }

    private void FinishWait()
    {
        EnableTweenPosition(leaveDuration, waitX, leaveX);
        Invoke("FinishLeave", leaveDuration);
    }

    /// <summary>
    /// Resets everything ShowBeyondFriend turned on and clears the shared target so Update can
    /// choose the next friend.
    /// </summary>
    private void FinishLeave()
    {
        if (twPos != null)
        {
            twPos.enabled = false;
        }
        if (twAlpha != null)
        {
            twAlpha.enabled = false;
        }

        DoDisable();
        isPlaying = false;
        FGlobalPlayerData.Instance.ChlgCurWillBeyondFrd = null;
        HideWillBeyondFriend();
        if (effect != null)
        {
            effect.SetActive(false);
        }
        if (audioSrc != null)
        {
            audioSrc.enabled = false;
        }
    }
}
