/*
 * Trigger volume for a bomb-planting site. It detects when the local player's pawn enters or
 * leaves, whether that pawn's own collider or one of its damage parts touches it. On entry it
 * records the area id and an in-area flag on FPlayerController, then fires an event chosen by
 * whether a free-moving bomb exists and which team holds it. It also listens for plant begin and
 * end events and switches between three visuals, depending on whether the local player is on the
 * bomb team.
 */
using UnityEngine;
using protocol;

public class FPVPBombArea : MonoBehaviour, IEventListener
{
	/// <summary>
	/// A pawn can touch the trigger through several colliders, so this flag makes only the first
	/// enter and the matching exit take effect.
	/// </summary>
	private bool isMainPlayerIn = false;
	public int widgetId;
	public GameObject normalObject;
	public GameObject enemyObject;
	public GameObject ourObject;

	/// <summary>
	/// Starts in the neutral visual and registers for plant events. OnDestroy detaches the same two
	/// keys.
	/// </summary>
	void Awake()
	{
		isMainPlayerIn = false;
		normalObject.SetActive(true);
		enemyObject.SetActive(false);
		ourObject.SetActive(false);

		AttachEvent();
	}

	public void OnDestroy()
	{
		DetachEvent();
	}

	void OnTriggerEnter(Collider c)
	{
		if(isMainPlayerIn)
		{
			return;
		}
        // The collider may belong to the pawn itself or to one of its damage parts; in the second
        // case the owning pawn is used.
        FPawn pawn = c.gameObject.GetComponent<FPawn>();
        if (null == pawn)
        {
            FDamagePart dp = c.gameObject.GetComponent<FDamagePart>();
            if (null != dp)
            {
                pawn = dp.GetOwnerPawn();
            }
        }
        if (null != pawn && pawn.controller is FPlayerController)
        {
            isMainPlayerIn = true;
            FPlayerController.Instance.BombAreaId = this.widgetId;
            FPlayerController.Instance.IsInBombArea = true;
            //显示顶部提示 进入安插炸弹区域
            if (FPVPManger.Instance.IsHasFreeMoveBomb )
            {
                if(FPlayerController.Instance.teamNum != FPVPManger.Instance.BombTeamNum)
                {  
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.SCBomeCanPlant, null, null);
                }
            }
            else
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.SCInBombArea, null, null);
            }
            
        }
	}

	void OnTriggerExit(Collider c)
	{
		if(!isMainPlayerIn)
		{
			return;
		}
        FPawn pawn = c.gameObject.GetComponent<FPawn>();
        if (null == pawn)
        {
            FDamagePart dp = c.gameObject.GetComponent<FDamagePart>();
            if (null != dp)
            {
                pawn = dp.GetOwnerPawn();
            }
        }
		if (null != pawn && pawn.controller is FPlayerController)
		{
            // Only the flag is reset on exit; BombAreaId keeps the last entered area's id.
            isMainPlayerIn = false;
            FPlayerController.Instance.IsInBombArea = false;
            if (FPVPManger.Instance.IsHasFreeMoveBomb)
            {
                if (FPlayerController.Instance.teamNum != FPVPManger.Instance.BombTeamNum)
                {
                    FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.SCBomeNoPlant, null, null);
                }
            }
            else
            {
                FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.SCNoInBombArea, null, null);
            }
			
		}
	}

    /// <summary>
    /// Plant events carry no area id here, so every bomb area switches visuals together. Begin
    /// shows ourObject when the local player is on BombTeamNum and enemyObject otherwise; end
    /// restores the neutral object. Returns false for every key.
    /// </summary>
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (key == FEventDefine.SCBeginPlantBomb)
        {            
            normalObject.SetActive(false);
            if (FPlayerController.Instance.teamNum == FPVPManger.Instance.BombTeamNum)
            {
                ourObject.SetActive(true);
            }
            else
            {
                enemyObject.SetActive(true);
            }
            return false;
        }
        else if (key == FEventDefine.SCEndPlantBomb)
        {
            normalObject.SetActive(true);
            enemyObject.SetActive(false);
            ourObject.SetActive(false);
            return false;
        }
        return false;
    }
    public int GetListenerPriority(uint eventKey)
    {
        // Gives the same priority of -1 for every event key.
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.SCBeginPlantBomb);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.SCEndPlantBomb);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.SCBeginPlantBomb);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.SCEndPlantBomb);
    }    
}
