/*
 * Drives the top-left strip of the front-end HUD. It shows gold, diamond and energy, badges for
 * tasks, mail, settings and welfare, and a network indicator with latency, and it routes its
 * buttons to stage changes, popups and purchase flows. Awake registers the panel with FFrontEndHUD
 * and hides it. Start subscribes to the root event dispatcher, and OnFireEvent keeps labels and
 * badges current until OnDestroy unsubscribes. Update polls connection state once per
 * refreshNetStateInterval while isRefresNetState is true; the reconnect button clears that flag
 * and the FED_Reconnect event sets it again. Energy purchases pass through CheckBuyPowerCount, a
 * confirmation popup and OnCheckIsBuyPower.
 */
using UnityEngine;

using tsf4g_tdr_csharp;
using tdrStruct;
using protocol;

using Holoville.HOTween;

public class FLeftTopPanel : MonoBehaviour, IEventListener
{
    public UILabel labPower;
    public UILabel labGold;
    public UILabel labDiamond;
    public UILabel labMainTitle;

    public GameObject btnReturn;
    public GameObject btnSet;
    public GameObject btnActive;
    public GameObject btnWelfare;
    public GameObject btnMail;
    public GameObject setNew;
    public GameObject btnTask;
    public GameObject btnActiveExpand;
    public GameObject taskNew;

    public UILabel mailNew;
    
    public GameObject blessEffectEnd;
    public GameObject welfareNew;

    public GameObject topBar;
    public GameObject effects;
    [Tooltip("祝福Effect")]
    public Transform blessEffect;
    [Tooltip("祝福Effect爆炸")]
    public Transform blessEffectBomb;

    [Tooltip("祝福EffectTime")]
    public float blessEffectDuring = 1.0f;
    /// <summary>
    /// Guards PlayBlessingEffect so only one flight runs at a time; it is set when the tween starts
    /// and cleared in BlessingEffectEnd.
    /// </summary>
    private bool blessFlying = false;

    public UISprite netStateIcon;

    public GameObject netStateDetailGo;
    public UISprite netStateDetailIcon;
    public UISprite netStateDetailBk;
    public UILabel netStateDetailLabel;
    public UILabel netStateDetailDesc;

    public GameObject reconnectGo;
    public GameObject btnReconnectGo;
    public GameObject reconnectingGo;

    /// <summary>
    /// Update refreshes once Time.time passes this value plus refreshNetStateInterval, e.g. last
    /// refresh at 10.0 s with a 1 s interval means the next refresh is on the first frame after
    /// 11.0 s.
    /// </summary>
    private float lastRefreshNetStateTime = 0;
    private float refreshNetStateInterval = 1f;
    /// <summary>
    /// While false, polling pauses so a manual reconnect's indicator is not overwritten; OnEnable
    /// and FED_Reconnect set it back to true.
    /// </summary>
    private bool isRefresNetState = true;

    /// <summary>
    /// Shown in place of negative delay readings, so a delay of -1 is displayed as "30ms".
    /// </summary>
    public const int Default_NetDelay = 30;

    /// <summary>
    /// Sprite names come in four tiers with a Wifi and a 3G variant each, plus a shared background
    /// per tier; SetNetStateInfo picks the tier from the measured delay.
    /// </summary>
    public const string Gray_Wifi_Sprite_Name = "T_icon_wifi_01";
    public const string Red_Wifi_Sprite_Name = "T_icon_wifi_02";
    public const string Yellow_Wifi_Sprite_Name = "T_icon_wifi_03";
    public const string Green_Wifi_Sprite_Name = "T_icon_wifi_04";

    public const string Gray_3G_Sprite_Name = "T_icon_wifi_05";
    public const string Red_3G_Sprite_Name = "T_icon_wifi_06";
    public const string Yellow_3G_Sprite_Name = "T_icon_wifi_07";
    public const string Green_3G_Sprite_Name = "T_icon_wifi_08";

    public const string Gray_Net_Bk_Sprite_Name = "T_icon_wifi_09";
    public const string Red_Net_Bk_Sprite_Name = "T_icon_wifi_10";
    public const string Yellow_Net_Bk_Sprite_Name = "T_icon_wifi_11";
    public const string Green_Net_Bk_Sprite_Name = "T_icon_wifi_12";

    /// <summary>
    /// Delay text colors, one per tier, paired with the sprites above; as public fields they can be
    /// changed per instance.
    /// </summary>
    public Color Gray_Net_Desc_Color = new Color(0x6E / 255f, 0x6E / 255f, 0x6E / 255f);
    public Color Red_Net_Desc_Color = new Color(0xff / 255f, 0x2f / 255f, 0x08 / 255f);
    public Color Yellow_Net_Desc_Color = new Color(0xe7 / 255f, 0x8c / 255f, 0x27 / 255f);
    public Color Green_Net_Desc_Color = new Color(156 / 255f, 239 / 255f, 008f / 255f);

    [HideInInspector]
    public delegate void ReturnCcall();
    /// <summary>
    /// Set by SetData and invoked by OnReturn; when null the return button does nothing, and
    /// OnDestroy clears it.
    /// </summary>
    private ReturnCcall returnCall;

    /// <summary>
    /// Registers the panel with the HUD as soon as it loads, then hides it; it stays hidden until
    /// SetActiveState shows it, and OnEnable fills the labels at that point.
    /// </summary>
    private void Awake()
    {
        FFrontEndHUD.Instance.leftTopPanel = this;

        gameObject.SetActive(false);
        setNew.SetActive(false);
        mailNew.gameObject.SetActive(false);

        if (btnActiveExpand) 
        {
            btnActiveExpand.gameObject.SetActive(false);
        }

        // Tapping the small signal icon toggles the detail popup through OnNetStateClick.
        if (netStateIcon)
		{
			UIEventListener.Get(netStateIcon.gameObject).onClick = OnNetStateClick;
		}

        if (null != reconnectGo && null != btnReconnectGo)
        {
            reconnectingGo.SetActive(false);
            btnReconnectGo.SetActive(true);
        }
    }

    /// <summary>
    /// Unity runs Start only once the object is first active, and Awake deactivates it, so
    /// listeners are attached on the first show rather than at load.
    /// </summary>
    void Start()
    {
        AttachEvent();
    }

    void Update()
    {
        // Throttles RefreshNetState to one call per interval instead of every frame.
        if (Time.time > lastRefreshNetStateTime + refreshNetStateInterval && isRefresNetState)
        {
            lastRefreshNetStateTime = Time.time;
            RefreshNetState();
        }
    }

    /// <summary>
    /// Unsubscribes and drops the callback. The HUD is checked for null because it may already be
    /// gone during teardown.
    /// </summary>
    void OnDestroy()
    {
        DetachEvent();        
        returnCall = null;

		if (FFrontEndHUD.Instance != null)
		{
        	FFrontEndHUD.Instance.leftTopPanel = null;
		}
    }

    /// <summary>
    /// Reads current values directly, so the labels are correct on each show without waiting for a
    /// change event; energy is shown as current/max, e.g. "40/120".
    /// </summary>
    void OnEnable()
    {
        this.labGold.text = FGlobalPlayerData.Instance.Gold.ToString();
        this.labDiamond.text = FGlobalPlayerData.Instance.Diamond.ToString();
        this.labPower.text = string.Format("{0}/{1}", FGlobalPlayerData.Instance.Energy, FGlobalPlayerData.Instance.Maxenergy);

        SetPointTips();
        isRefresNetState = true;
        // Net polling restarts on every show and the detail popup starts closed.
        RefreshNetState();
        netStateDetailGo.SetActive(false);

        // Invoke looks the method up by its string name, so renaming DelaySendHeartBeat without
        // changing this string silently stops the heartbeat.
        Invoke("DelaySendHeartBeat", 3f);
    }

    void OnDisable()
    {

    }

    void DelaySendHeartBeat()
    {
        FNetMsgManager.Instance.SendHeartBeat(true);
    }  

    /// <summary>
    /// The task badge is shown only when a task is complete and the task system is not disabled;
    /// every other case hides it.
    /// </summary>
    void SetTaskPoint()
    {
        if (FGameRoot.Instance.taskSysMgr.CheckTaskComplete())
        {
            if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_TaskSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
            {
                if (taskNew)
                {
                    taskNew.gameObject.SetActive(false);
                }
            }
            else
            {
                if (taskNew)
                {
                    taskNew.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            if (taskNew)
            {
                taskNew.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Recomputes all badges from their managers. The mail badge shows the unread count and is
    /// hidden at zero or below.
    /// </summary>
    public void SetPointTips()
    {
        SetTaskPoint();

        //Check Mail 
        if (FMailManager.Instance.GetUnReadMailNum() <= 0)
        {
            mailNew.gameObject.SetActive(false);
        }
        else
        {
            mailNew.gameObject.SetActive(true);
            mailNew.text = FMailManager.Instance.GetUnReadMailNum().ToString();
        }
        // Check Setting
        if ((FGlobalMiscData.Instance.showMainVersionUpdateNew && !FGlobalMiscData.Instance.isSpecialVersionClicked) || FGlobalMiscData.Instance.SecondCodeNew)
        {
            setNew.SetActive(true);
        }
        else
        {
            setNew.SetActive(false);
        }

        if (welfareNew)
        {
            welfareNew.SetActive(FWelfareMgr.Instance.IsShowNewPoint());
        }
    }

    /// <summary>
    /// On the main page the settings, activity, mail and welfare buttons are shown, and welfare
    /// only if CheckHasWelfare is true. Sub-pages show only the return button. btnActiveExpand and
    /// btnTask are always hidden here; OnActiveExpand and ShowTaskButton show them again.
    /// </summary>
    public void SetMainPageType(bool isMainPage)
    {
        if (btnReturn)
        {
            btnReturn.SetActive(!isMainPage);
        }
        if (btnSet)
        {
            btnSet.SetActive(isMainPage);
        }
        if(btnActive)
        {
            // While isAppleReview is set, the activity button stays hidden whatever the page type.
            if (FGlobalMiscData.Instance.isAppleReview)
            {
                btnActive.SetActive(false);
            }
            else
            {
                btnActive.SetActive(isMainPage);
            }
        }
        if (btnActiveExpand)
        {
            btnActiveExpand.SetActive(false);
        }
        if (btnMail)
        {
            btnMail.SetActive(isMainPage);
        }
        if (btnTask)
        {
            btnTask.SetActive(false);
        }
        if (btnWelfare)
        {
            btnWelfare.SetActive(isMainPage ? FWelfareMgr.Instance.CheckHasWelfare() : false);
        }
    }

    /// <summary>
    /// Sets the data 首页不需要传递任何参数
    /// </summary>
    /// <param name="call">Call.</param>
    public void SetData(ReturnCcall call = null, string mainTitle = null, string subTitle = null)
    {
        // Overwritten on every call, so calling with no callback clears a previous one.
        returnCall = call;

        SetTilte(mainTitle, subTitle);

        if (btnTask)
        {
            btnTask.SetActive(false);
        }

		// When called after SetMainPageType(true), this hides the activity button that call had
		// shown.
		if (btnActive)
		{
			btnActive.SetActive(false);
		}
    }

    /// <summary>
    /// A null argument leaves that part unchanged. With only a subtitle given, it is appended to
    /// the existing text, so repeated calls accumulate.
    /// </summary>
    public void SetTilte(string mainTitle = null, string subTitle = null)
    {
        if (mainTitle != null)
        {
			labMainTitle.text = mainTitle;
			labMainTitle.gameObject.SetActive(true);
        }

        if (subTitle != null)
        {
			// The label's color markup wraps the subtitle, e.g. "Shop" with "Gold" becomes
			// "Shop[9aeaff]-Gold[-]".
			labMainTitle.text = labMainTitle.text + "[9aeaff]-" + subTitle + "[-]";
        }
    }

    public void OnReturn()
    {
        if (returnCall != null)
        {
            returnCall();
        }
    }

    /// <summary>
    /// Settings, mail and welfare all push a new stage with a fade and fade out the left-bottom and
    /// main-page panels, each of which may be absent.
    /// </summary>
    public void OnSettings()
    {
        FFrontEndHUD.Instance.uiStageCurtain.PushStageFade(typeof(FFESettingState), null);
        if (FFrontEndHUD.Instance.leftBottomPanel)
        {
            FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
        }
        if (FFrontEndHUD.Instance.mainPagePanel)
        {
            FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
        }
    }

    public void OnMail()
    {
        FFrontEndHUD.Instance.uiStageCurtain.PushStageFade(typeof(FFEMailState), null);
        if (FFrontEndHUD.Instance.leftBottomPanel)
        {
            FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
        }
        if (FFrontEndHUD.Instance.mainPagePanel)
        {
            FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
        }
    }
    public void OnActive()
    {
        AmsManager.Instance.ShowGongGaoDialog();
    }

    public void OnWelfare()
    {
        FFrontEndHUD.Instance.uiStageCurtain.PushStageFade(typeof(FFEWelfareState), null);
        if (FFrontEndHUD.Instance.leftBottomPanel)
        {
            FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
        }
        if (FFrontEndHUD.Instance.mainPagePanel)
        {
            FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
        }
    }

    /// <summary>
    /// Swaps the expand button for the activity button; the ShowActive methods below call it before
    /// opening their panels.
    /// </summary>
    public void OnActiveExpand()
    {
        if (btnActiveExpand)
        {
            btnActiveExpand.SetActive(false);
        }
        if (btnActive)
        {
            btnActive.SetActive(true);
        }
    }

    public void OnTask()
    {
        // When the task system is disabled, only a message popup is shown.
        if (FSysAccessController.Instance.CheckAccessState(FSysAccessController.SystemType.TYPE_TaskSystem) == FSysAccessController.AccessState.FSAS_DISABLE)
        {
            FPopMsgMgr.Instance.Show(FTableMgr.Instance.GetPopMsgStr(400022), POPMSG_TYPE.OK);
        }
        else
        {
            if (FFrontEndHUD.Instance.taskSysPanel)
            {
                // The task panel is switched to its main tab before the stage changes, so it opens
                // on that tab.
                FFrontEndHUD.Instance.taskSysPanel.ChangeToMainTaskTog();
            }
            // Unlike settings and mail, which push a stage, this replaces the current stage.
            FFrontEndHUD.Instance.uiStageCurtain.ReplaceStageFade(typeof(FFETaskSysState), null);

            if (FFrontEndHUD.Instance.leftBottomPanel)
            {
                FFrontEndHUD.Instance.leftBottomPanel.ActionFadeOut();
            }
            if (FFrontEndHUD.Instance.mainPagePanel)
            {
                FFrontEndHUD.Instance.mainPagePanel.ActionFadeOut();
            }
        }
    }

    public void OnBuyPower()
    {
        HandleRechargePower();
    }

    public void OnBuyGold()
    {
        FFrontEndHUD.Instance.buyGoldPanel.Show();
    }

    // 「点击充值-确认充值-gsdk充值界面-充值」
    public void OnBuyDiamond() 
    {
        // 关闭充值功能，显示充值不可用的提示
        if (!GMSDK.Instance.cdnConfig.allowAndroidPayment)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, GMSDKLocalization.MSG_ANDROID_PAYMENT_CLOSED);
            return;
        }

        // Returns early when the recharge state is already current, so repeated taps do not
        // re-enter it.
        if (FFEStateManager.Instance.CheckIsCurrent(typeof(FFERechargeState)))
        {
            return;
        }

        FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState));
    }

    // 「点击充值-确认充值-gsdk充值界面-充值」
    public void OnBuyDiamond2(string channel = null) 
    {
        if (!GMSDK.Instance.cdnConfig.allowAndroidPayment)
        {
            FPopMsgMgr.Instance.Show(POPMSG_TYPE.TIPS, GMSDKLocalization.MSG_ANDROID_PAYMENT_CLOSED);
            return;
        }

        if (FFEStateManager.Instance.CheckIsCurrent(typeof(FFERechargeState)))
        {
            return;
        }

        FFEStateManager.Instance.ReplaceState(typeof(FFERechargeState), channel);
    }

    /// <summary>
    /// The enter tween plays only on a hidden-to-shown change; hiding, or re-showing an already
    /// active panel, just sets the active flag.
    /// </summary>
    public void SetActiveState(bool state)
    {
        if (state != this.gameObject.activeSelf)
        {
            var tweenPlay = this.gameObject.GetComponent<FUITweenPlay>();
            if (tweenPlay && state == true)
            {
                tweenPlay.PlayEnter();
            }
        }

        this.gameObject.SetActive(state);
    }

    #region
    /// <summary>
    /// Subscribes to thirteen event keys. DetachEvent must list the same keys, or the dispatcher
    /// keeps a reference to a destroyed panel.
    /// </summary>
    public virtual void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, (int)FEventDefine.FED_GoldChange);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, (int)FEventDefine.FED_DiamondChange);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, (int)FEventDefine.FED_EnergyChange);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, (int)FEventDefine.FED_OpenBuyGold);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, (int)FEventDefine.FED_RspBuyGold);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, (int)FEventDefine.FED_ConfirmBuyGold);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, (int)FEventDefine.FED_ChargeBuyDiamond);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, (int)FEventDefine.FED_WhenPopMsgJump);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, (int)FEventDefine.FED_Reconnect);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, (int)FEventDefine.FED_OnWelfareChange);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, (int)FEventDefine.FED_EnterState);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, (int)FEventDefine.FED_CloseMailDetail);
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, (int)FEventDefine.FED_OnTaskUpdate);

    }

    public virtual void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, (int)FEventDefine.FED_GoldChange);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, (int)FEventDefine.FED_DiamondChange);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, (int)FEventDefine.FED_EnergyChange);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, (int)FEventDefine.FED_OpenBuyGold);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, (int)FEventDefine.FED_RspBuyGold);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, (int)FEventDefine.FED_ConfirmBuyGold);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, (int)FEventDefine.FED_ChargeBuyDiamond);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, (int)FEventDefine.FED_WhenPopMsgJump);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, (int)FEventDefine.FED_Reconnect);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, (int)FEventDefine.FED_OnWelfareChange);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, (int)FEventDefine.FED_EnterState);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, (int)FEventDefine.FED_CloseMailDetail);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, (int)FEventDefine.FED_OnTaskUpdate);
    }

    /// <summary>
    /// Always returns false. Gold and diamond take the new value from param1, while energy re-reads
    /// both globals because the event carries no maximum.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case (int)FEventDefine.FED_GoldChange:
                this.labGold.text = param1.ToString();        
        		break;
            case (int)FEventDefine.FED_DiamondChange:
                this.labDiamond.text = param1.ToString();
                break;
            case (int)FEventDefine.FED_EnergyChange:
                this.labPower.text = string.Format("{0}/{1}", FGlobalPlayerData.Instance.Energy, FGlobalPlayerData.Instance.Maxenergy);
                break;
            // Buy Diamond
            case (int)FEventDefine.FED_ChargeBuyDiamond:
                OnBuyDiamond2(param1 as string);
                break;
            case (int)FEventDefine.FED_OpenBuyGold:
                OnBuyGold();
		        break;
            // A null response is ignored. Otherwise param1 is cast to CSBuyRes, and any other type
            // throws InvalidCastException.
            case (int)FEventDefine.FED_RspBuyGold:
                if (param1 != null)
                {
                    FFrontEndHUD.Instance.buyGoldPanel.RefreshShowData();
                    FFrontEndHUD.Instance.buyGoldPanel.GetTotalGold((CSBuyRes)param1);
                }
                break;
            case (int)FEventDefine.FED_ConfirmBuyGold:
                FFrontEndHUD.Instance.buyGoldPanel.RefreshShowData();
                break;
            // Restores polling and resets the reconnect widgets to the button state after a
            // reconnect attempt ends.
            case (int)FEventDefine.FED_Reconnect:
                RefreshNetState();
                isRefresNetState = true;
                reconnectingGo.SetActive(false);
                btnReconnectGo.SetActive(true);
                break;
            case (int)FEventDefine.FED_WhenPopMsgJump:
                {
                    // param1 must be an FMaterialGuideInfo; its type, resId and quality are passed
                    // on to the material guide panel.
                    if (param1 != null)
                    {
                        FMaterialGuideInfo guideObj = (FMaterialGuideInfo)param1;
                        FFrontEndHUD.Instance.UIMaterialGuide.Show(guideObj.type, guideObj.resId, guideObj.quality);
                    }
                }
                break;
            case (int)FEventDefine.FED_OnWelfareChange:
                if (welfareNew)
                {
					welfareNew.SetActive(FWelfareMgr.Instance.IsShowNewPoint());
                }                
                break;
            // On each state entry the welfare button is shown only while the main-page panel is
            // active and welfare exists.
            case (int)FEventDefine.FED_EnterState:
                {
                    if (btnWelfare)
                    {
                        btnWelfare.SetActive(FFrontEndHUD.Instance.mainPagePanel.gameObject.activeSelf ? FWelfareMgr.Instance.CheckHasWelfare() : false);
                    }
                    if (welfareNew)
                    {
                        welfareNew.SetActive(FWelfareMgr.Instance.IsShowNewPoint());
                    }
                }
                break;
            case (int)FEventDefine.FED_CloseMailDetail:
                if (welfareNew)
                {
                    welfareNew.SetActive(FWelfareMgr.Instance.IsShowNewPoint());
                }
                break;
            case (int)FEventDefine.FED_OnTaskUpdate:
                SetTaskPoint();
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

    /// <summary>
    /// Ignored while a flight is running. The burst is first placed at the target, then the effect
    /// tweens linearly to the target over blessEffectDuring seconds, and HOTween disposes of the
    /// tween when it completes.
    /// </summary>
    public void PlayBlessingEffect(Transform target)
    {
        if (!blessFlying)
        {
            if (blessEffect != null)
            {
                // A null target logs the same message as a null effect and leaves blessFlying
                // unchanged.
                if (target != null)
                {
                    blessFlying = true;
                    blessEffectBomb.position = target.position;

                    effects.SetActive(true);
                    blessEffect.gameObject.SetActive(true);

                    TweenParms parms = new TweenParms();
                    parms.AutoKill(true);
                    parms.Prop("position", target.position);
                    parms.Ease(EaseType.Linear);
                    // blessEffect.position is read here, before the tween moves it, so the start
                    // position travels to BlessingEffectEnd as the callback parameter.
                    parms.OnComplete(BlessingEffectEnd, blessEffect.position);
                    HOTween.To(blessEffect, blessEffectDuring, parms);
                }
                else
                {
                    FDebug.LogError("blessEffect is null");
                }
            }
            else
            {
                FDebug.LogError("blessEffect is null");
            }
        }
    }

    void BlessingEffectEnd(TweenEvent e)
    {
        // This is the Vector3 captured at tween setup; it puts the effect back at its rest
        // position for the next flight.
        Vector3 originPos = (Vector3)e.parms[0];

        if (blessEffect)
        {
            blessEffect.position = originPos;
            blessEffect.gameObject.SetActive(false);
            effects.SetActive(false);
        }
        else
        {
            FDebug.LogError("blessEffect is null");
        }

        blessEffectEnd.SetActive(true);
        blessEffectBomb.gameObject.SetActive(true);
        // The burst stays visible for one second and is then hidden by CloseBlessEffect, again
        // invoked by name.
        Invoke("CloseBlessEffect", 1);

        // Cleared now rather than after the burst, so a new flight may start while the previous
        // burst is still showing.
        blessFlying = false;
    }

    void CloseBlessEffect()
    {
        blessEffectEnd.SetActive(false);
        blessEffectBomb.gameObject.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Offers an energy purchase when Energy is below MaxTotalEnergy; otherwise it shows a notice
    /// that energy is enough.
    /// </summary>
    void HandleRechargePower()
    {
        FGlobalPlayerData playerData = FGlobalPlayerData.Instance;

        FGlobalMiscData.Instance.BeaconUploadVigorType = "formal";

        if (playerData.Energy < playerData.MaxTotalEnergy)
        {
            if (CheckBuyPowerCount())
            {
                // The price row is for the next purchase: with 2 bought, row 3 is looked up. A
                // missing row only logs and shows no popup.
                ResBuyPowerCfg recordTab = FTableMgr.Instance.buyPowerCfg.FindRecord(playerData.BuyPowerCount + 1);
                if (recordTab == null)
                {
                    FDebug.Log("ResBuyPowerCfg is null!!!");
                    return;
                }

                // The message is formatted with the diamond cost, the energy gained and the
                // purchases left, e.g. a maximum of 5 with 2 bought gives 3.
                string msgInfo = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.BUY_POWER_VERIFY), recordTab.iDiamondRequired, recordTab.iPowerAdd, playerData.MaxBuyPowerCount - playerData.BuyPowerCount);
                FPopMsgMgr.Instance.Show(msgInfo, POPMSG_TYPE.OK_NO, null, OnCheckIsBuyPower);
            }
        }
        else
        {
            FPopMsgMgr.Instance.Show(FPopMsgID.POWER_IS_ENOUGH, POPMSG_TYPE.OK);
        }
    }

    /// <summary>
    /// The server purchase request is sent only when the player confirms the popup.
    /// </summary>
    void OnCheckIsBuyPower(bool isTrue)
    {
        if (!isTrue)
            return;

        FGameRoot.Instance.businessMgr.HandleBuyPower();
    }

    /// <summary>
    /// Returns true only when need is at most Energy. Otherwise it returns false, even after
    /// offering a purchase, so the caller must stop its action. For example, need 6 with energy 5
    /// prompts and returns false.
    /// </summary>
    public bool CheckIsEnoughPower(int need)
    {
        FGlobalPlayerData playerData = FGlobalPlayerData.Instance;

        if (need > playerData.Energy)
        {
            if (CheckBuyPowerCount())
            {
                ResBuyPowerCfg recordTab = FTableMgr.Instance.buyPowerCfg.FindRecord(playerData.BuyPowerCount + 1);
                if (recordTab == null)
                {
                    FDebug.Log("ResBuyPowerCfg is null!!!");
                    return false;
                }
                string msgInfo = string.Format(FTableMgr.Instance.GetPopMsgStr(FPopMsgID.POWER_IS_OVER), recordTab.iDiamondRequired, recordTab.iPowerAdd, playerData.MaxBuyPowerCount - playerData.BuyPowerCount);
                FPopMsgMgr.Instance.Show(msgInfo, POPMSG_TYPE.OK_NO, null, OnCheckIsBuyPower);
            }
            return false;
        }
        return true;
    }

    void OnCheckIsBuyDiamod(bool isTrue)
    {
        if (!isTrue)
            return;

        OnBuyDiamond2("TiliVipUp");
    }

    /// <summary>
    /// Returns true while purchases remain. When the count is used up, it offers a recharge only if
    /// a next VIP row exists and the last VIP row allows more purchases than the current maximum;
    /// otherwise it shows a plain notice. It returns false in both of those cases.
    /// </summary>
    bool CheckBuyPowerCount()
    {
        FGlobalPlayerData playerData = FGlobalPlayerData.Instance;
        if (playerData.BuyPowerCount >= playerData.MaxBuyPowerCount)
        {
            ResVipCfg recordTabCur = FTableMgr.Instance.vipcfg.FindRecord(FGlobalPlayerData.Instance.VipLevel + 1);
            // GetRecord is given Count - 1, so it is assumed to take a zero-based index for the
            // last row.
            ResVipCfg recordTabMax = FTableMgr.Instance.vipcfg.GetRecord(FTableMgr.Instance.vipcfg.Count - 1);
            if (recordTabCur != null && recordTabMax != null && recordTabMax.iVigorBuyCount > playerData.MaxBuyPowerCount)
            {
                FPopMsgMgr.Instance.Show(FPopMsgID.BUY_POWER_COUNT_IS_OVER1, POPMSG_TYPE.OK_NO, null, OnCheckIsBuyDiamod, FTableMgr.Instance.GetPopMsgStr(154));
            }
            else
            {
                FPopMsgMgr.Instance.Show(FPopMsgID.BUY_POWER_COUNT_IS_OVER2, POPMSG_TYPE.OK);
            }
            return false;
        }
        return true;
    }

    public void ShowTaskButton()
    {
        if (btnTask)
        {
            btnTask.SetActive(true);
        }
    }
    public void ShowActiveNotify()
    {
        OnActiveExpand();
        FFrontEndHUD.Instance.ActivePanel.ShowPanel(true);
    }

    public void ShowActiveRecomm()
    {
        OnActiveExpand();
        FFrontEndHUD.Instance.ActivePanel.ShowPanel(false);
    }

    public void ShowActiveMonthSign()
    {
        OnActiveExpand();
        FFrontEndHUD.Instance.uiMonthAwardPanel.ShowPanel();
    }

    /// <summary>
    /// Polling is paused so the next RefreshNetState does not hide the reconnecting indicator;
    /// FED_Reconnect re-enables it.
    /// </summary>
    public void BtnReconnectOnClick()
    {
        isRefresNetState = false;
        FNetMsgManager.Instance.BeginReconnect(false);
        reconnectingGo.SetActive(true);
        btnReconnectGo.SetActive(false);
    }

    public void OnNetStateClick(GameObject go)
    {
        if (netStateDetailGo)
        {
            netStateDetailGo.SetActive(!netStateDetailGo.activeSelf);
        }
        // switch on debug panel
        if (FTestCasePanel.EnableGM && FGameRoot.Instance != null && FGameRoot.Instance.debugPanel != null)
        {
            FGameRoot.Instance.debugPanel.ShowHUD = !FGameRoot.Instance.debugPanel.ShowHUD;
        }
    }

    void RefreshNetState()
    {
        // The small icon shows only when connected, and the reconnect group shows otherwise.
        // Inside that group the button is shown for Disconnected and the spinner for Connecting,
        // and other states show neither.
        NetState netState = FGameRoot.Instance.gcpConnection.GetNetState();
        reconnectGo.SetActive(netState != NetState.Connected);
        netStateIcon.gameObject.SetActive(netState == NetState.Connected);
        btnReconnectGo.SetActive(netState == NetState.Disconnected);
        reconnectingGo.SetActive(netState == NetState.Connecting);

        // When reachability is neither LAN nor carrier data, the sprites and label keep their last
        // values.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            SetNetStateInfo(true);
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            SetNetStateInfo(false);
        }
    }

    /// <summary>
    /// Delay tiers are: green below delayInterval, yellow below 500, red below 2000, and gray above
    /// that. For example, 350 ms is yellow, and negative readings fall in green.
    /// </summary>
    void SetNetStateInfo(bool isWifi)
    {
        netStateDetailLabel.text = FTableMgr.Instance.GetPopMsgStr(isWifi ? 463 : 464);

        int netDelay = FPVPManger.Instance.GetNetDelay();

		int delayInterval = 200;
		// With mobile delay display disabled on a mobile network, the threshold becomes 100000, so
		// any delay under it shows as green, e.g. 350 ms is green instead of yellow.
		if (FGlobalMiscData.Instance.IsDisableModbileNetDelayDisplay && Utility.IsInMobileNet())
		{
			delayInterval = 100000;
		}

        if (netDelay < delayInterval)
        {
            SetNetStateDetailInfo(isWifi ? Green_Wifi_Sprite_Name : Green_3G_Sprite_Name, Green_Net_Bk_Sprite_Name, netDelay, Green_Net_Desc_Color);
        }
        else if (netDelay < 500)
        {
            SetNetStateDetailInfo(isWifi ? Yellow_Wifi_Sprite_Name : Yellow_3G_Sprite_Name, Yellow_Net_Bk_Sprite_Name, netDelay, Yellow_Net_Desc_Color);
        }
        else if (netDelay < 2000)
        {
            SetNetStateDetailInfo(isWifi ? Red_Wifi_Sprite_Name : Red_3G_Sprite_Name, Red_Net_Bk_Sprite_Name, netDelay, Red_Net_Desc_Color);
        }
        else
        {
            SetNetStateDetailInfo(isWifi ? Gray_Wifi_Sprite_Name : Gray_3G_Sprite_Name, Gray_Net_Bk_Sprite_Name, netDelay, Gray_Net_Desc_Color);
        }
    }

    /// <summary>
    /// The small icon and the detail icon get the same sprite. The text is the delay plus "ms",
    /// with negative delays shown as 30 and anything above 999 capped as "999+ms", e.g. 1500 ms
    /// shows "999+ms" in red.
    /// </summary>
    void SetNetStateDetailInfo(string stateIcon, string stateBk, int netDelay, Color stateDescColor)
    {
        netStateIcon.spriteName = stateIcon;
        netStateDetailBk.spriteName = stateBk;
        netStateDetailIcon.spriteName = stateIcon;
        netStateDetailDesc.text = (netDelay < 0 ? Default_NetDelay : netDelay) + "ms";
        if (netDelay > 999)
        {
            netStateDetailDesc.text = "999+ms";
        }
        netStateDetailDesc.color = stateDescColor;
    }
}
