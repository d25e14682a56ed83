/*
 * Manages the HUD crosshair: a static default sprite found beside this object, plus at most one
 * prefab instance chosen by index. ChangeCrosshair swaps that instance and configures its
 * FCrosshair from the weapon. OnFireAmmo, OnHitTarget, DrawCSCrosshair and OnPawnBehaviorChange
 * forward to the instance. About every aimCheckInterval seconds, Update recolours the default
 * sprite, the instance and an active countdown: green in free-move mode, red over a living
 * non-friendly pawn, white otherwise. Start registers this manager with the HUD and must run
 * first, since several methods use defaultCrosshair and the countdown unchecked.
 */
using UnityEngine;

public class FCrosshairMgr : MonoBehaviour {
	
	public GameObject[] crosshairPrefabs;
	
	protected GameObject defaultCrosshair;
	protected GameObject curCrosshair;
	/// <summary>
	/// -1 means no prefab chosen yet; ChangeCrosshair compares the requested index against it to
	/// decide whether to rebuild.
	/// </summary>
	protected int curIndex = -1;
	
	private float aimCheckInterval = 0.1f;
	private float checkTime = 0;
	
	private UISprite defaultCrosshairSprite;
	/// <summary>
	/// Cached FCrosshair of curCrosshair, used by Update and OnPawnBehaviorChange; the other
	/// forwarders call GetComponent on curCrosshair each time instead.
	/// </summary>
	private FCrosshair curCrosshairInstance;
	private FCrosshairCountdown _crosshairCountdown;
	
	// Use this for initialization
	void Start () 
	{
		if( FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.crosshairMgr = this;
		}

		// Requires a sibling named DefaultCrosshair under the same parent, with a UISprite for
		// recolouring.
		defaultCrosshair = transform.parent.FindChild("DefaultCrosshair").gameObject;
		defaultCrosshairSprite = defaultCrosshair.GetComponent<UISprite>();

		_crosshairCountdown = this.GetComponent<FCrosshairCountdown>();

		if (FGlobalMiscData.Instance.isFreeMoveMode && FPlayerController.Instance && FPlayerController.Instance.MyWeaponManager)
		{
			// In free-move mode index 3 is requested at startup. It becomes a prefab if
			// crosshairPrefabs has more than three entries, and otherwise the default crosshair.
			ChangeCrosshair(FPlayerController.Instance.MyWeaponManager.currentWeapon, 3);
		}



	}
	
	// Update is called once per frame
	void Update () 
	{
		checkTime += Time.deltaTime;
		// checkTime is reset to 0 rather than reduced by the interval, so the leftover fraction of
		// a frame is dropped.
		if (checkTime > aimCheckInterval) 
		{
			checkTime = 0;
			
			FPawn aimedPawn = null;
			
			if(FPlayerController.Instance != null)
			{
				aimedPawn = FPlayerController.Instance.GetCurAimedPawn();
			}

			Color newColor = Color.white;
			if (FGlobalMiscData.Instance.isFreeMoveMode)
			{
				newColor = Color.green;
			}
			else if (aimedPawn && !aimedPawn.isDead && !FHUD.IsLocalPlayerFriend(aimedPawn.teamNum))
			{
				newColor = Color.red;
			}
			
			if (defaultCrosshairSprite != null)
			{
				defaultCrosshairSprite.color = newColor;
			}
			
			if(curCrosshairInstance != null)
			{
				curCrosshairInstance.SetCrosshairColor(newColor);
			}


			// The countdown is only recoloured while it is counting down.
			if ((null != _crosshairCountdown) && 
			    _crosshairCountdown.IsInCountdown)
			{
				_crosshairCountdown.SetCrosshairColor(newColor);
			}
		}
	}
	
	public void HideAllCrosshairs()
	{
		defaultCrosshair.SetActive(false);
		if (curCrosshair != null)
		{
			curCrosshair.SetActive(false);
			// Destroyed at once, unlike the 0.1 s delay in ChangeCrosshair. curIndex is kept, but
			// the null curCrosshair forces the next ChangeCrosshair to rebuild.
			Object.Destroy(curCrosshair);
			curCrosshair = null;
		}
	}
	private bool ReloadIndicatorIsVisible()
	{
		if (FPlayerController.Instance == null)
			return false;
		
		FHUD hud = FPlayerController.Instance.myHUD;
		if (hud == null )
			return false;
		
		if (hud.reloadIndicator == null)
			return false;
		
		return hud.reloadIndicator.Visible;
	}
	
	public void SetDefaultCrosshairVisible(bool bVisible) 
	{
		
		// While the reload indicator is visible, requests are ignored, so neither crosshair
		// changes visibility.
		if (ReloadIndicatorIsVisible())
		{
			return;
		}
		
		
		// The two crosshairs are kept mutually exclusive: showing the default hides the prefab and
		// vice versa.
		defaultCrosshair.SetActive(bVisible);
		if (curCrosshair != null)
			curCrosshair.SetActive(!bVisible);
	}
	
	public void ChangeCrosshair(FWeapon weapon, int newIndex)
	{	
		
		if (weapon == null)
		{
			return;
		}
		
		// Requests during a reload are dropped, not deferred.
		if (weapon.Reloading)
		{
			return;
		}
		
		// A negative index hides the default (unless the reload indicator is showing) and removes
		// the prefab instance.
		if (newIndex < 0)
		{
			SetDefaultCrosshairVisible(false);
			if (curCrosshair != null)
			{
				curCrosshair.SetActive(false);
				Object.Destroy(curCrosshair, 0.1f);
				curCrosshair = null;
			}
			return;
		}
		
		//显示静态的十字图案或者不显示
		if(newIndex >= crosshairPrefabs.Length)
		{
			SetDefaultCrosshairVisible(true);
			return;
		}
		
		// The instance is rebuilt only when none exists or the index changed. The same index
		// reuses it but is still re-initialised from the weapon below.
		if (curCrosshair == null || newIndex != curIndex)
		{
			curIndex = newIndex;
			if (curCrosshair != null)
			{
				curCrosshair.SetActive(false);
				Object.Destroy(curCrosshair, 0.1f);
				curCrosshair = null;
			}
			curCrosshair = Object.Instantiate(crosshairPrefabs[newIndex]);
			if (curCrosshair != null)
			{
				curCrosshair.transform.parent = transform;
				curCrosshair.transform.localPosition = Vector3.zero;
				curCrosshair.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				curCrosshair.transform.localEulerAngles = Vector3.zero;
				
				curCrosshairInstance = curCrosshair.GetComponent<FCrosshair>();
			}
		}
		
		//在这边初始化准星准度回弹值和缩小值
		if (curCrosshair != null && weapon != null)
		{
			FCrosshair fc = curCrosshair.GetComponent<FCrosshair>();
			
			if (fc != null)
			{
				// Shrink info and stroke distance are refreshed on every call, so a new weapon
				// using the same index still gets its own values.
				fc.InitCrosshairShrinkInfo(weapon);
				fc.SetCrosshairDistance( weapon.crosshairStroke );
			}
		}
		
		SetDefaultCrosshairVisible(false);
	}
	
	//提供外部可供触发准星的方法
	public void OnFireAmmo()
	{
		if(curCrosshair != null)
		{
			FCrosshair fc = curCrosshair.GetComponent<FCrosshair>();
			if(fc != null)
			{
				fc.OnFireAmmo();
			}
		}
	}
	
	//打中敌人
	public void OnHitTarget(FPawn OwnerPawn,DamageType damageType,bool isHeadShoot)
	{
		if(curCrosshair != null)
		{
			FCrosshair fc = curCrosshair.GetComponent<FCrosshair>();
			if(fc)
			{
				fc.OnHitTarget(OwnerPawn, damageType,isHeadShoot);
			}
		}
	}

	public bool CrosshairIsVisible() 
	{
		// activeSelf ignores parent state, so this can report true while a parent object is
		// hidden.
		if (defaultCrosshair.activeSelf == true)
			return true;
		if (curCrosshair != null  && curCrosshair.activeSelf == true)
			return true;
		return false;
	}
	
	public void SetDefaultCrosshairAlert(bool yes)
	{
		UISprite crosshair = defaultCrosshair.transform.GetComponent<UISprite>();
		
		TweenAlpha crosshairAlpha = defaultCrosshair.transform.GetComponent<TweenAlpha>();
		TweenColor crosshairColor = defaultCrosshair.transform.GetComponent<TweenColor>();
		TweenScale crosshairScale = defaultCrosshair.transform.GetComponent<TweenScale>();
		
		// All four components must be present; otherwise the call does nothing.
		if (crosshair == null || crosshairAlpha == null || crosshairColor == null || crosshairScale == null)
		{
			return;
		}
		
		if (yes)
		{
			crosshairAlpha.enabled = true;
			crosshairColor.enabled = true;
			crosshairScale.enabled = true;
		}
		else
		{
			// Turning the alert off stops the tweens and restores alpha, colour and scale to each
			// tween's from value, so the sprite does not stay frozen mid-tween.
			crosshairAlpha.enabled = false;
			crosshairColor.enabled = false;
			crosshairScale.enabled = false;
			
			crosshair.alpha = crosshairAlpha.from;
			crosshair.color = crosshairColor.from;
			defaultCrosshair.transform.localScale = crosshairScale.from;
		}
		
	}
	
	//画动态准星
	public void DrawCSCrosshair(float inaccuracy)
	{
		if(curCrosshair != null)
		{
			FCrosshair fc = curCrosshair.GetComponent<FCrosshair>();
			if(fc != null)
			{
				fc.DrawCSCrosshair(inaccuracy);
			}
		}
	}

	public void ShowCrosshairCountdown(float countdown)
	{
		// Relies on the FCrosshairCountdown fetched in Start from this same object.
		_crosshairCountdown.SetDeadLine(countdown);
	}

	public void HideCrosshairCountdown()
	{
		_crosshairCountdown.SetDeadlineEnable(false);
	}

	public void OnPawnBehaviorChange(float scale)
	{
		if (curCrosshairInstance == null)
		{
			return;
		}
		curCrosshairInstance.ShrinkCrosshair(scale);
	}
}
