/*
 * Runs the in-match PVP HUD: team scores, the win score, the match clock, a network-delay readout,
 * a countdown for the protected-area phase, and left/right edge markers for pickups and barrels.
 * Start fills in the labels and schedules UpdateTimeAndScore once per second. Update refreshes the
 * net state on its own interval and ticks the protection countdown every frame. Other code pushes
 * changes in through SetScore, SetWinScore and the Show/Hide tip methods. The tip methods share
 * two dictionaries keyed by instance ID, so a side marker stays lit while any tracked item still
 * lies on that side.
 */
using System.Collections.Generic;
using tsf4g_tdr_csharp;
using UnityEngine;

public class FPVPMainPanel : MonoBehaviour, IEventListener
{
    //我们的积分
    public UILabel OurScore;
    //敌方的积分
    public UILabel EnemyScore;
    //胜利积分
    public UILabel WinScore;
    //比赛剩余时间
    public UILabel timeText;
    
    /// <summary>
    /// The four side markers are switched through the sprite's enabled flag, not through their
    /// GameObjects. Start turns all of them off, so nothing shows until a Show*Tip call.
    /// </summary>
    public UISprite LeftPickupTip;

    public UISprite RightPickupTip;

    public UISprite LeftBarrelTip;

    public UISprite RightBarrelTip;

    /// <summary>
    /// Container of the pickup markers; in free-move mode Start re-anchors it to the HUD root.
    /// </summary>
    public UIWidget PickupTip;

	/// <summary>
	/// Seconds between RefreshNetState calls made from Update. lastRefreshNetStateTime holds the
	/// Time.time of the latest call and starts at 0, so the first refresh happens once Time.time
	/// passes one interval.
	/// </summary>
	public float refreshNetStateInterval = 1f;
	float lastRefreshNetStateTime = 0f;
	public FUIPVPNetInfo uinetinfo;

    /// <summary>
    /// Last value written to the clock. -1 can never equal a clamped second, so the first
    /// SetRestTime call always writes the label.
    /// </summary>
    int lastSecond = -1;
	public GameObject normalPVPScorePart;
    //安全区开启倒计时
    public GameObject senceProtectTip;
    public UILabel senceProetectTimeLabel;
    /// <summary>
    /// Seconds left on the protection countdown. Update only ticks it while it is above 0, and sets
    /// it to -1 when the countdown is over.
    /// </summary>
    float senceProtectLeftTime = 0f;

    //槽位与方向
    private Dictionary<int, EPickUpDirection> _pickupDirectionDict = new Dictionary<int, EPickUpDirection>();
    /// <summary>
    /// Each dictionary maps an item's instance ID to the side it was last shown on, and a side
    /// marker stays enabled while any entry still points to that side. The pickup and barrel
    /// dictionaries are independent, so pickups never switch barrel markers and barrels never
    /// switch pickup markers.
    /// </summary>
    private Dictionary<int, EPickUpDirection> _barrelDirectionDict = new Dictionary<int, EPickUpDirection>();

    /// <summary>
    /// Event keys handled in OnFireEvent. AttachEvent and DetachEvent walk this same array, so a
    /// key added here is subscribed and unsubscribed together.
    /// </summary>
    private uint[] eventKeyArray = new uint[] {
        GameLogicEventDefs.PLAYER_SHOW_UI
    };

	/// <summary>
	/// Runs before Start. It registers with the player HUD and, outside PVP mode, deactivates the
	/// object, which also holds Start off until something reactivates it.
	/// </summary>
	void Awake()
	{
        //安全区倒计时初始不显示
        if (senceProtectTip != null)
        {
            senceProtectTip.SetActive(false);
        }

		if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.pvpMainPanel = this;
		}

        if (!FGlobalMiscData.Instance.IsPVPMode())
        {
            gameObject.SetActive(false);
        }
	}
    /// <summary>
    /// Subscribes to events, hides the side markers and fills in the score labels. It then starts
    /// the one-second clock update and shows any protection countdown that is already under way.
    /// </summary>
    void Start()
    {
        AttachEvent();
        LeftPickupTip.enabled = false;
        RightPickupTip.enabled = false;
        LeftBarrelTip.enabled = false;
        RightBarrelTip.enabled = false;
        if (FGameManager.Instance != null)
        {
            OurScore.text = FGameManager.Instance.OurTeamScore.ToString();
            EnemyScore.text = FGameManager.Instance.EnemyTeamScore.ToString();
        }
         

        if (FGameManager.Instance != null)
        {
            WinScore.text = FGameManager.Instance.WinScore.ToString();
        }
        else
        {
            // With no game manager the win score falls back to the literal 15, while the team
            // score labels keep whatever text they already have.
            WinScore.text = "15";
        }
        if (FGlobalMiscData.Instance.isFreeMoveMode)
        {
            if (FPlayerController.Instance.myHUD.obleRoUIRoot != null)
            {
                PickupTip.SetAnchor(FPlayerController.Instance.myHUD.obleRoUIRoot.gameObject);
            }
            // Stretches the tip across the full width of its anchor and pins both vertical edges
            // to the anchor's vertical middle, with the top 120 units above it. ResetAnchors and
            // UpdateAnchors apply the new values at once.
            PickupTip.leftAnchor.relative = 0;
            PickupTip.leftAnchor.absolute = 0;
            PickupTip.rightAnchor.relative = 1;
            PickupTip.rightAnchor.absolute = 0;
            PickupTip.topAnchor.relative = 0.5f;
            PickupTip.topAnchor.absolute = 120;
            PickupTip.bottomAnchor.relative = 0.5f;
            PickupTip.bottomAnchor.absolute = 0;
            PickupTip.ResetAnchors();
            PickupTip.UpdateAnchors();
            
        }

        // Calls UpdateTimeAndScore with no initial delay and then every second for the life of
        // this component. The SetRestTime call below shows the full match length straight away,
        // e.g. a PVPGameTime of 300 reads 05:00.
        InvokeRepeating("UpdateTimeAndScore", 0, 1);
		
        //reset time
        SetRestTime((int)FPVPManger.Instance.PVPGameTime);

		if(uinetinfo != null){
			uinetinfo.HideAll();
			// In offline PVP the net info component is disabled after being hidden.
			if(FPVPManger.Instance.IsOfflinePVP()){
				uinetinfo.enabled = false;	
			}
		}
		RefreshNetState ();

        //check current senceProtect state
        if (FGameManager.Instance!=null && FGameManager.Instance.MatchMsgDispatcher != null && FGameManager.Instance.MatchMsgDispatcher.senceProtectSecond > 0.01f)
        {
            // Resumes a protection countdown that is already running from the dispatcher's
            // remaining seconds. The 0.01 margin ignores a value that has only just run out.
            ShowSenceProtectTime(FGameManager.Instance.MatchMsgDispatcher.senceProtectSecond);
        }
    }

    void OnDestroy()
    {
        DetachEvent();
    }
	
	void Update()
	{
        // Every refreshNetStateInterval seconds this refreshes the delay readout. In Ob mode it
        // also checks the network: if the device is not on a local area network, it shows a popup
        // whose OK runs Quit, and it does so again every interval while that holds.
        if (Time.time > lastRefreshNetStateTime + refreshNetStateInterval)
		{
			lastRefreshNetStateTime = Time.time;
			RefreshNetState();
            if (FPVPManger.Instance.IsObMode())
            {
                if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
                {
                    FPopMsgMgr.Instance.Show(700350, POPMSG_TYPE.OK, null, Quit, null);
                }
            }
		}

        //update senceProtectTime
        if (senceProtectLeftTime > 0)
        {
            // Once the value drops under 0.01 the countdown is over: it is set to -1 so this block
            // stops running, and the tip is hidden.
            senceProtectLeftTime -= Time.deltaTime;
            if (senceProtectLeftTime < 0.01f)
            {
                senceProtectLeftTime = -1;
                senceProtectTip.SetActive(false);
            }
            else if (senceProetectTimeLabel != null)
            {
                // Shows the remaining time rounded up to whole seconds. 2.5 s gives floor(2.49)+1
                // = 3, exactly 2.0 s gives floor(1.99)+1 = 2, and 0.02 s gives floor(0.01)+1 = 1.
                int iShow = Mathf.FloorToInt(senceProtectLeftTime - 0.01f) + 1;
                senceProetectTimeLabel.text = iShow.ToString();
            }
        }
	}

    //退出战场回到主菜单
    public void Quit(bool confirm)
    {
        // The confirm flag is ignored; the callback always returns the player to the main menu.
        FPlayerController.Instance.QuitToMainMenu(EExitGameType.EnterMode);
    }

    void UpdateTimeAndScore()
    {
        // Seconds left are the configured match length minus elapsed match time, truncated to int.
        // With PVPGameTime 300 and 331.5 s elapsed this is -31, past the 30-second grace, so the
        // player is sent to the main menu. Values from -30 up go to SetRestTime, which shows any
        // negative as 00:00.
        int restSecond = (int)(FPVPManger.Instance.PVPGameTime - FMatchTimerMgr.Instance.GetGameTime());
        //协议情况下到达战场结束时间后,如果服务器没有下发战斗结束消息,客户端则断开连接后直接结算
        if (restSecond < -30)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, FTableMgr.Instance.GetPopMsgStr(200053), 2f, 0, 0);

            FPlayerController.Instance.QuitToMainMenu(EExitGameType.EnterMode);
        }
        else
        {
            SetRestTime(restSecond);
        }

    }
    
    public void SetScore(int score, bool enemy)
    {
        // Scores are only written in PVP mode; enemy=false targets our team's label.
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            if (!enemy)
            {
                OurScore.text = score.ToString();
            }
            else
            {
                EnemyScore.text = score.ToString();
            }
        }
    }

    public void SetWinScore(int winScore)
    {
        if (WinScore != null)
        {
            WinScore.text = winScore.ToString();
        }
    }
    /// <summary>
    /// 拾取地点提示
    /// </summary>
    /// <param name="instanceID"></param>
    /// <param name="position"></param>
    public void ShowPickupTip(int instanceID, Vector3 position)
    {
        // The direction runs from the player's position to the item and is judged against the main
        // camera's facing. A repeat call with an unchanged side does nothing.
        EPickUpDirection dir = CalcuDirection(position - FPlayerController.Instance.transform.position);
      
        if(_pickupDirectionDict.ContainsKey(instanceID))
        {
            EPickUpDirection oldDir = _pickupDirectionDict[instanceID];
            if(oldDir == dir)
            {
                return;
            }

            // The item switched sides. Example: A and B are both on the left and A moves right.
            // RightPickupTip is enabled, and because B still counts as left, the left marker stays
            // on. Had A been alone, the left marker would go off.
            switch (dir)
            {
                case EPickUpDirection.PICKUP_DIR_LEFT:
                    {//向左，显示左侧提示，若没有其他向右的则关闭右侧提示
                        bool hasRight = false;
                        // The item's own entry still holds its old side at this point, which is
                        // why the scans skip its key.
                        foreach (var item in _pickupDirectionDict)
	                    {
                            if (item.Key == instanceID)
                                continue;

                            if (item.Value == EPickUpDirection.PICKUP_DIR_RIGHT)
		                    {
                                hasRight = true;
		                    }
	                    }
                        LeftPickupTip.enabled = true;
                        if (!hasRight)
                        {
                            RightPickupTip.enabled = false;
                        }
                    }
                        break;
                case EPickUpDirection.PICKUP_DIR_RIGHT:
                    {//向右，显示右侧提示，若没有其他向左的则关闭左侧提示
                        bool hasLeft = false;
                        foreach (var item in _pickupDirectionDict)
                        {
                            if (item.Key == instanceID)
                                continue;

                            if (item.Value == EPickUpDirection.PICKUP_DIR_LEFT)
                            {
                                hasLeft = true;
                            }
                        }
                        RightPickupTip.enabled = true;
                        if (!hasLeft)
                        {
                            LeftPickupTip.enabled = false;
                        }
                    }
                        break;
            }

            _pickupDirectionDict[instanceID] = dir;
        }
        else
        {
            // First sighting of this ID: the marker for its side is lit and the ID is tracked.
            // Markers are only turned on in this branch, never off.
            if (dir == EPickUpDirection.PICKUP_DIR_LEFT)
            {
                LeftPickupTip.enabled = true;
            }
            else if (dir == EPickUpDirection.PICKUP_DIR_RIGHT)
            {
                RightPickupTip.enabled = true;
            }

            _pickupDirectionDict.Add(instanceID, dir);
        }

    }
    /// <summary>
    /// 隐藏拾取提示
    /// </summary>
    /// <param name="instanceID"></param>
    public void HidePickupTip(int instanceID)
    {
        // Turns the item's side marker off only when no other tracked item is on that side, then
        // forgets the ID. Remove does nothing for an ID that was never shown.
        if (_pickupDirectionDict.ContainsKey(instanceID))
        {
            EPickUpDirection dir = _pickupDirectionDict[instanceID];
            switch (dir)
            {
                case EPickUpDirection.PICKUP_DIR_LEFT:
                    {
                        bool hasLeft = false;
                        foreach (var item in _pickupDirectionDict)
                        {
                            if (item.Key == instanceID)
                                continue;
                            if (item.Value == EPickUpDirection.PICKUP_DIR_LEFT)
                            {
                                hasLeft = true;
                            }
                        }

                        if (!hasLeft)
                            LeftPickupTip.enabled = false;
                    }
                    break;
                case EPickUpDirection.PICKUP_DIR_RIGHT:
                    {
                        bool hasRight = false;
                        foreach (var item in _pickupDirectionDict)
                        {
                            if (item.Key == instanceID)
                                continue;

                            if (item.Value == EPickUpDirection.PICKUP_DIR_RIGHT)
                            {
                                hasRight = true;
                            }
                        }

                        if (!hasRight)
                            RightPickupTip.enabled = false;
                    }
                    break;
                default:
                    break;
            }
        }

        _pickupDirectionDict.Remove(instanceID);


    }

    /// <summary>
    /// 雷点拾取地点提示
    /// </summary>
    /// <param name="instanceID"></param>
    /// <param name="position"></param>
    public void ShowBarrelTip(int instanceID, Vector3 position)
    {
        // Barrel counterpart of ShowPickupTip, with the same side rules, working on
        // _barrelDirectionDict and the barrel markers.
        EPickUpDirection dir = CalcuDirection(position - FPlayerController.Instance.transform.position);

        if (_barrelDirectionDict.ContainsKey(instanceID))
        {
            EPickUpDirection oldDir = _barrelDirectionDict[instanceID];
            if (oldDir == dir)
            {
                return;
            }

            switch (dir)
            {
                case EPickUpDirection.PICKUP_DIR_LEFT:
                    {
                        bool hasRight = false;
                        foreach (var item in _barrelDirectionDict)
                        {
                            if (item.Key == instanceID)
                                continue;

                            if (item.Value == EPickUpDirection.PICKUP_DIR_RIGHT)
                            {
                                hasRight = true;
                            }
                        }
                        LeftBarrelTip.enabled = true;
                        if (!hasRight)
                        {
                            RightBarrelTip.enabled = false;
                        }
                    }
                    break;
                case EPickUpDirection.PICKUP_DIR_RIGHT:
                    {
                        bool hasLeft = false;
                        foreach (var item in _barrelDirectionDict)
                        {
                            if (item.Key == instanceID)
                                continue;

                            if (item.Value == EPickUpDirection.PICKUP_DIR_LEFT)
                            {
                                hasLeft = true;
                            }
                        }
                        RightBarrelTip.enabled = true;
                        if (!hasLeft)
                        {
                            LeftBarrelTip.enabled = false;
                        }
                    }
                    break;
            }

            _barrelDirectionDict[instanceID] = dir;
        }
        else
        {
            if (dir == EPickUpDirection.PICKUP_DIR_LEFT)
            {
                LeftBarrelTip.enabled = true;
            }
            else if (dir == EPickUpDirection.PICKUP_DIR_RIGHT)
            {
                RightBarrelTip.enabled = true;
            }

            _barrelDirectionDict.Add(instanceID, dir);
        }

    }
    /// <summary>
    /// 隐藏雷点拾取提示
    /// </summary>
    /// <param name="instanceID"></param>
    public void HideBarrelTip(int instanceID)
    {
        // Barrel counterpart of HidePickupTip, with the same last-one-off rule.
        if (_barrelDirectionDict.ContainsKey(instanceID))
        {
            EPickUpDirection dir = _barrelDirectionDict[instanceID];
            switch (dir)
            {
                case EPickUpDirection.PICKUP_DIR_LEFT:
                    {
                        bool hasLeft = false;
                        foreach (var item in _barrelDirectionDict)
                        {
                            if (item.Key == instanceID)
                                continue;
                            if (item.Value == EPickUpDirection.PICKUP_DIR_LEFT)
                            {
                                hasLeft = true;
                            }
                        }

                        if (!hasLeft)
                            LeftBarrelTip.enabled = false;
                    }
                    break;
                case EPickUpDirection.PICKUP_DIR_RIGHT:
                    {
                        bool hasRight = false;
                        foreach (var item in _barrelDirectionDict)
                        {
                            if (item.Key == instanceID)
                                continue;

                            if (item.Value == EPickUpDirection.PICKUP_DIR_RIGHT)
                            {
                                hasRight = true;
                            }
                        }

                        if (!hasRight)
                            RightBarrelTip.enabled = false;
                    }
                    break;
                default:
                    break;
            }
        }

        _barrelDirectionDict.Remove(instanceID);


    }

    /// <summary>
    /// 获得点在直线的二侧
    /// </summary>
    /// <param name="v1"></param>
    /// <param name="v2"></param>
    /// <param name="up"></param>
    /// <returns></returns>
    float AngleDir(Vector3 v1, Vector3 v2, Vector3 up)
    {
        // Returns -1 or +1 by which side of v1 the vector v2 falls around up. In Unity's
        // left-handed space, forward (0,0,1) crossed with (1,0,0) gives (0,1,0), whose dot with up
        // is 1. Crossed with (-1,0,0) it gives (0,-1,0), so -1. Mathf.Sign returns 1 for 0, so a
        // target straight ahead or behind reads as +1.
        float dir = Mathf.Sign(Vector3.Dot(Vector3.Cross(v1, v2), up));
        
        return dir;
    }

    EPickUpDirection CalcuDirection(Vector3 dir)
    {
        Vector3 dirToTarget = dir;
        Vector3 forwardDir = Camera.main.transform.forward;
        float offset = AngleDir(forwardDir, dirToTarget, Vector3.up);
        // Negative means left of the camera's facing. Everything else counts as right, including a
        // target dead ahead or behind, so only two sides ever come back.
        if (offset < 0)
        {
            return EPickUpDirection.PICKUP_DIR_LEFT;
        }
        else
        {
            return EPickUpDirection.PICKUP_DIR_RIGHT;
        }
    }

	public void SetRestTime(int restSecond)
	{
        // Negative input shows as 00:00, and a value equal to the last one written skips the label
        // update.
        if(restSecond < 0)
        {
            restSecond = 0;
        }
        if(restSecond == lastSecond)
        {
            return;
        }
        lastSecond = restSecond;

        if (restSecond < 0)
        {
            restSecond = 0;
        }
        // Splits into minutes and seconds, each padded to at least two digits: 125 becomes 02:05.
        // Minutes are not capped, so 6000 reads 100:00.
        int minus = restSecond / 60;
        int second = restSecond % 60;
        if (timeText != null)
        {
            timeText.text = string.Format("{0:D2}:{1:D2}", minus, second);
        }
	}
	void RefreshNetState()
	{
		// A delay of 300 or more also asks the PVP manager to show its high-delay tips, on every
		// refresh where the delay stays that high.
		int delay = FMatchMsgManager.Instance.GetNetDelay();
        
        if(delay >= 300)
        {
            FPVPManger.Instance.ShowHighDelayTips();
        }
        
		if (uinetinfo != null)
		{
			uinetinfo.RefreshState(delay);
		}
	}

    /// <summary>
    /// Starts or restarts the protection countdown. The first label shows the floored value, e.g.
    /// 4.7 shows 4, and after that Update rewrites the label each frame.
    /// </summary>
    void ShowSenceProtectTime(float duration)
    {
        if (senceProtectTip != null)
        {
            senceProtectTip.SetActive(true);
        }
        senceProtectLeftTime = duration;
        if (senceProetectTimeLabel != null)
        {
            senceProetectTimeLabel.text = Mathf.Floor(senceProtectLeftTime).ToString();
        }
    }

    /// <summary>
    /// Shows or hides this whole GameObject as the event says; a param1 that is not a
    /// PlayerShowUIEvent is ignored. The method returns false for every key.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case GameLogicEventDefs.PLAYER_SHOW_UI:
                {
                    PlayerShowUIEvent evt = param1 as PlayerShowUIEvent;
                    if(evt!=null)
                        this.gameObject.SetActive(evt.showUI);
                }
                break;
            default:
                break;
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// Subscribes each key in eventKeyArray through AttachListenerNext. DetachEvent mirrors it with
    /// DetachListenerNow and is called from OnDestroy.
    /// </summary>
    public void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
    }

    public void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
    }
}
