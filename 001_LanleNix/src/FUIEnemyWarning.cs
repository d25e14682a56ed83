/*
 * Warns about enemies out of view. Every two seconds, except in a challenge award level, each bot
 * behind the camera or past the left or right screen edge is placed on the left or right of the
 * camera heading. Each side that has such a bot gets its warning sprite set from those bots'
 * damage tags and its alpha tween restarted. OnLeftFinish and OnRightFinish restore alpha and hide
 * a side; the scan itself never hides one.
 */
using UnityEngine;
using System.Collections.Generic;
using tdrStruct;
public class FUIEnemyWarning : MonoBehaviour 
{
	public UISprite leftWarning;
	public UISprite rightWarning;
	/// <summary>
	/// Starts at zero, so the first Update checks at once.
	/// </summary>
	private float checkTime;

	private Camera mainCamera;
	private float checkTimeInterval = 2f;
	
	// Use this for initialization
	void Start () 
	{
		if(FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.enemyWarningPanel = this;
		}

		leftWarning.gameObject.SetActive(false);
		rightWarning.gameObject.SetActive(false);
		mainCamera = Camera.main;
	}
	

	void Update () 
	{
		if(FChallengeManager.IsChlging && FChallengeManager.Instance.IsAwardLevel())
		{
			return;
		}

		if(checkTime < 0.001f)
		{
			CheckEnemy();
			checkTime = checkTimeInterval;
		}
		else
		{
			checkTime -= Time.deltaTime;
		}
	}

	private void CheckEnemy()
	{
		List<FBotPawn> allBots = FBotPawn.BotList;
		// With no bots, warnings already shown stay until their finish handlers hide them.
		if(allBots.Count < 1 || FPlayerController.Instance == null)
		{
			return;
		}

		if(mainCamera == null)
		{
			mainCamera = Camera.main;
		}

		int leftMaxEnemyDamageTag = 0;
		int rightMaxEnemyDamageTag = 0;
		int enemyDamageTag = 0;
		bool bHasLeftEnemy = false;
		bool bHasRightEnemy = false;

		for(int i = 0; i<allBots.Count; i++)
		{
			Vector3 pos = allBots[i].gameObject.transform.position;	
			Vector3 screenPos = mainCamera.WorldToScreenPoint(pos);
			// Only depth and the x coordinate are tested, so an enemy above or below the view but
			// within the screen width gets no warning.
			if(screenPos.z < 0 || screenPos.x >= Screen.width || screenPos.x <= 0)
			{
				enemyDamageTag = GetEnemyTag(allBots[i]);
				// When the player or its camera is missing the test returns false and the enemy is
				// counted on the right.
				if(HasEnemyOnLeft(pos))
				{
					bHasLeftEnemy = true;
					leftMaxEnemyDamageTag = GetMaxEnemyDamageTag(enemyDamageTag, leftMaxEnemyDamageTag);
				}
				else
				{
					bHasRightEnemy = true;
					rightMaxEnemyDamageTag = GetMaxEnemyDamageTag(enemyDamageTag, rightMaxEnemyDamageTag);
				}
			}
		}

		if(bHasLeftEnemy)
		{
			SetWarningSprite(leftMaxEnemyDamageTag, ref leftWarning);
			ShowEnemyWarning(true);
		}

		if(bHasRightEnemy)
		{
			SetWarningSprite(rightMaxEnemyDamageTag, ref rightWarning);
			ShowEnemyWarning(false);
		}
	}

	/// <summary>
	/// The result depends on bot order: SHOOT, SLASH and GOBLIN each replace the current value,
	/// except that SLASH never replaces SHOOT; other tags keep it. Seen in the order GOBLIN then
	/// SHOOT the result is SHOOT, in the order SHOOT then GOBLIN it is GOBLIN.
	/// </summary>
	private int GetMaxEnemyDamageTag(int curEnemyDamageTag, int maxEnemyDamageTag)
	{
		switch(curEnemyDamageTag)
		{
		case FConstants.DamageTag.SHOOT_AMMO_TAG:
			maxEnemyDamageTag = curEnemyDamageTag;
			break;
		case FConstants.DamageTag.SLASH_AMMO_TAG:
			maxEnemyDamageTag = maxEnemyDamageTag == FConstants.DamageTag.SHOOT_AMMO_TAG ? 
				maxEnemyDamageTag : curEnemyDamageTag;
			break;
		case FConstants.DamageTag.GOBLIN_TAG:
			maxEnemyDamageTag = FConstants.DamageTag.GOBLIN_TAG;
			break;
		default:
			break;
		}

		return maxEnemyDamageTag;
	}

	private void SetWarningSprite(int damageTag, ref UISprite warningSprite)
	{
		switch(damageTag)
		{
		case FConstants.DamageTag.SLASH_AMMO_TAG:
			warningSprite.spriteName = "DangerousTips1";
			break;
		case FConstants.DamageTag.SHOOT_AMMO_TAG:
			warningSprite.spriteName = "DangerousTips2";
			break;
		case FConstants.DamageTag.GOBLIN_TAG:
			warningSprite.spriteName = "T_icon_gebulin";
			break;
		default:
			warningSprite.spriteName = "Death";
			break;
		}
	}

	private void ShowEnemyWarning(bool isLeft)
	{
		TweenAlpha warningTweenAlpha;
		if(isLeft)
		{
			leftWarning.gameObject.SetActive(true);
			warningTweenAlpha = leftWarning.gameObject.GetComponent<TweenAlpha>();
		}
		else
		{
			rightWarning.gameObject.SetActive(true);
			warningTweenAlpha = rightWarning.gameObject.GetComponent<TweenAlpha>();
		}

		if(warningTweenAlpha != null)
		{
			// Restarting lets a side that is already showing flash again on the next scan.
			warningTweenAlpha.ResetToBeginning();
			warningTweenAlpha.PlayForward();
		}
	}

	private bool HasEnemyOnLeft(Vector3 enemyPos)
	{
		if(FPlayerController.Instance == null || FPlayerController.Instance.CameraObject == null)
		{
			return false;
		}

		Vector3 enemyDir = enemyPos - FPlayerController.Instance.transform.position;
		Vector3 cameraDir = FPlayerController.Instance.CameraObject.transform.forward;
		// Sign of the up component of forward × enemy direction: with forward (0,0,1) and the
		// enemy at (-1,0,0) the cross product is (0,-1,0), so the sign is negative and the enemy
		// is on the left.
		float dot = Mathf.Sign(Vector3.Dot(Vector3.Cross(cameraDir, enemyDir), Vector3.up));
		if(dot < 0.0f)
		{
			//在左边
			return true;
		}

		return false;
	}

	private int GetEnemyTag(FBotPawn enemyBotPawn)
	{
		if (null == enemyBotPawn)
		{
			FFileLogger.Log("FUIEnemyWarning::GetEnemyTag() Can't find enemyBotPawn");
			return 0;
		}

		// The tag comes from the soldier table record for the bot's resource id; failures return
		// 0.
		ResSoldierBase soldierBase = FTableMgr.Instance.soldierBaseTable.FindRecord(enemyBotPawn.npcResId);
		if (null == soldierBase)
		{
			FFileLogger.Log("FUIEnemyWarning::GetEnemyTag() soldierBase is null， resId：" + enemyBotPawn.npcResId);
			return 0;
		}

		return soldierBase.iTag;
	}
	
	public void OnLeftFinish()
	{
		leftWarning.alpha = 1;
		leftWarning.gameObject.SetActive(false);
	}
	
	public void OnRightFinish()
	{
		rightWarning.alpha = 1;
		rightWarning.gameObject.SetActive(false);
	}
}
