/*
 * Rocket launcher that fires pooled projectiles instead of hitscan rays. In ShotTheTarget, PreFire
 * gates the shot, sound and effects play and the warhead model is hidden. LaunchProjectile then
 * aims a ray, spawns the projectile and sets its speed, damage, owner, skill data and lifetime.
 * The warhead is shown again on equip and while reloading. In vehicle levels, ammo changes go to
 * the HUD's rocket ammo call instead of the base handlers.
 */
using UnityEngine;

public class FWeapon_RocketLancher : FWeapon_SingleShot
{
    /// <summary>
    /// Path of the warhead child under the weapon attachment, looked up once in InitWeapon.
    /// </summary>
    public string warhead = "WeapnAtatchmentInternal/Rpg_dan";
       
    public Transform warheadTrans;

    public GameObject projectilePrefab=null;
    public GameObject pvpEnemyProjectilePrefab = null;
    public float projectileSpeed = 0.0f;

    public ExplodeRangeDrawer RangeDrawer = null;

    private int skillId;
    private float skillPower;

    private Vector3 botLaserRayAimPoint = Vector3.zero;
    private bool _isShowLaser = false;
    private Vector3 _laserStartPos = Vector3.zero;
    private Vector3 _laserEndPos = Vector3.zero;

    public override void InitWeapon(FPawn weaponOwner, bool bBotWeapon, string attachmentPath, bool bSkillWeapon)
    {
        // ====== FWeapon.InitWeapon
        base.InitWeapon(weaponOwner, bBotWeapon, attachmentPath, bSkillWeapon);

        if (weaponAttachment)
        {
            // Without the warhead child the launcher still fires; only the warhead show and hide
            // steps are skipped.
            warheadTrans = weaponAttachment.transform.FindChild(warhead);
            if (warheadTrans)
            {
                warheadTrans.gameObject.SetActive(true);
            }
            else
            {
                FDebug.LogWarning("FWeapon_RockerLancher]::InitWeapon warheadTrans is null!");
            }
        }
        else
        {
            FDebug.LogWarning("[FWeapon_RockerLancher]::InitWeapon weaponAttachment is null!");
        }

        if (RangeDrawer == null)
        {
            RangeDrawer = GetComponentInChildren<ExplodeRangeDrawer>();
        }
    }

    public override void SetWeaponDamage(int newDamage)
    {
        // Stores the value directly; the base version is not called.
        damage = newDamage;
    }

    /// <summary>
    /// Overridden with an empty body, so the call in ShotTheTarget raises no fire-state
    /// notification.
    /// </summary>
    protected override void NotifyFireStateChanged()
    {
    }

    protected override void Update()
    {
        if (this._isShowLaser && this.weaponTarget != null)
        {
            var startPos = this.fireSocket.position;
            var endPos = this.weaponTarget.transform.position;

            // Skips the redraw while both ends stay within 4 of their cached squared distance from
            // the world origin. Because lengths are compared, a move that keeps that distance is
            // not redrawn either.
            if (Mathf.Abs(this._laserStartPos.sqrMagnitude - startPos.sqrMagnitude) < 4
                && Mathf.Abs(this._laserEndPos.sqrMagnitude - endPos.sqrMagnitude) < 4)
            {
                return;
            }

            this._laserStartPos = startPos;
            this._laserEndPos = endPos;

            var laser = this.weaponAttachScript.laserRayEffect;
            if (laser != null)
            {
                laser.useWorldSpace = true;
                if (this.weaponTarget != null)
                {
                    laser.SetPosition(0, startPos);
                    laser.SetPosition(1, endPos);
                }
            }
        }
    }

    protected override void OnDespawned()
    {
        base.OnDespawned();

        // Clears the laser state so a pooled instance starts with the beam off and no cached
        // endpoints.
        this.botLaserRayAimPoint = Vector3.zero;
        this._laserStartPos = Vector3.zero;
        this._laserEndPos = Vector3.zero;
        this._isShowLaser = false;
    }

    // 发射激光棱镜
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

        // StopFlashLaser hides the flash again half a second later.
        Invoke("StopFlashLaser", 0.5f);
    }

    // 自动瞄准点
    public override void SetLaserRayAimPoint(Vector3 aimPoint)
    {
        this.botLaserRayAimPoint = aimPoint;
    }

    public override void SetLaserRayVisible(bool bVisible)
    {
        if (weaponAttachScript == null) return;
        // The flag is stored before the early return below, so Update follows it even when the
        // beam object already has the requested state.
        _isShowLaser = bVisible;

        var laser = weaponAttachScript.laserRayEffect;

        if (laser != null)
        {
            // Positions are only set on a real toggle; while the beam stays visible, Update moves
            // its ends.
            if (laser.gameObject.activeSelf == bVisible)
                return;
            laser.gameObject.SetActive(bVisible);
            laser.useWorldSpace = true;
            if (this.weaponTarget != null)
            {
                laser.SetPosition(0, fireSocket.position);
                laser.SetPosition(1, weaponTarget.transform.position);
            }
        }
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

    protected override void DoFireEffects(bool isActive)
    {
        base.DoFireEffects(isActive);

        // Turning effects off also ends any laser flash and hides the beam.
        if (!isActive)
        {
            StopFlashLaser();
            SetLaserRayVisible(false);
        }
    }

    public override void OnEquipWeapon()
    {
        base.OnEquipWeapon();

        if (warheadTrans)
        {
            warheadTrans.gameObject.SetActive(true);
        }
    }

    public override void OnPutdownWeapon()
    {
        base.OnPutdownWeapon();
    }

    public override bool Reload()
    {
        bool bResult = base.Reload();

        if (!warheadTrans)
        {
            return bResult;
        }

        // Shows the warhead while Reloading is true after base.Reload and hides it otherwise.
        if (Reloading)
        {
            warheadTrans.gameObject.SetActive(true);
        }
        else
        {
            warheadTrans.gameObject.SetActive(false);
        }

        return bResult;
    }

    protected override void OnReload()
    {
        if (myHUD != null && FSectionMgr.Instance.IsInVehicleLevel())
        {
            // Negative ammo counts are shown as 0, so -1 becomes 0.
            myHUD.OnRocketLancherAmmoChange(curAmmoInCharge > 0 ? curAmmoInCharge : 0, ammoPerCharge);
        }
        else
        {
            base.OnReload();
        }
    }

    public void NotifyAmmoChanged()
    {
        if (myHUD != null)
        {
            myHUD.OnRocketLancherAmmoChange(curAmmoInCharge > 0 ? curAmmoInCharge : 0, ammoPerCharge);
        }
    }

    public override void WeaponChangeUIHandler(bool bMainWeapon, FHUD hud = null)
    {
        // Only outside vehicle levels does switching weapons update the HUD weapon entry.
        if (myHUD != null && !FSectionMgr.Instance.IsInVehicleLevel())
        {
            myHUD.OnEquipWeapon(weaponResId, weaponAvatarResId, curAmmoInCharge > 0 ? curAmmoInCharge : 0, ammoPerCharge, false, bMainWeapon);
        }
    }

    protected override void OnFireAmmo()
    {
        if (myHUD != null && FSectionMgr.Instance.IsInVehicleLevel())
        {
            myHUD.OnRocketLancherAmmoChange(curAmmoInCharge > 0 ? curAmmoInCharge : 0, ammoPerCharge);
        }
        else
        {
            base.OnFireAmmo();
        }
    }

    public override bool ShotTheTarget()
    {
        if (!PreFire())
        {
            return false;
        }

        NotifyFireStateChanged();
        PlayShootSound();
        DoFireEffects(true);

        // The warhead is hidden when a rocket leaves; Reload or OnEquipWeapon shows it again.
        if (warheadTrans)
        {
            warheadTrans.gameObject.SetActive(false);
        }

        LaunchProjectile();

        PostFire();

        // With lockSingleShot set, firing is stopped after every rocket.
        if (lockSingleShot)
        {
            StopFire(false);
        }

        return true;
    }

    protected void LaunchProjectile()
    {
        lastShootTime = Time.time;

        Vector3 start;
        Vector3 dir;
        GameObject projectileIns = null;

        if (bBotOwnnedWeapon)
        {
            if (fireSocket != null)
            {
                start = fireSocket.position;
            }
            else
            {
                start = transform.position;
            }

            Vector3 botAimTarget = GetBotAimPosition();
            dir = (botAimTarget - start).normalized;
            // Bot shots start one unit ahead along the aim direction.
            start = start + dir * 1.0f;
        }
        else
        {
            // Players aim along the camera ray through the screen center, starting 0.1 units in
            // front of the camera.
            var center = cam.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f));

            dir = center.direction;
            start = ((center.origin) + (dir.normalized * 0.1f));
        }

        RaycastHit[] hitArray;
        RaycastHit hit;

        Vector3 end = start + dir * fireRange;
        int num = 0;
        int hitNum = 0;
        FPawn hittedPawn = null;
        // The hit test reaches 100 units whatever fireRange is, and starts at start plus
        // hitOffset.
        hitArray = Physics.RaycastAll(start + hitOffset, dir, 100.0f, hitLayer);
        if (hitArray.Length > 0)
        {
            BubbleSort(hitArray);

            hit = hitArray[0];

            // Up to the five nearest hits are checked.
            hitNum = Mathf.Clamp(hitArray.Length, 1, 5);

            for (num = 0; num < hitNum; ++num)
            {
                hit = hitArray[num];

                if (hit.collider == null)
                    continue;

                FDamagePart part = hit.collider.gameObject.GetComponent<FDamagePart>();

                if (part == null)
                    continue;

                hittedPawn = part.GetOwnerPawn();

                // Skips damage parts of the weapon's own owner; colliders without FDamagePart are
                // also passed over.
                if (weaponManager && weaponManager.OwnerPawn == hittedPawn)
                    continue;

                // The end point is the first hit on another pawn; if none qualifies it stays at
                // fireRange along dir.
                end = hit.point;
                break;
            }
        }
        else
        {
			end = start + dir * fireRange;
        }
			

        var projectile = projectilePrefab;
        // In PVP, a shooter not on the local player's team uses the enemy projectile prefab when
        // one is assigned.
        if (FGlobalMiscData.Instance.IsPVPMode() && controller != null && controller.MyPawn != null && !FHUD.IsLocalPlayerFriend(controller.MyPawn.teamNum) && pvpEnemyProjectilePrefab != null)
        {
            projectile = pvpEnemyProjectilePrefab;
        }
        // The projectile spawns at the fire socket (or the weapon when there is none) but flies
        // toward the end point found from the aim ray.
        start = (fireSocket != null ? fireSocket.position : transform.position) + fireOffset;
        projectileIns = FPoolUtils.Spawn(projectile, start, Quaternion.identity, EPoolType.Projectile);
        if (!projectileIns)
        {
            return;
        }

        var rig = projectileIns.rigidbody;
        if (projectileIns.rigidbody == null)
        {
            rig = projectileIns.AddComponent<Rigidbody>();
        }

        // Velocity points from the spawn point to the end point, so the rocket heads for the aimed
        // point even though it spawns off the camera ray.
        rig.velocity = (end - start).normalized * projectileSpeed;

        var pro = projectileIns.GetComponent<FProjectile>();
        if (!pro)
        {
            FDebug.LogWarning("[FWeapon]::LaunchProjectile is null");
            return;
        }
        pro.SetSpeed(rig.velocity);
        pro.damage = (int)damage;
        pro.ownerPawn = weaponManager.OwnerPawn;
        // The model faces the aim direction, not the exact flight direction.
        projectileIns.transform.rotation = Quaternion.LookRotation(dir);

        pro.skillId = skillId;
        pro.skillPower = skillPower;

        if(pro.ownerPawn is FPlayerVehicle)
        {
            FPlayerVehicle vehicle = pro.ownerPawn as FPlayerVehicle;
            // Rockets fired by a player vehicle take their explosion radius from the vehicle.
            pro.explosionRadius = vehicle.GetRocketDamageRange();
        }

        // Lifetime is range over speed: fireRange 100 at speed 50 gives 2 seconds, so the
        // projectile expires about where the range ends.
        pro.SetProjectileLifeSpan(fireRange / rig.velocity.magnitude);

        if (!FGlobalMiscData.Instance.isFreeMoveMode)
        {
            if (RangeDrawer != null && hitArray.Length > 0)
            {
                FProjectile projectileScript = projectileIns.GetComponent<FProjectile>();
                if (null != projectileScript)
                {
                    // The marker uses the nearest raw hit, which can differ from the end point
                    // chosen above.
                    Vector3 explodeVec = hitArray[0].point;
                    RangeDrawer.DrawRange(projectileScript, ref explodeVec, FHUD.IsLocalPlayerFriend(weaponManager.OwnerPawn.teamNum), 0.0f);
                }
            }
        }

    }

    public override void SetSkillId(int newSkillId, float skillPower)
    {
        // Stored and copied into each projectile launched afterwards.
        this.skillId = newSkillId;
        this.skillPower = skillPower;
    }
}
