/*
 * Drives the player's vehicle along a route in the scene. Start caches the player controller and
 * finds the objects named Hummer_Player and Route. StartPlayerVehicle places the vehicle at the
 * route start and starts the movement. Private helpers put the player in or out of the vehicle and
 * pause, resume or stop the movement, refreshing camera or HUD where needed. On reload the HUD
 * cooldown and reload indicator are updated, and the reload is reported through actionSender.
 */
#undef USE_FMOD

using UnityEngine;

using Object = UnityEngine.Object;


/// <summary>
/// 玩家操纵的HUMMER载具控制器
/// </summary>
public class FPlayerVehicleController : FVehicleController
{
    private FPlayerController playerController;
    public float tauntValue = 50f;
    public float hateFractor4Bot = 1f;
    private GameObject targetVehicle;
    private GameObject targetRoute;

    public override void Start()
    {
        base.Start();
        this.playerController = FPlayerController.Instance;

		// Both lookups use exact object names and happen once, in Start. A missing Hummer_Player
		// makes EnterPlayerVehicle and InitPlayerVehicle return false.
		targetVehicle = GameObject.Find("Hummer_Player");
		targetRoute = GameObject.Find("Route");
    }

    protected override void Update()
    {
        base.Update();

		GetUserInputs();
    }

    bool EnterPlayerVehicle()
    {
        if (this.playerController == null)
        {
            return false;
        }

        if(this.targetVehicle == null)
        {
            return false;
        }

        // The driven vehicle is the FPlayerVehicle found on the named object or its children.
        this.drivenVehicle = this.targetVehicle.GetComponentInChildren<FPlayerVehicle>();
        this.playerController.EnterVehicle(this.drivenVehicle);
        
        // INFO: 角色原始朝向
        playerController.transform.eulerAngles = this.drivenVehicle.transform.eulerAngles;
        
        // The camera reset and HUD switch come after EnterVehicle and after the player's rotation
        // has been aligned with the vehicle.
        this.playerController.CameraController.ResetCamera();
        this.playerController.myHUD.SwitchLevelUI();
        
        return true;
    }

    bool LeavePlayerVehicle()
    {
        if (this.playerController == null)
        {
            return false;
        }

        this.playerController.LeaveVehicle();
		this.playerController.myHUD.SwitchLevelUI();
        return true;
    }

	public bool StartPlayerVehicle()
	{
		// The results of both calls are ignored, so this always returns true.
		InitPlayerVehicle();
		MoveToRoute();
		return true;
	}

    public bool InitPlayerVehicle()
    {
        if (this.playerController == null)
        {
            return false;
        }

        if(this.targetVehicle == null)
        {
            return false;
        }

		FRoute route = targetRoute.GetComponent<FRoute>();

        // The route must be set before TranslateToRouteStartPos places the vehicle at its start.
        SetCurrentRoute(route);
        TranslateToRouteStartPos();

        return true;
    }

    bool PausePlayerVehicle()
    {
        PauseMove();
        return true;        
    }

    bool ResumePlayerVehicle()
    {
        ResumeMove();
        return true;    
    }

    bool StopPlayerVehicle()
    {
        if (this.playerController == null)
        {
            return false;
        }

        StopMove();
    
        return true;
    }

	
	void GetUserInputs()
	{
	}

    public override void NotifyStartReload(FWeapon weapon)
    {
        if (MyHUD == null)
        {
            return;
        }

        if (weapon == null)
        {
            return;
        }

		bool isMainWeapon = weapon.IsVehicleLevelMainWeapon();
		float cdTime = weapon.GetReloadTime();
		// The cooldown is the weapon's reload time, and the reload indicator is driven only for
		// the main weapon.
		myHUD.SetVehicleWeaponCDTime(cdTime, isMainWeapon);

		if(isMainWeapon && myHUD.reloadIndicator != null)
		{
			myHUD.reloadIndicator.SetReloadDuration(cdTime);
		}
		ShowReloadCDIndicator(true, isMainWeapon);

        if (this.actionSender != null)
        {
            this.actionSender.SendReloadWeapon(weapon.weaponResId, weapon.GetWeaponInstId(), false);
        }
    }
}
