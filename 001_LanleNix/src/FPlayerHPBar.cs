/*
 * Shows the player's health and level on a HUD slider and labels, plus a shield bar driven by
 * events. Update polls the player vehicle in vehicle levels and the player pawn otherwise, and
 * rewrites the UI only when health or level differs from the cached value. Event handling updates
 * the shield, refetches the pawn on respawn, and refreshes a watched controller's health while
 * observing.
 */
using UnityEngine;
using System;
public class FPlayerHPBar : MonoBehaviour , IEventListener
{
	public UISlider sheildbar;
	public GameObject sheildObject;
	public UILabel sheildText;
	//------------------------------------------------------------------------------------------------------
	// HUD头顶的血量、等级显示
	private FPawn playerPawn;
	private FPlayerVehicle playerVehicle;
	private UISlider hpbar;
	/// <summary>
	/// lastHealth and lastLevel cache the last shown values; -1 forces the first Update to draw.
	/// </summary>
	private int lastHealth = -1;
	
	private UILabel healthText;
	private UILabel levelText;

	private int lastLevel = -1;
	/// <summary>
	///Set Who's hp     e.g for ob
	/// </summary>
	private FController lookcontroller;
	private bool isInOb = false;
	private uint[] listenKeyList = new uint[]{FEventDefine.Game_ObOtherSheild,FEventDefine.Game_ObSwitchPerson,FEventDefine.Game_Revived,FEventDefine.Game_ObOtherPlayer,FEventDefine.Game_Respawn};

	/// <summary>
	/// Listeners are attached in Awake, which runs before Start looks up the slider and labels.
	/// </summary>
	void Awake()
	{
		lookcontroller = null;
		isInOb = false;
		AttachEvent();
	}
	void Start()
	{
		if (FPlayerController.Instance != null)
		{
			playerPawn = FPlayerController.Instance.GetComponentInChildren<FPawn>();
		}

		hpbar = gameObject.GetComponent<UISlider>();
		
		GameObject player = GameObject.Find("Hummer_Player");
		
		if (player != null)
		{
			playerVehicle = player.GetComponentInChildren<FPlayerVehicle>();
		}
		Transform childTrans = null;
		childTrans = transform.FindChild("HPText");

		if(childTrans != null)
		{
			healthText = childTrans.GetComponent<UILabel>();
		}

		childTrans = transform.FindChild("LevelText");
		
		if(childTrans != null)
		{
			levelText = childTrans.GetComponent<UILabel>();
		}

		lastHealth = -1;
		lastLevel = -1;
		
		if (sheildObject!= null)
		{
			sheildObject.SetActive(false);
		}
		if (sheildText!= null)
		{
			sheildText.text = "0";
		}


	}


	void Update()
	{
		// The vehicle takes precedence only when one was found and the current section is a
		// vehicle level; otherwise the pawn is shown.
		if (playerVehicle != null && FSectionMgr.Instance.IsInVehicleLevel())
		{
			if (playerVehicle.Health != lastHealth)
			{
				lastHealth = playerVehicle.Health;

				// Multiplying by 1.0f makes the division floating point, so 75 health of 100 gives
				// 0.75 instead of integer 0.
				hpbar.value = (playerVehicle.Health * 1.0f/ playerVehicle.maxHealth);

				if (healthText != null)
				{
					healthText.text = playerVehicle.Health.ToString();
				}
			}
			if (playerVehicle.level != lastLevel)
			{
				lastLevel = playerVehicle.level;
				if (levelText != null)
				{
					levelText.text = playerVehicle.level.ToString();
				}
			}
		}
		else
		{			
			if (playerPawn != null)
			{
				if (playerPawn.Health != lastHealth)
				{
					lastHealth = playerPawn.Health;
					
					hpbar.value = (playerPawn.Health * 1.0f/ playerPawn.maxHealth);

					if (healthText != null)
					{
						healthText.text = playerPawn.Health.ToString();
					}
				}
				if (playerPawn.level != lastLevel)
				{
					lastLevel = playerPawn.level;
					if (levelText != null)
					{
						levelText.text = playerPawn.level.ToString();
					}
				}
			}
		}
	}
	void UpdateUpByOb()
	{
		if (lookcontroller == null)
		{
			FDebug.LogError("lookcontroller is null");

			return;
		}
		// Only FRefinablePawn targets are shown; any other pawn is logged and skipped.
		FRefinablePawn pawn = lookcontroller.MyPawn as FRefinablePawn;
		if(pawn == null)
		{
			FDebug.LogError("pawn=" + pawn + " is not FRefinablePawn");
			return;
		}
		hpbar.value = (pawn.Health * 1.0f/ pawn.maxHealth);
		if (healthText != null)
		{
			healthText.text = pawn.Health.ToString();
		}
	}
	public void OnDestroy()
	{
		DetachEvent();
	}
	#region ieventlistener
	public bool OnFireEvent(uint key, System.Object param1, System.Object param2)
	{
		if(key == FEventDefine.Game_ObOtherSheild)
		{
			// param1 must be a boxed float fill and param2 a boxed int shield value, since the
			// casts unbox and throw on other types. A value of 0 or less hides the shield object
			// but still writes the number.
			float value = (float)param1;
			if(sheildbar != null)
			{
				sheildbar.value = value;
			}
			
			int sheildvalue = (int)param2;
			if(sheildvalue <= 0)
			{
				if (sheildObject!=null)
				{
					sheildObject.SetActive(false);
				}
			}
			else
			{
				if (sheildObject!=null)
				{
					sheildObject.SetActive(true);
				}
			}
			
			if (sheildText!= null)
			{
				sheildText.text = sheildvalue.ToString();
			}
			return true;
		}
		if (key == FEventDefine.Game_Respawn)
		{
			if(FPlayerController.Instance != null)
			{
				playerPawn = FPlayerController.Instance.GetComponentInChildren<FPawn>();
				// Resetting both caches makes the next Update redraw for the new pawn whenever its
				// values differ from 0.
				lastHealth = 0;
				lastLevel =0;
			}
			
			
		}
		// The observer events below are handled only while isInOb is set.
		if (!isInOb)
		{
			return false;
		}
		if (key == FEventDefine.Game_Revived || key == FEventDefine.Game_ObOtherPlayer)
		{
			FController controller = param1 as FController;
			// Refreshes only when the event's controller is the one being watched, matched by
			// CharactorId.
			if(lookcontroller != null && lookcontroller.CharactorId == controller.CharactorId)
			{
				UpdateUpByOb();
			}
			return false;
		}
		return false;
	}
	
	public int GetListenerPriority(uint eventKey)
	{
		return -1;
	}
	
	public void AttachEvent()
	{
		for (int i = 0 ; i < listenKeyList.Length ; i++)
		{
			FGameRoot.rootEventDispatcher.AttachListenerNow(this, listenKeyList[i]);
		}
	}
	
	public void DetachEvent()
	{
		for (int i = 0 ; i < listenKeyList.Length ; i++)
		{
			FGameRoot.rootEventDispatcher.DetachListenerNow(this, listenKeyList[i]);
		}
	}	
	#endregion
}
