/*
 * Shows the in-game match result for two teams, built either from a competition result list or
 * from a team-deathmatch person list. The competition case also adds the player's grade icon and
 * rank name. Both Show overloads check their inputs, call ResetData to activate the panel and
 * restart its tweens and particles, convert the lists to SharePVPData through the share manager,
 * and pass them to SetPlayer. Awake registers the panel on the in-game HUD and OnDestroy clears
 * that entry.
 */
using UnityEngine;

public class FShareCPTPVPWinOnePanel : FSharePanelBase
{
	// 玩家数据
	public FSharePVPPlayerInfo[] leftPlayer;
	public FSharePVPPlayerInfo[] rightPlayer;
	
	// 总积分
	public UILabel winTotalScoreLabel; 
	public UILabel failTotalScoreLabel; 
	
	// 竞技场相关控件
	public GameObject competitionTitle;
	public GameObject competitionObj;
	public UITexture gradeIcon; // 等级
	public UILabel rankNameLabel; // 军衔
	
	// 默认段位隐藏
	public GameObject gradeObj; // 段位根节点
	
	UITweener[] twns;
	/// <summary>
	/// Particle players collected in Awake and replayed on every ResetData.
	/// </summary>
	UnpauseParticleSystem[] UnPar;
	
	public override void Awake() 
	{
		twns = this.gameObject.GetComponentsInChildren<UITweener>();
		if (twns != null) 
		{
			for (int i = 0; i < twns.Length; i++) 
			{
				twns[i].ResetToBeginning();
				twns[i].enabled = false;
			}
		}
		UnPar = this.gameObject.GetComponentsInChildren<UnpauseParticleSystem>();
		base.Awake();
		if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.shareCPTPVPWinOne = this;
		}
		panelStyle = FShareManager.PanelStyle.InGame;
		
		if (FShareManager.Instance != null)
			showTime = FShareManager.Instance.shareCPTPVPOneTime;
	}
	
	// 竞技场战斗结束展示数据接口
	public void Show(FCompetitionResultItem[] leftList, int leftCount, FCompetitionResultItem[] rightList, int rightCount)
	{
		// A null or empty list, or a count of zero or less, returns before ResetData, so the panel
		// is not activated.
		if (leftList == null || rightList == null || leftList.Length <= 0 || rightList.Length <= 0 || leftCount <= 0 || rightCount <= 0)
			return;
		ResetData();
		SharePVPData[] tempLeftList = FShareManager.Instance.ComItemToPVPData(leftList);
		SharePVPData[] tempRightList = FShareManager.Instance.ComItemToPVPData(rightList);
		SetPlayer(tempLeftList, leftCount, tempRightList, rightCount);
		
		if (competitionTitle)
			competitionTitle.SetActive(true);
		if (competitionObj)
			competitionObj.SetActive(true);
		SetCompetitionData();
	}
	
	//TDM战斗结束展示数据接口
	public void Show(FPVPPersonInfo[] leftList, int leftCount, FPVPPersonInfo[] rightList, int rightCount)
	{
		if(leftList == null || rightList == null || leftList.Length <= 0 || rightList.Length <= 0 || leftCount <= 0 || rightCount <= 0)
			return;
		ResetData();
		SharePVPData[] tempLeftList = FShareManager.Instance.PerInfoToPVPData(leftList);
		SharePVPData[] tempRightList = FShareManager.Instance.PerInfoToPVPData(rightList);
		SetPlayer(tempLeftList, leftCount, tempRightList, rightCount);
		
		// The deathmatch variant hides the competition widgets, which an earlier competition Show
		// may have turned on.
		if (competitionTitle)
			competitionTitle.SetActive(false);
		if (competitionObj)
			competitionObj.SetActive(false);
	}
	
	private void SetCompetitionData()
	{
		// The grade root starts hidden and is shown only once a level record is found for the
		// current grade. Otherwise the rank text and icon are cleared.
		if (gradeObj)
			gradeObj.SetActive(false);
		if (FCompetitionMgr.Instance == null || FCompetitionMgr.Instance.CompetitionResult == null || FCompetitionMgr.Instance.CompetitionResult.lmResultData == null)
		{
			if (rankNameLabel)
				rankNameLabel.text = string.Empty;
			if (gradeIcon)
				gradeIcon.mainTexture = null;
			return;
		}
		int temGrade = FCompetitionMgr.Instance.CompetitionResult.lmResultData.iCurGrade;
		tdrStruct.ResLmLevelConfig temRecord = FTableMgr.Instance.resLMLevelCfg.FindRecord(temGrade);
		if (temRecord == null)
		{
			if (rankNameLabel)
				rankNameLabel.text = string.Empty;
			if (gradeIcon)
				gradeIcon.mainTexture = null;
			return;
		}
		
		if (gradeObj)
			gradeObj.SetActive(true);
		
		if (gradeIcon)
			FUICommon.SetItemIconByPath(gradeIcon, FCompetitionMgr.Instance.DefaultIconPath(FTableMgr.BytesToString(ref temRecord.szGradeIcon)));
		if (rankNameLabel)
			rankNameLabel.text = FTableMgr.BytesToString(ref temRecord.szName);
	}
	
	public void ResetData()
	{
		ResetWaitAction();
		
		FShareManager.currentPanel = FShareManager.SHAREPANELSTATE.COMPETITIONPVPONE;
		gameObject.SetActive (true);
	
		if (twns != null) 
		{
			for (int i = 0; i < twns.Length; i++) 
			{
				twns[i].ResetToBeginning();
				twns[i].enabled = true;
			}
		}
		if (UnPar != null) 
		{
			for (int i = 0; i < UnPar.Length; i++) 
			{
				UnPar[i].Replay();
			}
		}
		scaleFactor = 0.75f;
		// The team totals come from the game manager's scores, not from the lists. Without a game
		// manager the labels keep their previous text.
		FGameManager gameMng = FPlayerController.Instance.GameManager;
		if(gameMng != null)
		{
			if (winTotalScoreLabel)
				winTotalScoreLabel.text = gameMng.OurTeamScore.ToString();
			if (failTotalScoreLabel)
				failTotalScoreLabel.text = gameMng.EnemyTeamScore.ToString();
		}
	}
	
	private void SetPlayer(SharePVPData[] leftList, int leftCount, SharePVPData[] rightList, int rightCount)
	{
		if (leftList == null || rightList == null || leftList.Length <= 0 || rightList.Length <= 0 || leftCount <= 0 || rightCount <= 0)
			return;
		// The left list is copied so the reordering does not touch the passed array. The entry
		// whose GID matches the local player is swapped to index 0, so [A,B,P] becomes [P,B,A].
		SharePVPData[] tempList = new SharePVPData[leftList.Length];
		for (int j = 0; j < tempList.Length; j++)
		{
			tempList[j] = leftList[j];
		}
		for (int i = 0; i < tempList.Length; i++)
		{
			if (tempList[i].playerGid == FGlobalPlayerData.Instance.PlayerGid && i != 0)
			{
				SharePVPData tempData = tempList[0];
				tempList[0] = tempList[i];
				tempList[i] = tempData;
			}
		}
		// A slot is shown only when its index is within both the list length and the count. For
		// example, 5 slots, 4 entries and a count of 3 give slots 0–2 active and slots 3–4 hidden.
		for (int i = 0; i < leftPlayer.Length; i++) {
			if (i >= tempList.Length || i > leftCount - 1) {
				leftPlayer [i].gameObject.SetActive(false);
			} else {
				leftPlayer [i].gameObject.SetActive(true);
				leftPlayer [i].SetData(tempList[i]);
			}
		}
		
		// The right team is shown in its given order, without the local-player swap.
		for (int i = 0; i < rightPlayer.Length; i++) {
			if (i >= rightList.Length || i > rightCount - 1) {
				rightPlayer [i].gameObject.SetActive(false);
			} else {
				rightPlayer [i].gameObject.SetActive(true);
				rightPlayer [i].SetData(rightList[i]);
			}
		}
	}
	
	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		base.Update();
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.shareCPTPVPWinOne = null;
		}
	}
	
	public override void Hide()
	{
		gameObject.SetActive(false);
	}
}
