/*
 * Panel for the older-goal activity. Awake routes both buttons to one click handler that tells
 * them apart by sender: enter replaces the front-end state with the older-goal state, and the
 * description button opens the rule panel when the HUD has one. OnEnable refreshes the red point
 * from the task manager. SetWelfareInfo stores the activity, loads the banner texture, writes the
 * description with the activity's time range and redraws the VIP and level limit labels.
 */
using UnityEngine;

public class FWelfareOlderGoalMode : MonoBehaviour 
{
	public GameObject btnEnter;
	public GameObject btnDesc;
	public UITexture txtMode;
	public UILabel descMode;
	public GameObject redPoint;

	public UILabel	vipLimit;
	public UILabel	levelLimit;
	
	private FIdipAct idipAct;
	private protocol.ActivityCfg activityCfg;
	
	void Awake()
	{
		UIEventListener.Get(btnEnter).onClick = OnBtnClick;
		UIEventListener.Get(btnDesc).onClick = OnBtnClick;
	}

	/// <summary>
	/// Recomputed on every enable, so the red point reflects the current task state each time the
	/// panel is shown.
	/// </summary>
	void OnEnable()
	{
		if (redPoint)
		{
			redPoint.SetActive(FTaskSysMgr.Instance.CheckIsOlderGoalAward() || FTaskSysMgr.Instance.CheckIsNewStartOlderGoal());
		}
	}

	
	private void OnBtnClick(GameObject btn)
	{
		if (btn == btnEnter)
		{
			//enter
			FFEStateManager.Instance.ReplaceState(typeof(FFEOlderGoalState), null, null);
		}
		else if (btn == btnDesc && FFrontEndHUD.Instance && FFrontEndHUD.Instance.rulePanel)
		{
			//desc
			FFrontEndHUD.Instance.rulePanel.Show(RulePanelType.OLDER_MODE);
		}
	}
	
	private void UpdateTGHZWelfareInfo()
	{
		SetWelfareTexture(FDefaultValues.Instance.GetString("Welfare_TOP_08"));
		
		SetWelfareDesc(FTableMgr.Instance.GetPopMsgStr(405), activityCfg);
	}
	
	/// <summary>
	/// act must be non-null. A null config just leaves out the time range and hides both limit
	/// labels.
	/// </summary>
	public void SetWelfareInfo(FIdipAct act)
	{
		idipAct = act;
		
		activityCfg = idipAct.cfg;
		
		UpdateTGHZWelfareInfo();
		
		RefreshLimit(act.cfg);
	}
	
	
	void SetWelfareTexture(string path)
	{
		if (null == txtMode)
		{
			FFileLogger.LogError("FWelfareInfoAwardMode::SetWelfareTexture() welfareTexture is null");
			return;
		}
		
		// The texture stays disabled during the LoadTexture call and is enabled afterwards,
		// whatever the load did.
		txtMode.enabled = false;
		FResourceMgr.Instance.LoadTexture(txtMode, path);
		txtMode.enabled = true;
	}
	
	void SetWelfareDesc(string desc, protocol.ActivityCfg activityCfg = null)
	{
		if (desc == null)
		{
			FFileLogger.LogError("FWelfareInfoAwardMode::SetWelfareDesc() welfareDesc is null");
			return;
		}

		// Both time strings go through Convert.ToDateTime, which throws for text it cannot parse.
		// They are reformatted as "yyyy/MM/dd HH:mm", joined by " - " and appended to the
		// description.
		if (activityCfg != null)
		{
			desc = desc + System.Convert.ToDateTime(FTableMgr.BytesToString(ref activityCfg.szBeginTime)).ToString("yyyy/MM/dd HH:mm") + " - "
				+ System.Convert.ToDateTime(FTableMgr.BytesToString(ref activityCfg.szEndTime)).ToString("yyyy/MM/dd HH:mm");
		}

		descMode.text = desc;
		descMode.gameObject.SetActive(true);
	}

	/// <summary>
	/// Follows the same rules as FWelfareMenuItem.RefreshLimit, but the level text uses message
	/// 700408 instead of 700407. Both labels must be assigned.
	/// </summary>
	private void RefreshLimit(protocol.ActivityCfg cfg)
	{
		vipLimit.gameObject.SetActive(false);
		levelLimit.gameObject.SetActive(false);

		if (cfg == null) return;
		//title
		//01.Vip等级：X级
		//02.0～X级显示不限
		if (cfg.chCompassableMaxVIPLevel != 0)
		{
			vipLimit.gameObject.SetActive(true);
			if (cfg.chCompassableMinVIPLevel == cfg.chCompassableMaxVIPLevel)
			{
				string LevelOne = string.Format(FTableMgr.Instance.GetPopMsgStr(1118), cfg.chCompassableMaxVIPLevel);	//X级
				vipLimit.text =string.Format(FTableMgr.Instance.GetPopMsgStr(700406), LevelOne);		//Vip等级：X级
			}
			else
			{
				vipLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(1117), cfg.chCompassableMinVIPLevel, cfg.chCompassableMaxVIPLevel);		// X级 ～ X级
			}
		}

		if (cfg.chCompassableMaxLevel != 0)
		{
			levelLimit.gameObject.SetActive(true);
			if (cfg.chCompassableMinLevel == cfg.chCompassableMaxLevel)
			{
				levelLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700408), cfg.chCompassableMaxLevel);		//角色等级：X级
			}
			else
			{
				levelLimit.text = string.Format(FTableMgr.Instance.GetPopMsgStr(700408), string.Concat(cfg.chCompassableMinLevel, "~", cfg.chCompassableMaxLevel));		//角色等级：X级 ~ X级
			}
		}
	}
}
