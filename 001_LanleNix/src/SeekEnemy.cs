/*
 * Chooses an attack target once at task start, then holds Running for a set time. The search
 * depends on the fields: the player only, the first visible object tagged targetTags[0], a random
 * pick weighted by taunt, hate and battle power, or, for aircraft controllers, a search set by the
 * aircraft's enemy type. A target counts only if it has an FController; it then becomes the
 * controller's attack target and enemy and may be passed to the current weapon. OnUpdate succeeds
 * after duration seconds when a target was taken.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using Tooltip = BehaviorDesigner.Runtime.Tasks.TooltipAttribute;

public class SeekEnemy : FKAction {
	public SharedGameObject Target;
	/// <summary>
	/// Decides in OnStart how an accepted target reaches the current weapon, and is copied to
	/// currentWeaponShootType.
	/// </summary>
	public FAIController.ESetWeaponTargetType setTargetType;
	/// <summary>
	/// Overwritten in OnStart by aiConfig.fSeekEnemyTime when a config exists, and set to -1 while
	/// blind.
	/// </summary>
	public float duration = 3.0f;
	private float startTime;
	private bool isFindTarget;

	/// <summary>
	/// Only the first entry is searched; a null or empty array selects the weighted search instead.
	/// </summary>
	public string[] targetTags;

	public bool shootPlayerOnly;
    /// <summary>
    /// Checked before shootPlayerOnly and, unlike it, also keeps aircraft controllers from
    /// replacing the player with their own search.
    /// </summary>
    public bool OnlySeekPlayer;

    /// <summary>
    /// Returns the result of SwitchState into the detecting state; OnStart calls it and discards
    /// the value.
    /// </summary>
    public override float OnAnimStart()
	{
        return aiController.SwitchState(FAIController.EAIState.AIState_Detecting);
	}

	public override void OnAnimEnd()
	{
		myAnimator.SetBool("beFighting",false);
	}

    public override void OnAwake()
    {
        base.OnAwake();
    }

    /// <summary>
    /// Returns the parent object of the first non-null, non-aircraft pawn in BotList order, with no
    /// team or visibility check, or null when none qualifies.
    /// </summary>
    private GameObject FindBotExcludeAircraft()
    {
        for (int i = 0, max = FBotPawn.BotList.Count; i < max; ++i)
        {
            FBotPawn bot = FBotPawn.BotList[i];
            if (null == bot)
            {
                continue;
            }

            if (bot is FAircraftPawn)
            {
                continue;
            }
            return bot.transform.parent.gameObject;
        }
        return null;
    }

    /// <summary>
    /// One candidate for the weighted pick: its GameObject and a weight that is above zero whenever
    /// this file adds it.
    /// </summary>
    public class sWeightItem
    {
        public float weight;
        public GameObject target;
    }

    private GameObject FindMercenaryAndPlayer()
    {
        // In a sniper level the player object is returned at once, without visibility, vehicle or
        // weight checks.
        if (FSectionMgr.Instance.IsNowSniperLevel())
        {
            return FPlayerController.Instance.gameObject;
        }

        if (null == aiController)
        {
            FFileLogger.Log(string.Concat("SeekEnemy,FindMercenaryAndPlayer, aiController == null"));
        }

        List<sWeightItem> weightItems = new List<sWeightItem>();
        if (null == weightItems)
        {
            FFileLogger.Log(string.Concat("SeekEnemy,FindMercenaryAndPlayer, weightItems == null"));
        }

        float weightTotal = 0.0f;    // the weight sum of tauntValue and hateValue.

        // 1 check lansquenet list.
        List<FAIController> mercenaries = FPlayerController.Instance.LansqunetMgr.LansquenetList;
        if (null == mercenaries)
        {
            FFileLogger.Log(string.Concat("SeekEnemy,FindMercenaryAndPlayer, mercenaries == null"));
        }
        // A mercenary is a candidate only if visible and backed by a living pawn with an
        // FLansquenetController, and only when its taunt times this AI's hate for mercenaries
        // times its battle power is above zero.
        for (int i = 0; i < mercenaries.Count; i++)
        {
            if (mercenaries[i] != null)
            {
                GameObject mercenary = mercenaries[i].gameObject;

                if (aiController.IsTargetVisible(mercenary))
                {
                    FLansquenetController controller = mercenaries[i].GetComponent<FLansquenetController>();
                    if (controller != null && null != controller.MyPawn && !controller.MyPawn.isDead)
                    {
                        float value = controller.GetTauntValue() * aiController.GetHateValue4Mercenary() * controller.GetBattlePower();
                        if (value > 0.0f)
                        {
                            sWeightItem item = new sWeightItem();

                            item.weight = value;
                            item.target = mercenary;
                            weightItems.Add(item);
                            weightTotal += value;
                        }
                    }
                }
            }
        }

        // 2 check players.

        // 2-1 check opponent player.
        if (FGlobalMiscData.Instance.IsTeamPVEMode())
        {
            // In team PVE mode FillWeightList adds candidates to the list, and its return value is
            // added to the total.
            weightTotal += FGameManager.Instance.MatchMsgDispatcher.FillWeightList(weightItems);
        }

        // 2-2 check player.
        GameObject player = null;
        FPlayerController playerController = FPlayerController.Instance;
        if (playerController != null)
        {
            // When the player drives, the candidate is the vehicle controller's GameObject,
            // weighted by its own taunt, hate factor and battle power; unlike mercenaries, the
            // player is not checked for visibility.
            if (playerController.DrivenVehicle != null)
            {
                if (playerController.DrivenVehicle.GetController() == null)
                {
                    FFileLogger.Log(string.Concat("SeekEnemy,FindMercenaryAndPlayer, playerController.DrivenVehicle.GetController() == null"));
                }
                player = playerController.DrivenVehicle.GetController().gameObject;
                FPlayerVehicleController playerVehicleController = playerController.DrivenVehicle.GetController() as FPlayerVehicleController;
                if (player != null && playerVehicleController != null)
                {
                    float value = playerVehicleController.tauntValue * playerVehicleController.hateFractor4Bot * playerVehicleController.GetBattlePower();
                    if (value > 0.0f)
                    {
                        sWeightItem item = new sWeightItem();

                        item.weight = value;
                        item.target = player;
                        weightItems.Add(item);
                        weightTotal += value;
                    }
                }
            }
            else
            {
                player = playerController.gameObject;

                if (player != null)
                {
                    float value = playerController.tauntValue * playerController.hateFractor4Bot * playerController.GetBattlePower();
                    if (value > 0.0f)
                    {
                        sWeightItem item = new sWeightItem();

                        item.weight = value;
                        item.target = player;
                        weightItems.Add(item);
                        weightTotal += value;
                    }
                }
            }
        }

        if (weightTotal > 0.0f)
        {
            // Fisher–Yates shuffle: at step j, Random.Range(0, count - j) + j picks an index in
            // [j, count), since the integer overload excludes its upper bound.
            for (int i = weightItems.Count, j = 0; j < i; j++)
            {
                int r = UnityEngine.Random.Range(0, i - j) + j;
                if (r != j)
                {
                    sWeightItem tempItem = weightItems[j];
                    weightItems[j] = weightItems[r];
                    weightItems[r] = tempItem;
                }
            }
            // Roulette pick: r1 lies in [0, weightTotal], and each weight is subtracted in list
            // order until r1 drops to zero or below. Example: order mercenary 2, player 6, total
            // 8, r1 = 5 gives 5 - 2 = 3, then 3 - 6 = -3, so the player is chosen; each item's
            // chance is its weight over the total.
            float r1 = UnityEngine.Random.Range(0.0f, weightTotal);

            for (int i = 0; i < weightItems.Count; i++)
            {
                r1 -= weightItems[i].weight;
                if (r1 <= 0.0f)
                {
                    return weightItems[i].target;
                }
            }
        }

        // Reached when no candidate had a positive weight.
        return null;
    }

    private GameObject SeekAsAircraft()
    {
        // Non-aircraft controllers get null, and enemy types other than the two handled also give
        // null.
        FAIController_Aircraft aircraftAi = aiController as FAIController_Aircraft;
        if (null == aircraftAi)
        {
            return null;
        }
        switch (aircraftAi.enemyType)
        {
            case AircraftEnemyType.BOT_EXCLUDE_AIRCRAFT:
                return FindBotExcludeAircraft();

            case AircraftEnemyType.MERCENARY_AND_PLAYER:
                return FindMercenaryAndPlayer();

            default:
                break;
        }
        return null;
    }

	private GameObject GetMercenary()
	{
		GameObject[] list = GameObject.FindGameObjectsWithTag("Mercenary");
        for (int i = 0, max = list.Length; i < max; ++i)
        {
            if (aiController.IsTargetVisible(list[i]))
            {
                return list[i];
            }
        }
        return null;
	}
	
	private GameObject GetEnemyAircraft()
    {
        for (int i = 0, max = FBotPawn.BotList.Count; i < max; ++i)
        {
            FBotPawn bot = FBotPawn.BotList[i];
            if (null == bot)
            {
                continue;
            }

            if (!(bot is FAircraftPawn))
            {
                continue;
            }

            if (bot.teamNum == aiController.MyPawn.teamNum)
            {
                continue;
            }
            return bot.transform.parent.gameObject;
        }
        return null;
	}
	
	private GameObject GetPlayer()
    {
	    FPlayerController playerController = FPlayerController.Instance;
		if (playerController == null) {
			return null;
		}
		if (playerController.DrivenVehicle != null) {
			return playerController.DrivenVehicle.gameObject;
		} else if(aiController.IsTargetVisible(playerController.gameObject)){
			return playerController.gameObject;
		}
		return null;
	}
    
    public override void OnStart(){
        base.OnStart ();

        // While blind, the target is cleared and duration set to -1, so the first OnUpdate finds
        // the elapsed time not below -1 and fails; OnAnimStart and the timer are skipped. A later
        // start without aiConfig keeps the -1.
        if (aiController.IsInBlind) {
            duration = -1;
            isFindTarget = false;
            aiController.curAttackTarget = null;
            aiController.SetEnemy (null);
            return;
        }
			if (aiController.aiConfig != null) {
				duration = aiController.aiConfig.fSeekEnemyTime;
			}

		isFindTarget = false;
		GameObject target = null;
        // Takes the player, or the vehicle being driven, with no visibility check.
        if (OnlySeekPlayer)
        {
            FPlayerController playerController = FPlayerController.Instance;
            if (playerController != null)
            {
                if (playerController.DrivenVehicle == null)
                {
                    GameObject player = playerController.gameObject;
                    target = player;
                }
                else
                {
                    target = playerController.DrivenVehicle.gameObject;
                }
            }
        }
        else
        {
		    if(!shootPlayerOnly)
		    {
				if(targetTags != null && targetTags.Length > 0)
				{
					bool flag = false;
					// Takes the first object with the tag that the controller can see; if none,
					// and this pawn is on the Player team, it falls back to the local player when
					// visible.
					GameObject[] list = GameObject.FindGameObjectsWithTag(targetTags[0]);
		            if (list.Length >0) {
						for (int i = 0,max = list.Length; i < max;++i) {
							if(aiController.IsTargetVisible(list[i]))
							{
								target = list[i];
								flag = true;
								break;
							}
						}
					}
					if(!flag && aiController.MyPawn.teamNum == FTeam.ETeam.Player)
					{
						FPlayerController playerController = FPlayerController.Instance;
						if (playerController != null && aiController.IsTargetVisible(playerController.gameObject)) {
							target = playerController.gameObject;
						}
					}
				}else
				{
					target = FindMercenaryAndPlayer();
				}
		    }else{
                // Same choice as OnlySeekPlayer, but the aircraft override below still applies.
                FPlayerController playerController = FPlayerController.Instance;
                if (playerController != null)
                {
                    if (playerController.DrivenVehicle == null)
                    {
                        GameObject player = playerController.gameObject;
                        target = player;
                    }
                    else
                    {
                        target = playerController.DrivenVehicle.gameObject;
                    }
                }
		    }
            // For aircraft controllers this replaces whatever the branches above chose, even with
            // null.
            if (aiController is FAIController_Aircraft)
            {
                target = SeekAsAircraft();
            }
		}
		
		if(target != null)
		{
		    // Objects without an FController, including a driven vehicle that lacks one, are not
		    // taken, and the task fails after duration.
		    FController controller = target.GetComponent<FController>();
		    if (controller != null)
			{
			    aiController.curAttackTarget = target;
			    aiController.SetEnemy (target);
				isFindTarget = true;
			    
			    if(myWeaponManager != null && myWeaponManager.currentWeapon != null)
			    {
			        // Applied only when a current weapon exists. GameObject mode aims at the
			        // object with a zero aim point; Direction changes nothing; Position aims at
			        // the target pawn's head. Bunker retargets the controller to the player's
			        // current bunker and leaves the weapon alone, or does nothing if the target is
			        // not a player in a bunker.
			        switch(setTargetType)
			        {
			            case FAIController.ESetWeaponTargetType.ESetWeaponTargetType_GameObject:
			            {
			                myWeaponManager.currentWeapon.SetWeaponTarget(target);
			                myWeaponManager.currentWeapon.SetBotAimPoint(Vector3.zero);
			            }
			                break;
			            case FAIController.ESetWeaponTargetType.ESetWeaponTargetType_Direction:
			                break;
			            case FAIController.ESetWeaponTargetType.ESetWeaponTargetType_Position:
			            {
			                Vector3 targetPos = controller.MyPawn.GetHeadPostion();
			                myWeaponManager.currentWeapon.SetBotAimPoint(targetPos);
			            }
			                break;
			            case FAIController.ESetWeaponTargetType.ESetWeaponTargetType_Bunker:
			            {
							FPlayerController playerController = controller as FPlayerController;
							if (playerController == null || null == playerController.CurBunker)
							{
								break;
							}
							aiController.curAttackTarget = playerController.CurBunker.gameObject;
							aiController.SetEnemy (playerController.CurBunker.gameObject);
						}
			                break;
			            default:
			                break;
			        }


			    }
			    
			    // Recorded even when there is no current weapon.
			    aiController.currentWeaponShootType = setTargetType;
			}else{
				isFindTarget = false;

			}
		}else{
			isFindTarget = false;

		}
        // The timer starts after the search, so duration is measured from here.
        OnAnimStart();
        startTime = Time.time;


    }

	public override TaskStatus OnUpdate(){
        base.OnUpdate ();
        // A true CheckEventCondition during the wait cancels any bunker reservation and fails;
        // after duration, the result depends only on whether a target was taken.
        if(Time.time - startTime < duration){
            if (CheckEventCondition()) {
                aiController.OnCancleWillOccupyBunker();
                return TaskStatus.Failure;
            }
            return TaskStatus.Running ;
        }
        if (isFindTarget) {
            return TaskStatus.Success;
        }
        return TaskStatus.Failure;
    }

    public override void OnEnd(){
        base.OnEnd ();
        // Resets the beFighting animator flag through OnAnimEnd.
        OnAnimEnd();
    }
	
}
