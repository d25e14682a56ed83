/*
 * Shows the in-match state of the resource-gathering mode: the countdown before resources refresh,
 * the refresh banner, each team's progress toward the round's win amount, which team took the
 * round, and one entry per teammate. ShowWillRefreshRes, ShowNextRound and ShowRoundEnd each stop
 * the running timers and sound first, then show their layout and start a coroutine that hides it
 * later. ShowNextRound sets _winScore, which SetTeamResCount divides by, and ShowRoundEnd sets it
 * back to 0. Teammate entries are bound to player IDs in Start and later updated and reordered by
 * resource count, and a dispatched event shows or hides the whole panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using protocol;

public class FInGameGetResPanel : MonoBehaviour, IEventListener
{
    /// <summary>
    /// The only event key the panel listens for; its payload is a PlayerShowUIEvent whose showUI
    /// flag sets the panel's visibility.
    /// </summary>
    private const uint EventUpdateOutShowView = 2643u;

    public FInGameGetResTeammateInfo[] TeammateInfos;

	public UILabel ResetTimeLabel;
    public UILabel OurScore;
    public UILabel EnemyScore;
    public UILabel WinScore;
    //======显示获得资源界面
    public GameObject ShowGetResLayout;
    public UISlider TeamerResSlider;
    public GameObject TeamerResBar;
    public UILabel TeamerCurResLabel;
    public UILabel TeamerWinResLabel;
    public UISlider EnemyResSlider;
    public GameObject EnemyResBar;
    public UILabel EnemyCurResLabel;
    public UILabel EnemyWinResLabel;
    //=========显示下一轮刷新界面
    public GameObject WillRefreshResLayout;
    public UILabel WillRefreshResTimeLabel;
    public float RefreshResLayoutShowTime = 2.0f;
    ////=========显示资源刷新界面
    public GameObject RefreshResLayout;
    public float GetResLayoutShowTime = 2.0f;
    ////=========获取本轮results
    public GameObject GetResLayout;
    public GameObject TeamerGet;
    public GameObject EnemyGet;
    public UILabel GetResLable;

	public AudioClip ResPoinWilltRefresh;
	public AudioClip ResPointRefresh;
	public AudioClip TeammateGetResEnd;
	public AudioClip EnemyGetResRoundEnd;

	private Coroutine _refreshTimeCountdownCoroutine; //倒数刷新时间协程
	private Coroutine _refreshResCoroutine; //刷新协程
	private Coroutine _getResCoroutine; //刷新资源显示协程
    /// <summary>
    /// Resource amount that wins the current round; 0 means no target is set, and SetTeamResCount
    /// then leaves the slider values unchanged.
    /// </summary>
    private int _winScore = 0;
	/// <summary>
	/// Format string from the pop message table, filled with the added score in ShowRoundEnd.
	/// </summary>
	private string _addScoreStr;

    //-------------------------
    private Dictionary<ushort, FInGameGetResTeammateInfo> _idTeammateInfoDict = new Dictionary<ushort, FInGameGetResTeammateInfo>();

	private uint[] eventKeyArray = new uint[]
	{
		EventUpdateOutShowView
	};

	void Awake()
	{
		if(FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD._pvpGetResPanel = this;
		}

		_addScoreStr = FTableMgr.Instance.GetPopMsgStr(700636);
	}

	// Use this for initialization
	void Start ()
	{
		// Events are attached in Start and detached in OnDestroy, so they reach the panel only
		// once Start has run.
		AttachEvent ();
		InitFriendInfo();
	}

	void OnDestroy()
	{
		DetachEvent ();

		if(FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD._pvpGetResPanel = null;
		}
	}

	/// <summary>
	/// 显示当前轮结束通用接部分口
	/// </summary>
	/// <param name="isTeamerWin"></param>
	/// <param name="addScore"></param>
    public void ShowRoundEnd(bool isTeamerWin, int addScore, bool isGameEnd)
    {
        // Stopping everything first keeps a hide coroutine left from an earlier step from hiding
        // this step's layout, and stops any sound still playing.
        StopCoroutines();

        RefreshResLayout.SetActive(false);
        WillRefreshResLayout.SetActive(false);

        if (isTeamerWin)
        {
            TeamerGet.SetActive(true);
            EnemyGet.SetActive(false);

            // Sounds play only when an AudioSource is attached, and never at game end.
            if (null != audio && !isGameEnd)
            {
                audio.PlayOneShot(TeammateGetResEnd);
            }
        }
        else
        {
            EnemyGet.SetActive(true);
            TeamerGet.SetActive(false);

            if (null != audio && !isGameEnd)
            {
                audio.PlayOneShot(EnemyGetResRoundEnd);
            }
        }

        GetResLable.text = string.Format(_addScoreStr, addScore);
        GetResLayout.SetActive(true);
        // The round result banner hides itself after GetResLayoutShowTime seconds.
        _getResCoroutine = StartCoroutine(HideGetResLayout());

        // The progress layout is hidden and _winScore reset, so SetTeamResCount leaves the sliders
        // alone until ShowNextRound sets a new target.
        ShowGetResLayout.SetActive(false);

        _winScore = 0;
    }

    private IEnumerator HideGetResLayout()
    {
        yield return new WaitForSeconds(GetResLayoutShowTime);

        GetResLayout.SetActive(false);
    }

    //显示下一轮开始,刷新资源获得处理部分接口
    public void ShowNextRound(int winResPoint)
    {
        StopCoroutines();

        WillRefreshResLayout.SetActive(false);
        RefreshResLayout.SetActive(true);

        if (null != audio)
        {
            audio.PlayOneShot(ResPointRefresh);
        }

        _refreshResCoroutine = StartCoroutine(HideRefreshResLayout());

        // Both teams race to the same target, so one value fills both labels.
        ShowGetResLayout.SetActive(true);
        string winResPointStr = winResPoint.ToString();
        TeamerWinResLabel.text = winResPointStr;
        EnemyWinResLabel.text = winResPointStr;

        _winScore = winResPoint;
    }

    private IEnumerator HideRefreshResLayout()
    {
        yield return new WaitForSeconds(RefreshResLayoutShowTime);

        RefreshResLayout.SetActive(false);
    }
	
    //显示下一轮倒计时
    public void ShowWillRefreshRes(int timeCountdown)
    {
        StopCoroutines();

        RefreshResLayout.SetActive(false);
        GetResLayout.SetActive(false);
        WillRefreshResLayout.SetActive(true);

        if(null!=audio)
        {
            audio.PlayOneShot(ResPoinWilltRefresh);
        }

        _refreshTimeCountdownCoroutine = StartCoroutine(WillRefreshResCountDown(timeCountdown));
    }

	/// <summary>
	/// Shows the count once per second down to 0 and then hides the layout; e.g. 3 shows 3, 2, 1,
	/// 0, so the layout goes away about four seconds after the call, while a negative start hides
	/// it at once.
	/// </summary>
	private IEnumerator WillRefreshResCountDown(int timeCountdown)
	{
		while (timeCountdown >= 0)
		{
			WillRefreshResTimeLabel.text = timeCountdown.ToString();
			timeCountdown--;
			yield return new WaitForSeconds(1);
		}

		WillRefreshResLayout.SetActive(false);
		// Clears its own handle so StopCoroutines does not stop a coroutine that has already
		// finished.
		_refreshTimeCountdownCoroutine = null;
	}

    private void StopCoroutines()
    {
        if (_refreshTimeCountdownCoroutine != null)
        {
            StopCoroutine(_refreshTimeCountdownCoroutine);
            _refreshTimeCountdownCoroutine = null;
        }

        if (_refreshResCoroutine != null)
        {
            StopCoroutine(_refreshResCoroutine);
            _refreshResCoroutine = null;
        }

        if (_getResCoroutine != null)
        {
            StopCoroutine(_getResCoroutine);
            _getResCoroutine = null;
        }

        // Also stops the AudioSource when it reports that it is playing.
        if (null != audio && audio.isPlaying)
        {
            audio.Stop();
        }
    }

    //初始化队友信息
    private void InitFriendInfo()
    {
        // Walks the match's player IDs in order and binds the TeammateInfos entries, in array
        // order, to friendly pawns. IDs without a pawn, non-friends and repeated IDs are skipped,
        // the loop ends once every entry is used, and entries left over get no data.
        FMatchMsgDispatcher msgDispatcher = FGameManager.Instance.MatchMsgDispatcher;
        ushort[] playerIDList = msgDispatcher.PlayerIDList;
        if (null == playerIDList)
        {
            FFileLogger.LogError("FInGameGetResPanel::InitFriendInfo\tnull == playerIDList");
            return;
        }

        int curFriendCount = 0;
        int n = playerIDList.Length;
        int teammateInfosCount = TeammateInfos.Length;

        for (int i = 0; i < n && curFriendCount < teammateInfosCount; i++)
        {
            ushort curPlayerID = playerIDList[i];
            FPawn pawn = msgDispatcher.FindPawn(curPlayerID);
            if (null == pawn)
            {
                continue;
            }
            if (!FHUD.IsLocalPlayerFriend(pawn.teamNum))
            {
                continue;
            }

            if (_idTeammateInfoDict.ContainsKey(curPlayerID))
            {
                continue;
            }
            
            FInGameGetResTeammateInfo teammateInfo = TeammateInfos[curFriendCount];
            teammateInfo.InitData(pawn);


            _idTeammateInfoDict.Add(curPlayerID, teammateInfo);
            curFriendCount++;
        }
    }

    public void UpdateFriendRes(ushort charactorID, int curRes, int preRes)
    {
        // Unchanged values return before the lookup, so an unknown ID is logged only when its
        // value changes.
        if (curRes == preRes)
        {
            return;
        }

        if (!_idTeammateInfoDict.ContainsKey(charactorID))
        {
            FFileLogger.LogError(string.Format("FInGameGetResPanel::UpdateFriendRes\t"
                + "!_idTeammateInfoDict.ContainsKey(charactorID), charactorID:{0}", charactorID));
            return;
        }

        _idTeammateInfoDict[charactorID].UpdateRes(curRes, preRes);
    }

    /// <summary>
    /// Sorts entries by CurRes, highest first, with pairwise exchanges. Each swap trades both the
    /// array slots and the objects' local positions, so slot 0's position shows the leader; e.g.
    /// CurRes 5, 9, 7 becomes 9, 7, 5 after two swaps, and equal values are never swapped.
    /// </summary>
    public void SortFriendResRank()
    {
        for (int i = 0; i < TeammateInfos.Length; i++)
        {
            for (int j = i + 1; j < TeammateInfos.Length; j++)
            {
                if (!(TeammateInfos[j].CurRes > TeammateInfos[i].CurRes))
                {
                    continue;
                }

                Vector3 temp = TeammateInfos[j].gameObject.transform.localPosition;
                TeammateInfos[j].gameObject.transform.localPosition = TeammateInfos[i].gameObject.transform.localPosition;
                TeammateInfos[i].gameObject.transform.localPosition = temp;

                FInGameGetResTeammateInfo temp1 = TeammateInfos[j];
                TeammateInfos[j] = TeammateInfos[i];
                TeammateInfos[i] = temp1;
            }
        }
    }

    //显示队伍资源结果
    public void SetTeamResCount(bool isFriend, int curValue)
    {
        UISlider progressBar;
        UILabel curResValue;
        if (isFriend)
        {
            progressBar = TeamerResSlider;
            curResValue = TeamerCurResLabel;

            // Only the given team's bar is toggled: it is hidden at 0 and shown otherwise, and
            // SetActive is called only when that state changes.
            bool isActiveSelf = TeamerResBar.activeSelf;

            if (0 == curValue && isActiveSelf)
            {
                TeamerResBar.SetActive(false);
            }

            if (0 != curValue && !isActiveSelf)
            {
                TeamerResBar.SetActive(true);
            }
        }
        else
        {
            progressBar = EnemyResSlider;
            curResValue = EnemyCurResLabel;

            bool isActiveSelf = EnemyResBar.activeSelf;
            if (0 == curValue && isActiveSelf)
            {
                EnemyResBar.SetActive(false);
            }

            if (0 != curValue && !isActiveSelf)
            {
                EnemyResBar.SetActive(true);
            }

        }
        // Skipped while _winScore is 0, so the division never runs with a zero divisor; e.g. 30 of
        // 120 gives 0.25.
        if (0 != _winScore)
        {
            progressBar.value = (float)curValue / _winScore;
        }
        
        curResValue.text = curValue.ToString();
    }

	public bool OnFireEvent (uint key, object param1, object param2)
	{
		switch(key)
		{
		case EventUpdateOutShowView:
		{
			PlayerShowUIEvent msg = param1 as PlayerShowUIEvent;
			if(msg != null)
			{
				this.gameObject.SetActive(msg.showUI);
			}
			break;
		}		
		default:
			break;
		}
		// Returns false for every key, including the handled one.
		return false;
	}
	
	// IEventListener methods
	public int GetListenerPriority (uint eventKey)
	{		
		// Every event key gets priority 0.
		return 0;
	}

	public void AttachEvent ()
	{
		for(int i = 0; i < eventKeyArray.Length; i++)
		{
			// Registers this panel with the root dispatcher for each key in eventKeyArray;
			// DetachEvent removes the same keys.
			FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
		}
	}

	public void DetachEvent ()
	{
		for(int i = 0; i < eventKeyArray.Length; i++)
		{
			FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
		}
	}
}
