/*
 * Provides the on-screen controls for levels where the player drives a vehicle with two guns. The
 * fire, stop and reload handlers switch the player's current weapon to gun slot 0 or 1 and start
 * or stop firing. SetAmmo and SetCoolDown update each weapon's label and cooldown button. Awake
 * registers the panel with the player's HUD, and Start hides it and has the HUD switch level UI. A
 * PLAYER_SHOW_UI event then shows or hides the panel, but only inside a vehicle level.
 */
using UnityEngine;

//移动炮台  比如警车 机甲等等
[RequireComponent(typeof(UIButton))]
public class FVehicleLevel : MonoBehaviour,IEventListener
{
    public UISprite spriteWeapon1;
    public UISprite spriteWeapon2;

    public UISprite spriteAmmo1;
    public UISprite spriteAmmo2;

    public UILabel labelWeapon1;
    public UILabel labelWeapon2;

    public FVehicleFireBtn fireBtn1;
    public FVehicleFireBtn fireBtn2;

    public FReloadIndicator reloadIndicator1;
    public FReloadIndicator reloadIndicator2;

    uint[] eventKeyArray = new uint[]
		{ 
			//车关卡 显示UI
			GameLogicEventDefs.PLAYER_SHOW_UI,
		};

    FPlayerController playerController;

    void Awake()
    {
        playerController = FPlayerController.Instance;
        if (playerController != null && playerController.myHUD != null)
        {
            playerController.myHUD.fkVehicleLevelUI = this;
        }
    }
	void Start ()
    {
        //先隐藏
        gameObject.SetActive(false);
        InitButtonSizeAndPos();

        if (playerController != null && playerController.myHUD != null)
        {
            playerController.myHUD.SwitchLevelUI();
        }

        AttachEvent();
    }

    void OnDestroy()
    {
        DetachEvent();
    }
    #region IEventListerner
    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
    }
    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
    }
    public virtual int GetListenerPriority(uint eventKey)
	{
		return 0;
	}
    #endregion IEventListerner

    /// <summary>
    /// Selects gun slot 0 as current and starts firing; StartFire is called even when there are no
    /// guns.
    /// </summary>
    void OnFire1()
    {
        if(playerController == null )
            return;
        if (playerController.MyWeaponManager.guns.Length > 0)
        {
            playerController.MyWeaponManager.currentWeapon = playerController.MyWeaponManager.guns[0].gun;
            // Reenable the new weapon
            if (playerController.MyWeaponManager.currentWeapon)
                playerController.MyWeaponManager.currentWeapon.enabled = true;
        }
        else
        {
            FDebug.LogError("FVehicleLevel weaponManager.guns.GetLength(0) <= 0");
        }        
        playerController.StartFire();
    }

    void OnFire2()
    {
        // Ignored while IsFireButtonDown is set, unlike OnFire1.
        if(playerController == null || playerController.IsFireButtonDown)
            return;
        if (playerController.MyWeaponManager.guns.Length > 1)
        {
            playerController.MyWeaponManager.currentWeapon = playerController.MyWeaponManager.guns[1].gun;
            // Reenable the new weapon
            if (playerController.MyWeaponManager.currentWeapon)
                playerController.MyWeaponManager.currentWeapon.enabled = true;
        }
        else
        {
            FDebug.LogError("FVehicleLevel weaponManager.guns.GetLength(0) < 2");
        }        
        playerController.StartFire();
    }

    void OnStopFire1()
    {
        if (playerController == null)
            return;
        // Both stop handlers stop firing no matter which gun was selected.
        playerController.StopFire();
    }

    void OnStopFire2()
    {
       if (playerController == null)
           return;
       playerController.StopFire();
    }

    public void SetAmmo(int curAmmoInCharge, int ammoPerCharge, bool mainWeapon)
    {
        // Ammo is clamped to the magazine size and zero-padded to three digits, so 7 of 30 shows
        // 007/030 and 45 of 30 shows 030/030.
        if (curAmmoInCharge > ammoPerCharge)
        {
            curAmmoInCharge = ammoPerCharge;
        }

        //改变数字
        string curAmmoStr = string.Format("{0:000}", curAmmoInCharge);
        string chargeAmmoStr = string.Format("{0:000}", ammoPerCharge);
        if (mainWeapon)
        {
            labelWeapon1.text = curAmmoStr + "/" + chargeAmmoStr;
        }
        else
        {
            labelWeapon2.text = curAmmoStr + "/" + chargeAmmoStr;
        }
    }

    /// <summary>
    /// Routes by mainWeapon to the first or second fire button, and skips a button that is
    /// unassigned.
    /// </summary>
    public void SetCoolDown(float cdTime, bool mainWeapon)
    {
        if (mainWeapon && fireBtn1 != null)
            fireBtn1.SetCoolDown(cdTime);
        else if (!mainWeapon && fireBtn2 != null)
            fireBtn2.SetCoolDown(cdTime);
    }

    #region IEventListener
    public virtual bool OnFireEvent(uint key, object param1, object param2)
	{
        switch (key)
        {
            case GameLogicEventDefs.PLAYER_SHOW_UI:
                {
                    // param1 is expected to be a PlayerShowUIEvent; the method returns false for
                    // every key.
                    PlayerShowUIEvent showUIParams = param1 as PlayerShowUIEvent;
                    ShowUI(showUIParams.showUI);
                }
                break;
            default:
                break;
        }

        return false;
	}
    #endregion IEventListener

    //显示UI 能开炮
    private void ShowUI(bool show)
    {
        // Outside a vehicle level the event is ignored, and the panel keeps its current state.
        if (!FSectionMgr.Instance.IsInVehicleLevel())
            return;

        gameObject.SetActive(show);        
    }


    void OnReload2()
    {
        // Reloads gun slot 1 directly without selecting it; ignored while a fire button is held.
        if (playerController == null || playerController.IsFireButtonDown)
            return;
        if (playerController.MyWeaponManager.guns.Length > 1)
        {
            playerController.MyWeaponManager.guns[1].gun.Reload();
        }
        else
        {
            FDebug.LogError("FVehicleLevel weaponManager.guns.Length < 2");
        }
    }

    void InitButtonSizeAndPos()
    {
    }
}
