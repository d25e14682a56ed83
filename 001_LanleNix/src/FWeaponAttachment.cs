/*
 * Builds and drives the visual effects mounted on a held weapon: the muzzle emitter, the shell
 * emitter, the laser ray and flash, and the bullet and bullet-fly prefabs. Init must run once
 * after Awake. It asks FWeaponUtil for a template path per effect, loads each prefab through
 * FPoolUtils, spawns the pooled effects under the fire or shell socket and leaves them inactive.
 * Later calls reuse the fields Init filled: SetParticleSystemEmissionRate and OnFireEffect drive
 * the emitters, and UpdateBulletFly picks which fly effect each shot shows. GetWeaponAttachmentPos
 * and OnSwitchHand set the weapon's offset and mirroring relative to the hand.
 */
using protocol;
using System;
using UnityEngine;

public class FWeaponAttachment : MonoBehaviour
{
    public bool isDebugMode = false;   // 调试模式

    // 花枪、手雷特效
    public GameObject shotingEmitterPrefab = null;  // 枪口特效
    /// <summary>
    /// Filled only by Init from the spawned muzzle-effect instance; stays null when the weapon has
    /// no muzzle template, and then the calls below skip or log.
    /// </summary>
    [HideInInspector]
    public FWeaponParticles shotingEmitter = null;
    /// <summary>
    /// Init assigns the loaded prefab assets here without spawning them, so whoever fires the fly
    /// effects must spawn their own instances.
    /// </summary>
    public GameObject bulletFlyEffect = null;
    public GameObject bulletFlyEffectEx = null;
    /// <summary>
    /// Taken from the bullet prefab asset itself, not from a spawned instance.
    /// </summary>
    public LineRenderer bulletEffect = null;
    public GameObject capsuleEmitterPrefab = null;
    public ParticleSystem capsuleEmitter = null;

    // 激光武器特效 
    public GameObject laserRayEffectPrefab = null; public LineRenderer laserRayEffect = null;
    public GameObject laserFlashEffectPrefab = null; public ParticleSystem laserFlashEffect = null;

    //游戏中实际存在的特效发射参考位置
    protected Animator attachmentAnimator = null; // 武器贴图动画组件
    [HideInInspector]
    public Transform fireSocket = null;
    /// <summary>
    /// Hand holder point; GetWeaponAttachmentPos subtracts its local position from
    /// defaultWeaponPos.
    /// </summary>
    public Transform tranHandAnchor = null;

    // 默认武器子弹单位枪口火焰接受一次子弹特效
    protected int bulletflyDetla = 0;
    /// <summary>
    /// Shot counter read by UpdateBulletFly; nothing shown resets it, so it keeps counting across
    /// Init calls.
    /// </summary>
    protected int shotNum = 0;

    /// <summary>
    /// Set first in Awake, then overwritten in Init when the DefaultWeaponPos setting holds three
    /// parts.
    /// </summary>
    [HideInInspector]
    public Vector3 defaultWeaponPos = Vector3.zero;
    /// <summary>
    /// OnSwitchHand applies this scale, or leftHoldScale, to attachNotMirrorTran.
    /// </summary>
    public Vector3 rightHoldScale = Vector3.zero;
    public Vector3 leftHoldScale = Vector3.zero;

    // 镜像换手时候需要归一化
    public Transform attachNotMirrorTran = null;
    

    #region properties

    public Animator AttachmentAnimator
    {
        get
        {
            return attachmentAnimator;
        }
    }

    /// <summary>
    /// Period of the extra fly effect used by UpdateBulletFly; 0 turns the extra effect off.
    /// </summary>
    public int BulletflyDelta
    {
        get
        {
            return bulletflyDetla;
        }
        set
        {
            bulletflyDetla = value;
        }
    }

    #endregion

    #region framework

    /// <summary>
    /// Caches the optional Animator and turns off its warnings, which Animator emits for parameters
    /// missing from the current controller.
    /// </summary>
    void Awake()
    {
        attachmentAnimator = GetComponent<Animator>();
        if (attachmentAnimator != null)
        {
            attachmentAnimator.logWarnings = false;
        }
        // Built-in offset kept whenever the DefaultWeaponPos setting is empty or malformed.
        defaultWeaponPos = new Vector3(0.0f, 0.082f, 0.32f);
    }

    void OnEnable()
    {
        if (isDebugMode)
        {
        }
    }

    #endregion

    #region public methods

    /// <summary>
    /// Builds each effect once per instance. A second call finds the field already set, logs an
    /// error and leaves that effect as it was. The bullet and fly prefabs, the fly delta and the
    /// default position are always reloaded.
    /// </summary>
    public void Init(int weaponResID, int weaponAvatarResID)
    {
        // If this child path is missing, fireSocket stays null and the spawned effects are not
        // re-parented, so they stay where the pool spawned them.
        fireSocket = this.transform.FindChild("WeapnAtatchmentInternal/FireSocket");

        GameObject effectObj = null;

        // Read first so UpdateBulletFly has the right period as soon as Init returns.
        bulletflyDetla = FWeaponUtil.Instance.GetWeaponBulletFlyDelta(weaponResID, weaponAvatarResID);
        // 枪口火焰粒子
        if (shotingEmitter == null)
        {
            // An empty path means this weapon has no muzzle effect, so the prefab field keeps
            // whatever it held before.
            string effectPrefabPath = FWeaponUtil.Instance.GetWeaponShotEmitTemplatePath(weaponResID, weaponAvatarResID);
            if (effectPrefabPath != string.Empty)
            {
                shotingEmitterPrefab = FPoolUtils.LoadPrefab(effectPrefabPath, EPoolType.Effect, 1);
            }

            // Spawning needs both the prefab and an FWeaponParticles on it; if either is missing,
            // shotingEmitter stays null.
            if (shotingEmitterPrefab)
            {
                effectObj = FPoolUtils.Spawn(shotingEmitterPrefab, EPoolType.Effect);
                if (effectObj)
                {
                    shotingEmitter = effectObj.GetComponent<FWeaponParticles>();
                    if (shotingEmitter)
                    {
                        // Zeroes the local position so the effect sits on the socket, and copies
                        // the socket's own local rotation onto the effect.
                        if (fireSocket)
                        {
                            effectObj.transform.parent = fireSocket;
                            effectObj.transform.localPosition = Vector3.zero;
                            effectObj.transform.localRotation = fireSocket.localRotation;
                        }
                        FSystemSetting.SetEffectQualityRecursively(shotingEmitter.gameObject);
                        // Kept hidden until OnFireEffect turns it on.
                        shotingEmitter.gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            // Guards against spawning a second muzzle effect and losing track of the first.
            FDebug.LogError("Create shotingEmitter Twice, gameObject=" + this.gameObject);
        }
        
        // 弹壳
        if (capsuleEmitter == null)
        {
            // The shell emitter sits on its own dummy child, not on fireSocket.
            Transform tranCapsuleEmitterPos = this.transform.FindChild("WeapnAtatchmentInternal/shell_dummy");
            string effectPrefabPath = FWeaponUtil.Instance.GetWeaponAmmoTemplatePath(weaponResID, weaponAvatarResID);
            if (effectPrefabPath != string.Empty)
            {
                capsuleEmitterPrefab = FPoolUtils.LoadPrefab(effectPrefabPath, EPoolType.Effect, 1);
            }

            if (capsuleEmitterPrefab)
            {
                effectObj = FPoolUtils.Spawn(capsuleEmitterPrefab, EPoolType.Effect);
                if (effectObj)
                {
                    capsuleEmitter = effectObj.GetComponent<ParticleSystem>();
                    if (capsuleEmitter)
                    {
                        // When the shell dummy is missing, the emitter is still kept but left
                        // where it spawned.
                        if (tranCapsuleEmitterPos)
                        {
                            capsuleEmitter.transform.parent = tranCapsuleEmitterPos;
                            capsuleEmitter.transform.localPosition = Vector3.zero;
                            capsuleEmitter.transform.localRotation = tranCapsuleEmitterPos.localRotation;
                        }
                        FSystemSetting.SetEffectQualityRecursively(capsuleEmitter.gameObject);
                        capsuleEmitter.transform.gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            FDebug.LogError("Create capsuleEmitter Twice, gameObject=" + this.gameObject);
        }

        // 弹道特效
        if (laserRayEffect == null)
        {
            // Same load, spawn, attach and hide steps as the muzzle effect, for the laser ray
            // LineRenderer.
            string effectPrefabPath = FWeaponUtil.Instance.GetWeaponLaserRayTemplatePath(weaponResID, weaponAvatarResID);
            if (effectPrefabPath != string.Empty)
            {
                laserRayEffectPrefab = FPoolUtils.LoadPrefab(effectPrefabPath, EPoolType.Effect, 1);
            }

            if (laserRayEffectPrefab)
            {
                effectObj = FPoolUtils.Spawn(laserRayEffectPrefab, EPoolType.Effect);
                if (effectObj)
                {
                    laserRayEffect = effectObj.GetComponent<LineRenderer>();
                    if (laserRayEffect)
                    {
                        if (fireSocket)
                        {
                            effectObj.transform.parent = fireSocket;
                            effectObj.transform.localPosition = Vector3.zero;
                            effectObj.transform.localRotation = fireSocket.localRotation;
                        }
                        FSystemSetting.SetEffectQualityRecursively(effectObj.gameObject);
                        effectObj.gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            FDebug.LogError("Create laserRayEffect Twice, gameObject=" + this.gameObject);
        }

        // 枪口闪光
        if (laserFlashEffect == null)
        {
            string effectPrefabPath = FWeaponUtil.Instance.GetWeaponLaserFlashTemplatePath(weaponResID, weaponAvatarResID);
            if (effectPrefabPath != string.Empty)
            {
                laserFlashEffectPrefab = FPoolUtils.LoadPrefab(effectPrefabPath, EPoolType.Effect, 1);
            }

            if (laserFlashEffectPrefab)
            {
                effectObj = FPoolUtils.Spawn(laserFlashEffectPrefab, EPoolType.Effect);
                if (effectObj)
                {
                    laserFlashEffect = effectObj.GetComponent<ParticleSystem>();
                    if (laserFlashEffect)
                    {
                        if (fireSocket)
                        {
                            laserFlashEffect.transform.parent = fireSocket;
                            laserFlashEffect.transform.localPosition = Vector3.zero;
                            laserFlashEffect.transform.localRotation = fireSocket.localRotation;
                        }
                        FSystemSetting.SetEffectQualityRecursively(laserFlashEffect.gameObject);
                        laserFlashEffect.gameObject.SetActive(false);
                    }
                }
            }            
        }
        else
        {
            FDebug.LogError("Create laserFlashEffect Twice, gameObject=" + this.gameObject);
        }

        // 子弹释放特效
        string bulletPrefabPath = FWeaponUtil.Instance.GetWeaponBulletTemplatePath(weaponResID, weaponAvatarResID);
        // Any non-empty path replaces bulletEffect, even when a previous Init already set it.
        if (bulletPrefabPath != string.Empty)
        {
            // If the prefab has no LineRenderer, bulletEffect becomes null.
            effectObj = FPoolUtils.LoadPrefab(bulletPrefabPath, EPoolType.Effect, 1);
            if (effectObj)
            {
                bulletEffect = effectObj.GetComponent<LineRenderer>();
            }
        }
        
        // 默认武器子弹fly
        bulletPrefabPath = FWeaponUtil.Instance.GetWeaponBulletFly1TemplatePath(weaponResID, weaponAvatarResID);
        if (bulletPrefabPath != string.Empty)
        {
            // No spawn here; the pooled prefab asset is kept as the effect template.
            effectObj = FPoolUtils.LoadPrefab(bulletPrefabPath, EPoolType.Effect, 1);
            bulletFlyEffect = effectObj;
        }

        bulletPrefabPath = FWeaponUtil.Instance.GetWeaponBulletFly2TemplatePath(weaponResID, weaponAvatarResID);
        if (bulletPrefabPath != string.Empty)
        {
            effectObj = FPoolUtils.LoadPrefab(bulletPrefabPath, EPoolType.Effect, 1);
            bulletFlyEffectEx = effectObj;
        }

        // Expected as "x;y;z", for example "0;0.1;0.3", which gives (0, 0.1, 0.3).
        string wpPos = FDefaultValues.Instance.GetString("DefaultWeaponPos");
        if (!string.IsNullOrEmpty(wpPos))
        {
            string[] wps = wpPos.Split(';');
            // Any other part count keeps the Awake default.
            if (wps.Length == 3)
            {
                // Invariant culture makes "0.082" parse the same whatever the device locale; a
                // part that is not a number throws a FormatException.
                this.defaultWeaponPos.x = float.Parse(wps[0], System.Globalization.CultureInfo.InvariantCulture);
                this.defaultWeaponPos.y = float.Parse(wps[1], System.Globalization.CultureInfo.InvariantCulture);
                this.defaultWeaponPos.z = float.Parse(wps[2], System.Globalization.CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// Called once per shot. Returns 1 when this shot should show the extra fly effect and 0
    /// otherwise; with a delta of 3, shots 3, 6, 9 return 1.
    /// </summary>
    public int UpdateBulletFly()
    {
        int showFlyEx = 0;

        ++shotNum;
        // A delta of 0 is caught before the modulo, which would otherwise divide by zero.
        if (BulletflyDelta == 0)
        {
            showFlyEx = 0;
        }
        else if (shotNum % BulletflyDelta == 0)
        {
            showFlyEx = 1;  // 这一枪显示ex特效
        }

        return showFlyEx;
    }

    /// <summary>
    /// 设置射击粒子效果
    /// </summary>
    public void SetParticleSystemEmissionRate(float fireRate)
    {
        // The muzzle emitter applies the rate through FWeaponParticles; the shell emitter gets the
        // same value set directly below.
        if (shotingEmitter != null)
        {
            shotingEmitter.SetParticleSystemEmissionRate(fireRate);
        }
        else
        {
            FDebug.Log(this.gameObject + "'s shotingEmitter is null!!");
        }
        
        if (capsuleEmitter != null)
        {
            // The same fireRate value becomes the shell emission rate.
            capsuleEmitter.emissionRate  = fireRate;
        }
    }

    /// <summary>
    /// Starts or stops the firing visuals; the shell emitter is toggled by activating its
    /// GameObject rather than through its particle API.
    /// </summary>
    public void OnFireEffect(bool isActive)
    {
        if (shotingEmitter)
        {
            shotingEmitter.ChangeState(isActive);
        }
        if (capsuleEmitter)
        {
            capsuleEmitter.gameObject.SetActive(isActive);
        }
    }

    /// <summary>
    /// Local offset of the weapon from the hand, used only in free-move mode.
    /// </summary>
    public Vector3 GetWeaponAttachmentPos()
    {
        // Outside free-move mode the weapon sits exactly on its parent.
        if (!FGlobalMiscData.Instance.isFreeMoveMode)
        {
            return Vector3.zero;
        }

        // 根据武器类型指定的默认位置减去武器不同的holder位置差值（理论上差值应该是常量）
        Vector3 pos = defaultWeaponPos;
        if (tranHandAnchor != null)
        {
            // Example: default (0, 0.082, 0.32) with the anchor at (0, 0.02, 0.1) gives (0, 0.062,
            // 0.22).
            pos = defaultWeaponPos - tranHandAnchor.localPosition;
        }
        return pos;
    }

    // 换手
    public void OnSwitchHand(HoldWeaponType holdType)
    {
        // Mirrors the weapon for the left hand by flipping its local Y scale; the right hand
        // restores unit scale.
        if (holdType == HoldWeaponType.HWT_RIGHTHAND)
        {
            transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }
        else
        {
            transform.localScale = new Vector3(1.0f, -1.0f, 1.0f);
        }

        // This child undoes the mirroring, or sets its own per-hand size, from the inspector
        // scales.
        if (attachNotMirrorTran)
        {
            if (holdType == HoldWeaponType.HWT_RIGHTHAND)
            {attachNotMirrorTran.localScale = rightHoldScale;
            }
            else
            {
                attachNotMirrorTran.localScale = leftHoldScale;
            }
        }
    }

    #endregion
}
