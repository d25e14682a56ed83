/*
 * Shows VIP rights one level at a time. The previous and next buttons, or a horizontal drag, slide
 * the content out, update it and slide it back. curVip changes as soon as a switch starts, but the
 * text, ad and award button refresh only in OnTweenFinish, which the tween reaches by name through
 * eventReceiver. The award box lists curVip's one-time gifts and sends a claim request. A toggle
 * sends whether the player's VIP shows in game, and both actions are guarded by short Invoke
 * cooldowns.
 */
using UnityEngine;

public class FVipRightView : MonoBehaviour
{
	public GameObject btnNextVipRight;

	public GameObject btnPrevVipRight;

    public UILabel labTitle;

    public UILabel labRightDesc;

    public GameObject right;

    public TweenPosition twnRight;

    public UITexture ad;

	public UIButton btnVipAwardOpen;

	public GameObject btnEffect;

    //VIP奖励领取
    public GameObject vipAwardBox;

    public UIButton btnVipAward;

	public GameObject btnAwardBoxClose;

	public GameObject awardRoot;

	public UILabel vipAwardTitle;

	public FUIItem[] awards;

	public FToggleBtn togShowGameVip;

	public UIScrollView vipInfoScrollView;

    private TweenPosition tween;

    /// <summary>
    /// Accumulated drag distance along x; reset to 0 whenever a tween starts.
    /// </summary>
    private float tweenMoveX = 0;

    /// <summary>
    /// True from the start of a level switch until the slide-out tween finishes; drag-triggered
    /// switches are blocked while it is set.
    /// </summary>
    private bool isTweenMove = false;

    /// <summary>
    /// 当前vip等级
    /// </summary>
    private int curVip = 0;

	private bool isBtnVipAwardClick = false;

	private bool isTogShowGameVipClick = false;


    void Awake()
    {
		UIEventListener.Get (btnNextVipRight).onClick = OnBtnNextVipRightClick;

		UIEventListener.Get (btnPrevVipRight).onClick = OnBtnPrevVipRightClick;

		UIEventListener.Get(btnVipAwardOpen.gameObject).onClick = OnBtnVipAwardOpen;

        UIEventListener.Get(btnAwardBoxClose).onClick = OnBtnAwardBoxClose;

        UIEventListener.Get(btnVipAward.gameObject).onClick = OnBtnVipAwardClick;

        UIEventListener.Get(togShowGameVip.gameObject).onClick = OnTogShowGameVipClick;

        tween = twnRight;
        tween.eventReceiver = gameObject;
        // The finish callback is wired by method name, so renaming OnTweenFinish stops the slide
        // back in.
        tween.callWhenFinished = "OnTweenFinish";
        tween.enabled = false;
    }

    void OnDestroy()
    {
        Resources.UnloadAsset(ad.mainTexture);
        ad.mainTexture = null;
    }
    


    public void Show(int curVip=0,int curExp=0)
    {

	    gameObject.SetActive(true);
        
        // A level of 0 or below, or one missing from the VIP table, is shown as level 1.
        if (curVip<=0 || FTableMgr.Instance.vipcfg.FindRecord(curVip) == null)
        {
            curVip = 1;
        }
	
		this.curVip = curVip;
      
		SetVipInfo (curVip);

		// The in-game VIP toggle is offered only to players with a VIP level above 0.
		togShowGameVip.gameObject.SetActive (FGlobalPlayerData.Instance.VipLevel > 0);
		togShowGameVip.SetToggle (FGlobalPlayerData.Instance.IsShowGameVip);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }





    private void SetVipInfo(int vip)
    {
        // Title and description change only if the level is in the table; button states, the
        // panel's VIP ad, scroll position and award button are refreshed in every case.
        tdrStruct.ResVipCfg vipCfg = FTableMgr.Instance.vipcfg.FindRecord(vip);
        if (vipCfg != null)
        {
            labTitle.text = string.Format("VIP {0} {1}", vip, FTableMgr.Instance.GetPopMsgStr(479));
            labRightDesc.text = FTableMgr.BytesToString(ref vipCfg.szDecri);
        }
        curVip = vip;
        CheckEnableVip();
        // 设置充值广告
        if (FFrontEndHUD.Instance.rechargeDiamondPanel != null)
        {
            FFrontEndHUD.Instance.rechargeDiamondPanel.SetVipTipsAD(vip);
        }
        this.vipInfoScrollView.ResetPosition();
        this.RefreshData();
    }

    /// <summary>
    /// 检查vip权限切换按钮是否可用
    /// </summary>
    private void CheckEnableVip()
    {
        // Level 1 is the lowest, so prev hides at 1 or below; next hides when there is no record
        // for curVip + 1.
        if (curVip <= 1)
        {
			btnPrevVipRight.SetActive(false);
        }
        else
        {
			btnPrevVipRight.SetActive(true);
        }

        if (FTableMgr.Instance.vipcfg.FindRecord(curVip + 1) == null)
        {
			btnNextVipRight.SetActive(false);
        }
        else
        {
			btnNextVipRight.SetActive(true);
        }
    }


    //显示vip权限信息右边界面的滑动
    //和vip的权限切换无关
    void OnDrag(GameObject btn, Vector2 vec)
    {        
        // A drag of more than 200 units right shows the previous level and more than 200 left
        // shows the next, if that button is visible; the distance keeps adding up until a tween
        // resets it.
        tweenMoveX += vec.x;

        if (isTweenMove)
        {
            return;
        }else if (tweenMoveX > 200)
        {
           
            //切换到前一个VIP权限
            if (btnPrevVipRight.activeSelf)
            {
                OnBtnPrevVipRightClick(null);
            }
        }else if(tweenMoveX < -200)
        {
            //切换到下一个VIP权限
            if (btnNextVipRight.activeSelf)
            {
                OnBtnNextVipRightClick(null);
            }   
        }
    }

    /// <summary>
    /// 切换到后一个VIP的权限说明
    /// </summary>
    void OnBtnNextVipRightClick(GameObject btn)
    {
        //切换到下一个vip权限
        ++curVip;
        // curVip has already moved, so CheckEnableVip in OnTweenMove sets the buttons for the
        // target level. Example: from level 3 the content slides from its current x to -600 and
        // the buttons reflect level 4.
        isTweenMove = true;
        OnTweenMove(twnRight.transform.localPosition.x, -600);

    }
    /// <summary>
    /// 切换到前一个VIP的权限说明
    /// </summary>
    void OnBtnPrevVipRightClick(GameObject btn)
    {
        //切换到前一个vip权限
        --curVip;
        isTweenMove = true;
        OnTweenMove(twnRight.transform.localPosition.x, 600);
    }

    
    /// <summary>
    /// 设置动画播放的起点和终点位置
    /// </summary>
    /// <param name="fX">起点位置</param>
    /// <param name="tX">终点位置</param>
    private void OnTweenMove(float fX, float tX)
    {
        CheckEnableVip();
        tween.from.x = fX;
        tween.to.x = tX;
        tween.ResetToBeginning();
        tween.enabled = true;
        tweenMoveX = 0;
    }

    /// <summary>
    /// 动画播放结束时的回调，在这里面完成界面背后的一些设置
    /// </summary>
    private void OnTweenFinish()
    {
        // The first finish restarts the tween from the mirrored position back to 0 (for example
        // -600 becomes 600) and loads the new level while it is off screen. isTweenMove is
        // cleared, so the second finish does nothing.
        if (isTweenMove)
        {
            isTweenMove = false;
            OnTweenMove(-twnRight.transform.localPosition.x, 0);
            SetVipInfo(curVip);
        }
    }

	/// <summary>
	/// vip奖励框关闭
	/// </summary>
	/// <param name="btn">Button node.</param>
	void OnBtnAwardBoxClose (GameObject btn)
	{
		vipAwardBox.SetActive (false);
	}
	
	private void OnBtnVipAwardOpen(GameObject btn)
	{
		vipAwardBox.SetActive(true);
		vipAwardTitle.text = string.Format(FTableMgr.Instance.GetPopMsgStr(480), curVip);
		
		// All slots start hidden; only the first h of them receive gift data.
		for (int i=0; i < awards.Length; ++i)
		{
			awards[i].gameObject.SetActive(false);
		}

		tdrStruct.ResVipCfg vipCfg = FTableMgr.Instance.vipcfg.FindRecord(curVip);
		if (vipCfg != null)
		{
			tdrStruct.ResGiftItem giftItem = null;
			
			// h is capped by both the slot count and the gift count.
			int h = Mathf.Min(awards.Length, vipCfg.iOnceGiftCount);
			for (int i = 0; i <h; ++i)
			{
				giftItem = vipCfg.astOnceGifts[i];
				awards[i].SetData(giftItem.iResID, giftItem.iRevID, giftItem.iNum);
			}
			
			// Centres the filled slots. Example: 5 slots and 3 gifts give (5 - 3) * 0.5 * 110 - 55
			// = 55.
			float beginX = (awards.Length - h) * 0.5f * 110 - 55;
			awardRoot.transform.localPosition = new Vector3(beginX, 0);
		}

		btnVipAward.gameObject.SetActive(true);
	}
	
	private void OnBtnVipAwardClick(GameObject btn)
	{

		// Repeat clicks are ignored for 2 seconds. The claim is for the level on display, not
		// necessarily the player's own level.
		if (isBtnVipAwardClick)
		{
			return;
		}
		
		isBtnVipAwardClick = true;
		Invoke("BtnVipAwardCoolTimer", 2.0f);

        FGameRoot.Instance.rechargeMgr.HandleVipGiftGetReq(curVip);
    }

	private void BtnVipAwardCoolTimer()
	{
		isBtnVipAwardClick = false;
	}

	
	public void RefreshData()
	{
		bool isEnableVipAward = false;
		bool isEnableVipAwardEffect = false;
		
		// vipFlag is indexed by level minus one. Example: player VIP 3 viewing level 5 with
		// vipFlag[4] == 0 sees a gray open button, no effect and a disabled claim button.
		sbyte[] vipFlag = FGameRoot.Instance.rechargeMgr.vipFlag;
		if ((vipFlag != null) && (curVip > 0) &&
		    (curVip <= vipFlag.Length) && //当前展示的Vip权限属于有效范围
		    (vipFlag[curVip - 1] == 0)) //还没有领取
		{
			isEnableVipAward = true;
		}
		
		if (curVip <= FGlobalPlayerData.Instance.VipLevel)
		{
			isEnableVipAwardEffect = true;
		}
		
		btnVipAwardOpen.gameObject.SetActive(isEnableVipAward);
		btnEffect.SetActive(isEnableVipAwardEffect && isEnableVipAward);
		
		if (isEnableVipAwardEffect)
		{
			btnVipAwardOpen.defaultColor = Color.white;
			btnVipAwardOpen.UpdateColor(true);
		}
		else
		{
			btnVipAwardOpen.defaultColor = Color.gray;
			btnVipAwardOpen.UpdateColor(true);
		}
		
		btnVipAward.isEnabled = isEnableVipAwardEffect;
	}


	public void GetVipAwardSuc()
	{
		// Marks the displayed level as claimed in the shared rechargeMgr.vipFlag array so later
		// RefreshData calls hide the open button, then closes the box after 1 second if it is
		// still open.
		btnVipAwardOpen.gameObject.SetActive(false);
		
		sbyte[] vipFlag = FGameRoot.Instance.rechargeMgr.vipFlag;
		if ((curVip >0) && (vipFlag!=null) && (curVip <= vipFlag.Length))
		{
			vipFlag[curVip-1] = 1;
		}
		
		btnVipAward.gameObject.SetActive(false);
		
		Invoke("DelayHide", 1);
	}
	
	private void DelayHide()
	{
		if (vipAwardBox.activeSelf)
		{
			vipAwardBox.SetActive(false);
		}
	}


	private void OnTogShowGameVipClick(GameObject go)
	{
		if (isTogShowGameVipClick)
		{
			return;
		}
		
		// Clicks within 1 second of the previous one are ignored.
		isTogShowGameVipClick = true;
		Invoke("DelayTogShowGameVipClick", 1.0f);
		
		// The stored flag is the toggle's result, and the request sends its negation for
		// Bit_HideVipInfo.
		FGlobalPlayerData.Instance.IsShowGameVip = togShowGameVip.Toggle();
        FGameRoot.Instance.loginMgr.HandleSwitchChangeReq((ulong)FServerSwitchChange.Bit_HideVipInfo, !FGlobalPlayerData.Instance.IsShowGameVip);
	}
	
	private void DelayTogShowGameVipClick()
	{
		isTogShowGameVipClick = false;
	}
}
