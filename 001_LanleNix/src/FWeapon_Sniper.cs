/*
 * A sniper weapon on top of single-shot firing, adding a HUD scope, aim sway and a laser sight.
 * For non-bot weapons the scope prefab is found or instantiated under the main game panel, and a
 * coroutine waits until the HUD exists. UpdateWeapon opens the scope once aiming outlasts the
 * stand-up time plus openScopeModifier, hides the weapon mesh and sways the camera while aiming,
 * and closes the scope closeScopeModifier seconds after aiming stops. It also draws the laser from
 * the fire socket to the first physics hit, hidden while reloading or after death.
 * FWeapon_SniperEx fires two bullets per trigger pull, burstsInterval apart.
 */
using System.Collections;
using UnityEngine;

public class FWeapon_Sniper : FWeapon_SingleShot
{
    public Quaternion lasterRayRotation;

    /// <summary>
    /// Seconds added to the aiming start and stand-up time before the scope opens; the negative
    /// default opens it 0.15 s sooner.
    /// </summary>
    public float openScopeModifier     = -0.15f;
    /// <summary>
    /// Delay between leaving aim and hiding the scope; closeScopeTimer takes this value when aiming
    /// stops.
    /// </summary>
    public float closeScopeModifier    =  0.15f;
    /// <summary>
    /// Countdown to closing the scope. Zero means no close is pending, and every aiming frame
    /// zeroes it.
    /// </summary>
    protected float closeScopeTimer    =  1.0f;

    protected bool bLastIsAiming;

    public AudioClip openScopeSound;
    public string    openScopeSoundEvent;

    public AudioClip closeScopeSound;
    public string    closeScopeSoundEvent;

    public float scopeSoundVolume;

    protected FSniperScope weaponScope;

    /// <summary>
    /// Bound on the accumulated sway offset; once exceeded, the next direction points back toward
    /// the centre.
    /// </summary>
    public float waggleRadius           = 10.0f;
    public float waggleSpeed            = 30.0f;
    public float changeWaggleDirInterval= 1.0f;
    /// <summary>
    /// Set to -100 when the scope opens, so the next sway update picks a new direction at once.
    /// </summary>
    private float lastChangeWaggleDirTime = 0.0f;
    private Vector2 totalwaggleDelta    = Vector2.zero;
    private Vector2 curWaggleDirection  = Vector2.zero;

    /// <summary>
    /// Laser aim point from SetLaserRayAimPoint. A magnitude of 0.1 or less, such as the zero
    /// default, makes the laser follow the fire socket's forward instead.
    /// </summary>
    private Vector3 botLaserRayAimPoint = Vector3.zero;

	// Use this for initialization
	public override void InitWeapon (FPawn weaponOwner, bool bBotWeapon, string attachmentPath, bool bSkillWeapon)
    {
        // The scope is requested before base initialisation; bot weapons return early inside
        // OnLoadScopeRes.
        OnLoadScopeRes(bBotWeapon);

        base.InitWeapon(weaponOwner, bBotWeapon,attachmentPath, bSkillWeapon);

        crosshairIndex = -1;

        // Starting with effects off leaves the laser line hidden and the flash stopped.
        DoFireEffects(false);
	}
    private void LoadScope()
    {
        // Both callers reach this only after checking for, or waiting for, the whole HUD chain.
        Transform gameUi = FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel.transform;

        tdrStruct.ResWeaponType weaponType = FTableMgr.Instance.weaponTypeTable.FindRecord(weaponResId);
        if (weaponType == null)
        {
            return;
        }
        // An empty scope path in the weapon type record falls back to the default scope resource.
        string resPath = FTableMgr.BytesToString(ref weaponType.stWeaponEffect.szSniperScopePath);
        if (string.IsNullOrEmpty(resPath))
        {
            resPath = FDefaultValues.Instance.GetString("ObleRoUISniper");
        }

        FLoadReq req = FResourceMgr.CreateLoadReq(resPath, ELoadResType.Default);
        if (req == null)
        {
            return;
        }

        FResourceMgr.Instance.Load(req, false);
        // The asset is read right after Load returns; if it is still null, the scope stays unset
        // and a later SetSniperScopeVisible(true) retries.
        if (req.asset == null)
        {
            return;
        }

        GameObject resObj = req.asset as GameObject;
        // A scope already under the panel with the prefab's name is reused, so weapons sharing a
        // prefab share one instance.
        Transform hasScopeInGame = gameUi.FindChild(resObj.name);
        if (hasScopeInGame == null)
        {
            GameObject instancedScope = GameObject.Instantiate(resObj);
            // Renaming drops Unity's Clone suffix, so the name lookup above finds this instance
            // next time.
            instancedScope.name = resObj.name;
            instancedScope.transform.parent = gameUi;
            instancedScope.transform.localScale = Vector3.one;
            instancedScope.transform.localPosition = Vector3.zero;
            instancedScope.transform.localEulerAngles = resObj.transform.localEulerAngles;
            weaponScope = instancedScope.GetComponentInChildren<FSniperScope>();
            if (weaponScope)
            {
                // The scope starts hidden; SetSniperScopeVisible later shows it through the HUD.
                weaponScope.gameObject.SetActive(false);
            }
        }
        else
        {
            // Inactive children are included because scopes stay hidden while unused.
            FSniperScope[] scopeComs = hasScopeInGame.GetComponentsInChildren<FSniperScope>(true);
            if (scopeComs != null && scopeComs.Length > 0)
            {
                weaponScope = scopeComs[0];
                if (weaponScope)
                {
                    weaponScope.gameObject.SetActive(false);
                }
            }
        }
    }

    private IEnumerator WaitForLoadScope()
    {
        while (FPlayerController.Instance == null
            || FPlayerController.Instance.myHUD == null
            || FPlayerController.Instance.myHUD.obleRoUIRoot == null
            || FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel == null)
        {
            // Rechecks at the end of each frame until the HUD chain exists, then loads once.
            yield return new WaitForEndOfFrame();
        }

        LoadScope();
    }

    public void OnLoadScopeRes(bool bBotWeapon)
    {
        if (bBotWeapon)
        {
            return;
        }
        // A scope already held is kept, so repeated calls from SetSniperScopeVisible do no
        // reloading.
        if (weaponScope != null)
        {
            return;
        }

        if (FPlayerController.Instance == null
            || FPlayerController.Instance.myHUD == null
            || FPlayerController.Instance.myHUD.obleRoUIRoot == null
            || FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel == null)
        {
            StartCoroutine(WaitForLoadScope());
            return;
        }

        LoadScope();
    }

    protected override void OnDestroy ()
    {
        base.OnDestroy();

        Resources.UnloadAsset(openScopeSound);
        openScopeSound = null;

        Resources.UnloadAsset(closeScopeSound);
        closeScopeSound = null;

        // The scope object is only hidden, so it stays under the panel for later reuse.
        if (weaponScope != null)
        {
            weaponScope.gameObject.SetActive(false);

        }
        weaponScope = null;

    }

    public override void UpdateWeapon ()
    {
        base.UpdateWeapon();

        #region 瞄准开镜
        // Scope handling runs only with a player controller, and not after game end or during
        // cutscenes.
        if (playerController != null
            && (!playerController.gameEnd && !playerController.IsInCutscene))
        {
            if (playerController.playerAiming &&
                weaponManager.IsCanUpdateSniper() &&
                !reloading)
            {
                // Example: aiming starts at 10 with standUpNeedTime 0.5 and openScopeModifier
                // -0.15, so the scope opens on the first frame after 10.35. The check repeats
                // every aiming frame, and the sound and mesh hiding follow only on frames where
                // SetSniperScopeVisible reports success.
                if (Time.time > playerController.playerAimingTime
                    + playerController.standUpNeedTime
                    + openScopeModifier)
                {
                    if (SetSniperScopeVisible(true))
                    {
                        if (openScopeSound != null && FGlobalMiscData.IsPlaySound)
                        {
                            audio.PlayOneShot(openScopeSound, scopeSoundVolume);
                        }
                        SetWeaponMeshRenderVisible(false);

                        // Forces a new sway direction on the next update and restarts the offset
                        // from zero.
                        lastChangeWaggleDirTime = -100.0f;
                        totalwaggleDelta = Vector2.zero;
                    }
                }
                bLastIsAiming = true;
                // Continued aiming cancels any pending close.
                closeScopeTimer = 0.0f;

                UpdateAimingWaggle();
            }
            else if (bLastIsAiming)
            {
                bLastIsAiming = false;

                // With the default 0.15, the scope closes about 0.15 s after aiming stops. A value
                // of zero or less starts no countdown here.
                closeScopeTimer = closeScopeModifier;
                SetWeaponMeshRenderVisible(true);
            }

            if (closeScopeTimer > 0.0f)
            {
                closeScopeTimer -= Time.deltaTime;
                if (closeScopeTimer <= 0.0f)
                {
                    closeScopeTimer = 0.0f;
                    if (SetSniperScopeVisible(false))
                    {
                        if (closeScopeSound != null && FGlobalMiscData.IsPlaySound)
                        {
                            audio.PlayOneShot(closeScopeSound, scopeSoundVolume);
                        }
                    }
                }

            }

        }

        #endregion 瞄准开镜

        #region 激光瞄准线、启停条件的控制

        // The laser part is skipped when the attachment has no laser or its object is inactive;
        // SetLaserRayVisible controls that activation.
        if (weaponAttachScript == null || weaponAttachScript.laserRayEffect == null)
        {
            return;
        }
        if (!weaponAttachScript.laserRayEffect.gameObject.activeSelf)
        {
            return;
        }

        LineRenderer rayer = weaponAttachScript.laserRayEffect;

        //死亡时 关闭 激光特效渲染
        if (weaponManager.OwnerPawn.Health <= 0)
        {
            SetLaserRayVisible(false);
            return;
        }

        if (rayer == null)
        {
            return;
        }

        // While reloading, only the renderer is disabled and its object stays active, so the laser
        // comes back once reloading ends.
        if (Reloading)
        {
            if (rayer != null && rayer.enabled)
            {
                rayer.enabled = false;
            }
        }
        else 
        {
            if (rayer != null && !rayer.enabled)
            {
                rayer.enabled = true;
            }

            if (rayer != null)
            {
                // Endpoints are recomputed every frame: the start is at the fire socket, and the
                // end is the first collider hit along the aim, or 50 units out when nothing is
                // hit.
                rayer.SetPosition(0, fireSocket.position);

                Vector3 forward;
                if (botLaserRayAimPoint.magnitude > 0.1f)
                {
                    forward = botLaserRayAimPoint - fireSocket.position;
                }
                else
                {
                    forward = fireSocket.forward;
                }

                RaycastHit hit;
                Ray ray = new Ray(fireSocket.position, forward);
                if (Physics.Raycast(ray, out hit))
                {
                    rayer.SetPosition(1, hit.point);
                }
                else
                {
                    rayer.SetPosition(1, ray.GetPoint(50.0f));
                }
            }
        }

        #endregion  激光瞄准线、启停条件的控制
    }

    protected void UpdateAimingWaggle()
    {
        if (cameraController == null)
        {
            return;
        }

        if (waggleRadius <= 0.0f)
        {
            return;
        }

        // The sway is a random walk. Every changeWaggleDirInterval seconds a new unit direction is
        // chosen, and the offset grows by waggleSpeed per second along it. Example: speed 30 over
        // a 1 s interval moves it 30; with waggleRadius 10, the next interval heads back.
        if (Time.time > (lastChangeWaggleDirTime + changeWaggleDirInterval))
        {
            lastChangeWaggleDirTime = Time.time;

            if (totalwaggleDelta.magnitude > waggleRadius)
            {
                // Pointing opposite the accumulated offset pulls the sway back toward zero.
                curWaggleDirection = totalwaggleDelta.normalized * -1;
            }
            else
            {
                curWaggleDirection = Random.insideUnitCircle.normalized;
            }
        }

        Vector2 delta = (curWaggleDirection * Time.deltaTime * waggleSpeed);

        totalwaggleDelta += delta;

        // The camera gets the total offset each frame, not the per-frame delta.
        cameraController.WaggleCamera(totalwaggleDelta.x, totalwaggleDelta.y);
    }

    public override void OnEquipWeapon()
    {
        // Gives the HUD this weapon's scope on equip, so scope toggles act on the right instance.
        if (myHUD)
        {
            myHUD.sniperScope = weaponScope;
        }

        bFiring = false;
        DoFireEffects(false);

        base.OnEquipWeapon();
    }

    public override void OnPutdownWeapon()
    {
        bFiring = false;
        base.OnPutdownWeapon();

        DoFireEffects(false);

        if (playerController != null)
        {
            // Putting the weapon down closes the scope at once. The close sound plays only if the
            // HUD reports a change.
            if (SetSniperScopeVisible(false))
            {
                if (closeScopeSound != null && FGlobalMiscData.IsPlaySound)
                {
                    audio.PlayOneShot(closeScopeSound, scopeSoundVolume);
                }
            }
        }
    }

    protected override void DoFireEffects(bool isActive)
    {
        base.DoFireEffects(isActive);

        if (!isActive)
        {
            // Turning effects off also cancels any flash and hides the laser line.
            StopFlashLaser();
            SetLaserRayVisible(false);
        }
    }

    public override bool StartFire()
    {
        bool res = base.StartFire();

        return res;
    }

    public override void SetLaserRayAimPoint(Vector3 aimPoint)
    {
        botLaserRayAimPoint = aimPoint;
    }

    public override void SetLaserRayVisible(bool bVisible)
    {
        if (weaponAttachScript == null)
        {
            return;
        }

        LineRenderer rayer = weaponAttachScript.laserRayEffect;

        if (rayer != null)
        {
            // Returns early when already in the requested state, so repeated calls leave the
            // endpoints alone.
            if (rayer.gameObject.activeSelf == bVisible)
            {
                return;
            }

            rayer.gameObject.SetActive(bVisible);
            rayer.useWorldSpace = true;

            // Endpoints are set toward a target only when one exists; otherwise UpdateWeapon sets
            // them on its next frame.
            if (weaponTarget != null)
            {
                rayer.SetPosition(0, fireSocket.position);
                rayer.SetPosition(1, weaponTarget.transform.position);   
            }
        }
    }


    public override void FlashLaser()
    {
        if (weaponAttachScript == null)
        {
            return;
        }

        if (weaponAttachScript.laserFlashEffect == null)
        {
            return;
        }

        weaponAttachScript.laserFlashEffect.gameObject.SetActive(true);

        weaponAttachScript.laserFlashEffect.Play();

        // Ends the flash after half a second by a name-based Invoke. Turning fire effects off also
        // stops it early.
        Invoke("StopFlashLaser", 0.5f);
    }
    private void StopFlashLaser()
    {
        if (weaponAttachScript == null)
        {
            return;
        }

        if (weaponAttachScript.laserFlashEffect == null)
        {
            return;
        }

        weaponAttachScript.laserFlashEffect.gameObject.SetActive(false);

        weaponAttachScript.laserFlashEffect.Stop();
    }


    protected bool SetSniperScopeVisible(bool visible)
    {
        if (controller == null || myHUD == null)
        {
            return false;
        }

        //表示狙击镜开启情况下切换武器 操作不当导致狙击镜没有从世界加载出来
        if (visible && weaponScope == null)
        {
            OnLoadScopeRes(bBotOwnnedWeapon);
        }

        // Refreshes the HUD's reference before each change, so it picks up a scope loaded after
        // equipping.
        myHUD.sniperScope = weaponScope;
		if (myHUD.sniperScope)
        {
			// This result drives whether the open or close sound plays in the callers.
			return myHUD.SetSniperScopeVisible(visible);
        }

        return false;
    }

    public override void WeaponChangeUIHandler(bool bMainWeapon, FHUD hud = null)
    {
        if (myHUD != null)
        {
            myHUD.OnEquipWeapon(weaponResId, weaponAvatarResId, curAmmoInCharge, ammoPerCharge, true, bMainWeapon);
        }
    }

    protected override Vector3 CaclBotFinalShootDir(Vector3 aimedDir, Vector3 originPoint)
    {
        Vector3 finalDir = aimedDir;

        if (bulletTrace != null)
        {
            // With no helper, bBotTest stays true and the aimed direction is used unchanged. With
            // a helper, its radius scale is stored on the trace, and a false flag makes the trace
            // adjust the direction.
            bool bBotTest = true;
            if (botShotHelper != null)
            {
                bulletTrace.trajectRange = botShotHelper.GetShootRadiusScale(out bBotTest);
            }

            if (bBotTest)
            {
                finalDir = aimedDir;
            }
            else if (bulletTrace != null)
            {
                finalDir = bulletTrace.AdjustBulletTrace(aimedDir, fireSocket.position, burestNum, bBotOwnnedWeapon, bBotTest);
            }
        }
        else
        {
            finalDir = aimedDir;
        }

        return finalDir;
    }

    public override bool IsSniper()
    {
        return true;
    }
    public override bool IsSlowWeapon()
    {
        return true;
    }
}

public class FWeapon_SniperEx: FWeapon_Sniper
{
    /// <summary>
    /// Cycles 0 to 1 to 0: 0 means ready for a new pull, and 1 means the first bullet is out and
    /// the second is pending.
    /// </summary>
    protected int bursts = 0;    //一次点击, 实际射出的2个子弹的标示
    protected float burstsInterval = 0.1f;

    protected override bool PreFire()
    {
        if (controller == null)
        {
            FDebug.LogWarning("PreFire failed, controller is null!");
            return false;
        }

        // The second-bullet path needs bursts at 1, an owner that GetOwnPawnDieadState does not
        // report dead, and free-move mode or a standing pose.
        if (IsInTwoBursts() && !GetOwnPawnDieadState())  // 处于二连射中
        {
            //如果开启自由移动, 或者人物是处于站立姿势, 那么可以发射第二颗子弹
            if (FGlobalMiscData.Instance.isFreeMoveMode || controller.IsStandState()) 
            {
                if (curAmmoInCharge <= 0)
                {
                    bursts = 0;
                    return false; // 没子弹 不能射击第二颗子弹就OVER
                }

                // Example: first shot at 5.00 with burstsInterval 0.1. Calls before 5.10 return
                // false, and the first call at or after 5.10 fires the second bullet and wraps
                // bursts to 0.
                if (Time.time < lastShootTime + burstsInterval)
                {
                    return false;  // 还没到第二颗子弹的发射时间
                }

                bursts++;          
                bursts = bursts % 2;  // 激发标示 表示已经发射完第二颗子弹 下次可以重新开始一轮射击
                lastShootTime = Time.time;

                return true;
            }
        }


        // A burst stuck mid-way, for example by not standing, falls through to here, gets reset to
        // 0 and turns effects off. A first bullet is accepted only while bursts is 0.
        bool bret = base.PreFire();

        if(bret && bursts == 0)
        {
            DoFireEffects(true);

            bursts++;  //激发二连射标示

            if (controller != null)
            {
                controller.NotifyStartFire(false);
            }

            return true;
        }

        bursts = 0;
        DoFireEffects(false);
        return false;
    }

    protected override bool IsInTwoBursts()
    {
        return bursts > 0;
    }

    protected override bool IsFirstBurst()
    {
        return bursts == 0;
    }

    protected override bool ResetBurstState()
    {
        bursts = 0;
        return true;
    }

    protected override void OnRaycastHit(Vector3 origin, Vector3 dir, bool isCrit)
    {
        base.OnRaycastHit(origin, dir, isCrit);

        // After a first bullet PreFire has left bursts at 1, so firing continues. Once the second
        // bullet wraps it to 0, the stop is notified.
        if (!IsInTwoBursts())
        {
            controller.NotifyStopFire();
        }
    }
}
