/*
 * Gives a flying bot its death sequence and restores its look when it respawns from the pool.
 * Start and OnSpawned hide the explosion and smoke effects and show the model and the hideOnDroped
 * objects. Died reverses that: it credits the kill, processes item drops, plays the explosion
 * particles and sound, shakes the local player's camera when that player is close enough, and
 * hides the AI controller's guns. MakeDamage then zeroes health and schedules the pooled despawn.
 * In a team game, a death that was not server-notified sends a destroy-widget request through the
 * killer and stops early when this pawn carries an FMatchWidget.
 */
using UnityEngine;
using protocol;

public class FAircraftPawn : FBotPawn
{
    public int resID;
    [Tooltip("是否参与击杀信息计算,比如无人机不参与连杀,则为false")]
    public bool IsCalcKillInfo = false;
    public GameObject modelMesh;
    public GameObject explosionEffect;
    public GameObject smokeEffect;
    //是否立即掉落到地面
    public bool deadDropToGroud = false;
    //摄像机抖动参数
    public float MaxVibrateCameraPitch = 50.0f;
    public float MinVibrateCameraPitch = 1.0f;
    public int VibrateCameraFrequency = 10;
    public float VibrateCamaerFadeFactor = 0.8f;
    public float VibrateCameraRange = 30.0f;

    /// <summary>
    /// Refreshed from FPlayerController.Instance inside Died and read only there, for the
    /// camera-shake distance test.
    /// </summary>
    private GameObject player = null;
    public GameObject[] hideOnDroped;

    private FAIController_Aircraft aiController = null;

    public FAircraftPawn()
        : base()
    {
    }

    protected override void Awake()
    {
        base.Awake();
        pawnCat = EPawnCategory.PAWN_CAT_FLYER;
    }

    /// <summary>
    /// Caches the controller cast to FAIController_Aircraft. A null result, for example from
    /// another controller type, is not cached, so the cast is retried on every access.
    /// </summary>
    protected FAIController_Aircraft AiController
    {
        get
        {
            if (aiController != null)
            {
                return aiController;
            }
            aiController = this.controller as FAIController_Aircraft;
            return aiController;
        }
    }

    protected override void Start()
    {
        base.Start();
        if (explosionEffect != null)
            explosionEffect.SetActive(false);
        if(modelMesh != null)
            modelMesh.SetActive(true);

        if (smokeEffect != null)
        {
            smokeEffect.SetActive(false);
        }

    }
    /// <summary>
    /// Undoes what Died hid and showed, so a pooled aircraft reappears intact; null entries in
    /// hideOnDroped are skipped here just as in Died.
    /// </summary>
    protected override void OnSpawned()
    {
        base.OnSpawned();
        if (explosionEffect != null)
            explosionEffect.SetActive(false);
        if (smokeEffect != null)
        {
            smokeEffect.SetActive(false);
        }
        if (modelMesh != null)
            modelMesh.SetActive(true);

        if (hideOnDroped != null)
        {
            for (int i = 0; i < hideOnDroped.Length; ++i)
            {
                GameObject gb = hideOnDroped[i];
                if (null == gb)
                {
                    continue;
                }

                gb.SetActive(true);
            }
        }
    }
    public override void Died(DamageType damageType, bool bServerNotifyDied = false)
    {
        if (IsDied())
        {
            return;
        }

        isDead = true;
        //是否直接落地
        if (deadDropToGroud)
        {
            ShowLowLevelDiedEffect();
        }

        // 杀敌数统计
        if (IsCalcKillInfo && gameManager != null)
        {
           gameManager.Killed( killer, this, damageType);
        }

        //掉落物品
        ProcessDropItem();
        ProcessSuperSoldierDropItem();
        ProcessGoblinDropItem();
        ProcessLevelDropItem();

        DoOnDiedCallBack();

        //销毁Widget
        if (FGlobalMiscData.Instance.IsTeamGame() && !bServerNotifyDied && killer != null && killer.controller != null && killer.controller.actionSender != null)
        {
            FMatchWidget widget = GetComponent<FMatchWidget>();
            if (widget != null)
            {
                killer.controller.actionSender.SendDestroyWidget(widget.WidgetID);
                return;
            }
        }

        if (FPlayerController.Instance != null)
        {
            player = FPlayerController.Instance.gameObject;
        }

        //移除BOT
        FBotPawn.RemoveBot(this);
        // DontRequireReceiver lets the parent lack an OnDied handler without Unity logging an
        // error.
        if (transform.parent)
            transform.parent.gameObject.SendMessage("OnDied", transform.parent.gameObject, SendMessageOptions.DontRequireReceiver);

        //飞机坠毁特效，尾随浓烟特效
        if (explosionEffect != null)
        {
            // Sets a fixed world rotation, so the explosion does not inherit the aircraft's pitch
            // or roll at the moment of death.
            explosionEffect.transform.eulerAngles = new Vector3(0, 1, 0);
            explosionEffect.SetActive(true);
            ParticleSystem partilceSystem = explosionEffect.transform.GetComponent<ParticleSystem>();
            if (partilceSystem != null)
            {
                // Stopping before Play restarts the system from its beginning, even if it was
                // still playing.
                partilceSystem.Stop();
                partilceSystem.Play();
            }
        }
        //音效:播放爆炸音
            //使用关联后的音效
        this.PlaySound(10);
        if (player != null)
        {
            // Straight-line distance against VibrateCameraRange: with the default of 30, a player
            // 25 units away gets the shake and one 31 units away does not.
            if ((player.transform.position - transform.position).magnitude <= VibrateCameraRange)
            {
                FPlayerController pc = player.GetComponentInChildren<FPlayerController>();
                if (pc != null)
                {
                    pc.ViberateCamera(
                        MaxVibrateCameraPitch,
                        MinVibrateCameraPitch,
                        VibrateCameraFrequency,
                        VibrateCamaerFadeFactor,
                        VibrateCameraRange);
                }
            }
        }
        if (smokeEffect != null)
        {
            smokeEffect.SetActive(true);
        }
        if (modelMesh != null)
            modelMesh.SetActive(false);
        if (hideOnDroped != null)
        {
            for (int i = 0; i < hideOnDroped.Length; ++i)
            {
                GameObject gb = hideOnDroped[i];
                if (null == gb)
                {
                    continue;
                }

                gb.SetActive(false);
            }
        }

        // The aircraft's guns are separate objects, so hiding modelMesh would leave them visible;
        // each one is deactivated explicitly.
        if (AiController != null)
        {
            FWeaponManager waeponMgr = AiController.MyWeaponManager;
            if (waeponMgr != null)
            {
                for (int i = 0, cnt = waeponMgr.guns.Length; i < cnt; ++i)
                {
                    if (waeponMgr.guns[i] == null || waeponMgr.guns[i].gun == null)
                    {
                        continue;
                    }

                    waeponMgr.guns[i].gun.gameObject.SetActive(false);
                }
            }
        }

        //禁用血条
        EnableBloodBar(false);
        MakeDamage();
    }

    private void MakeDamage()
    {
        Health = 0;
        isDead = true;

        // A kill notification is sent to the task system, wrapped in the same target type that
        // FBarrelPawn uses.
        FTaskManager.NotifyKillOf(new FTaskTargetBarrel
            {
                obj = this
            });

        // A negative deadBodyExitsTime keeps the wreck in the scene. Otherwise the parent object,
        // not this component's own object, goes back to the unit pool after the delay.
        if (!IsHummanControlled() && deadBodyExitsTime >= 0.0f)
        {
            FPoolUtils.Despawn(transform.parent.gameObject, this.deadBodyExitsTime, EPoolType.Unit);
        }
    }
}
