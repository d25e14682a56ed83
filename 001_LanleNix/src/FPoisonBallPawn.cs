/*
 * Summoned pawn that moves through stages described by stageInfos. Spawning enters Spawn, which
 * moves to Alive once its duration has passed, and dying enters Dead. Entering a stage applies its
 * animator bool and int values, turns on its effect and plays its clip. Start and despawn switch
 * every effect off and return to None. The lineLink nodes are read by the boss controller to draw
 * its laser.
 */
using UnityEngine;using System.Collections;

[System.Serializable]
public class PoisonBallStageInfo
{
	public EPoisonBallStage stage;
	public float duration;
	public GameObject effect;
	public AudioClip audioClip;
	public AnimaPropertyData[] animDatas;
}

public class FPoisonBallPawn : FBotPawn
{
	/// <summary>
	/// Every element must be non-null, since DoInit and EnterStage dereference each one.
	/// </summary>
	public PoisonBallStageInfo[] stageInfos=new PoisonBallStageInfo[4];

	public GameObject modelMesh=null;

	//共战激光线的节点
	public GameObject lineLink=null;
	public GameObject lineLinkStart=null;
	public GameObject lineLinkEnd=null;

	EPoisonBallStage curUpdateStage=EPoisonBallStage.None;
	PoisonBallStageInfo curStageInfo = null;
	float curStageStartTime = 0f;

	private bool DoInit()
	{
		for (int i = 0; i < stageInfos.Length; ++i)
		{
			if(null!=stageInfos[i].effect)
			{
				stageInfos[i].effect.SetActive(false);
			}
		}	
		
		curUpdateStage = EPoisonBallStage.None;
		curStageInfo = null;
		return true;
	}

	protected override void Start ()
	{
		base.Start ();
		DoInit();
	}

	protected override void Update ()
	{
		base.Update ();
	
		switch (curUpdateStage) {
		case EPoisonBallStage.Spawn:
		{
			// curStageInfo was set by EnterStage(Spawn); with a duration of 1.5, Alive begins
			// after 1.5 seconds.
			if (Time.time - curStageStartTime > curStageInfo.duration)
			{
				EnterStage(EPoisonBallStage.Alive);
			}
			break;
		}
		case EPoisonBallStage.None:
		case EPoisonBallStage.Alive:
		case EPoisonBallStage.Dead:
			break;
		}
	}

	public override void OnDespawned()
	{
		base.OnDespawned();
		DoInit();
	}

	protected override void OnSpawned()
	{
		base.OnSpawned();

		this.EnterStage(EPoisonBallStage.Spawn);
	}
	
	private bool EnterStage(EPoisonBallStage newStage)
	{
		PoisonBallStageInfo stageInfo=null;
		// There is no break, so if several entries share a stage, the last one wins.
		for (int i = 0; i < stageInfos.Length; ++i)
		{
			if(stageInfos[i].stage==newStage)
			{
				stageInfo=stageInfos[i];
			}
		}
		// With no matching entry, the current stage and its timing are left unchanged.
		if (stageInfo == null) {
			return false;
		}

		for (int i = 0; i < stageInfo.animDatas.Length; ++i)
		{
			if(stageInfo.animDatas[i].propertyType==AnimPropertyType.PROPERTY_TYPE_BOOL)
			{
				controller.MyAnimator.SetBool(stageInfo.animDatas[i].propertyName,stageInfo.animDatas[i].boolValue);
			}
			else if(stageInfo.animDatas[i].propertyType==AnimPropertyType.PROPERTY_TYPE_INT)
			{
				controller.MyAnimator.SetInteger(stageInfo.animDatas[i].propertyName,stageInfo.animDatas[i].intValue);
			}
		}

		// Effects of earlier stages stay active; only DoInit turns them off.
		if (null != stageInfo.effect) {
			stageInfo.effect.SetActive(true);		
		}
		
		if (null != audio && null != stageInfo.audioClip) {
			audio.PlayOneShot(stageInfo.audioClip);
		}

		curUpdateStage = newStage;
		curStageInfo = stageInfo;
		curStageStartTime = Time.time;
		return true;
	}

	public override void Died (DamageType damageType,bool bServerNotifyDied=false)
	{
		// Prevents a repeated death from replaying the Dead stage.
		if (IsDied()) {
			return;
		}
		
		base.Died (damageType,bServerNotifyDied);

		EnterStage(EPoisonBallStage.Dead);
	}
}
