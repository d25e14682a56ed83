/*
 * Tints the screen with a texture while the local player's health is low or just after taking
 * damage, and turns on a warning sound at low health. Start caches the LowHealthSound source under
 * the player controller, registers with the HUD, and reads the level type and the standalone PVE
 * flag once. Each Update clears everything in finished or non-campaign states. Otherwise it starts
 * a repeating LowHealthUpdate pulse when health drops below displayPercent, or fades a damage
 * flash started by ShowDamageScreenRed or ShowSkillDamageScreen. bLastLowHealth marks the
 * low-health state, so the pulse and sound are started and cancelled once per transition.
 */
using UnityEngine;

public class FLowHealthMenu : MonoBehaviour
{
    public UITexture lowHealthTexure;
    public int displayPercent = 30;
    public float lowHealthSoundVolume = 1.0f;
	public float damageRedDuration = 0.5f;
	
	private FPawn mainPlayerPawn;
    private AudioSource lowHealthSound;
	private float damageRedStartTime;
    private int lastDamage;
    private bool bLastLowHealth;
    private float changeAlpha;

    [TooltipAttribute("贫血变化频率")]
    public float changeTime = 0.6f;

    private float repeateInterval = 0.05f;

    private ELevelType _levelType;
    private bool _isStandalonePVEMode;

    void Start ()
	{
        FPlayerController myController = FPlayerController.Instance;
        Transform childTransform = myController.transform.FindChild("LowHealthSound");
        if (childTransform != null)
        {
            lowHealthSound = childTransform.GetComponent<AudioSource>();
            if (lowHealthSound != null)
            {
                lowHealthSound.enabled = false;
            }
        }

        FHUD myHud = myController.myHUD;
        this.mainPlayerPawn = myController.MyPawn;
        myHud.lowHealthMenu = this;
        lowHealthTexure.alpha = 0.0f;
        _isShowEffect = false;

        // Alpha change per second. With changeTime 0.6 this is about 1.67, so one sweep between 1
        // and 0 takes about 0.6 s.
        changeAlpha = 1 / changeTime;

        // The level type is read only once, here. If the sublevel is missing, the field keeps its
        // default value.
        FSubLevel subLevel = FSectionMgr.Instance.GetSublevel(FGlobalMiscData.ProgressInfo.CurLevelID);
        if (subLevel != null)
        {
            _levelType = subLevel.levelType;
        }
        else
        {
            FDebug.LogForDebug("subLevel=null, FGlobalMiscData.ProgressInfo.CurLevelID=" + FGlobalMiscData.ProgressInfo.CurLevelID);
        }
        _isStandalonePVEMode = FGlobalMiscData.Instance.IsStandalonePVEMode();
    }

    void OnDestroy()
    {
    }
    public void OnGameEnd(bool bPlayerWin)
    {
        if(lowHealthSound == null)
        {
            return;
        }

        lowHealthSound.Stop();
        lowHealthSound.enabled = false;
    }
	// Update is called once per frame
	void Update ()
	{
        bool bIsLowHealth = false;
        if (mainPlayerPawn != null)
        {
            // A dead player in standalone PVE stops the pulse and sound before any other check is
            // made.
            if (_isStandalonePVEMode && mainPlayerPawn.Health <= 0)
            {
                CancelLowHealthUpdate();
                return;
            }

            //如果玩家胜利了
            if (FGameManager.Instance.isTeamPVEOver)
            {
                bIsLowHealth = false;
                if (lowHealthTexure != null)
                {
                    lowHealthTexure.alpha = 0.0f;
                    _isShowEffect = false;
                }
                if (lowHealthSound != null)
                {
                    lowHealthSound.enabled = false;
                }
                return;
            }

            if (_isStandalonePVEMode)
            {
                //非战役性质关卡
                if (FGlobalMiscData.ProgressInfo.CurLevelID <= 0)
                {
                    bIsLowHealth = false;
                    if (lowHealthTexure != null)
                    {
                        lowHealthTexure.alpha = 0.0f;
                        _isShowEffect = false;
                    }
                    if (lowHealthSound != null)
                    {
                        lowHealthSound.enabled = false;
                    }
                    return;
                }
                //本次关卡结束
                else if (FGameManager.Instance.IsInChlgEndResult || FChallengeManager.IsAwardLevelByType(_levelType))
                {
                    bIsLowHealth = false;
                    if (lowHealthTexure != null)
                    {
                        lowHealthTexure.alpha = 0.0f;
                        _isShowEffect = false;
                    }
                    if (lowHealthSound != null)
                    {
                        lowHealthSound.enabled = false;
                    }
                    return;
                }
            }

            // Percentage check: Health 25 of maxHealth 100 gives 25, below the default 30, so the
            // effect starts. A Health or maxHealth of zero or less counts as not low.
            if (mainPlayerPawn.Health>0 && mainPlayerPawn.maxHealth > 0)
            {
                bIsLowHealth = (mainPlayerPawn.Health*100/mainPlayerPawn.maxHealth) < displayPercent;
            }
            else
            {
                bIsLowHealth = false;
            }

            if (bIsLowHealth)
            {
                // Only the first frame of low health starts the pulse and the sound. The sound
                // stays off if sound is disabled globally.
                if (!bLastLowHealth)
                {
                    bLastLowHealth = true;

                    if (lowHealthTexure != null)
                    {
                        lowHealthTexure.alpha = 1.0f;
                        _isShowEffect = true;
                    }

                    if (lowHealthSound != null && FGlobalMiscData.IsPlaySound)
                    {
                        lowHealthSound.enabled = true;
                    }

                    InvokeRepeating("LowHealthUpdate", 0, repeateInterval);
                }
            }
            else if (damageRedStartTime > 0)
            {
                // The damage flash runs only while health is not low, and it fades linearly. For
                // example, 0.25 s into a 0.5 s flash the alpha is 0.5, and the flash clears when
                // the duration ends.
                if (Time.time > damageRedStartTime + damageRedDuration)
                {
                    damageRedStartTime = 0.0f;
                    if (lowHealthTexure != null)
                    {
                        lowHealthTexure.alpha = 0.0f;
                        _isShowEffect = false;
                    }
                }
                else
                {
                    if (lowHealthTexure != null)
                    {
                        lowHealthTexure.alpha = 1.0f - (Time.time - damageRedStartTime) / damageRedDuration;
                    }
                }
            }
            else
            {
                // Leaving low health stops the pulse and sound. This does nothing if the pulse was
                // not running.
                CancelLowHealthUpdate();   
            }
        }
	}

    public void SetMainPlayer(FPawn pawn)
    {
        if (pawn != null)
        {
            mainPlayerPawn = pawn;
        }
        else
        {
            FDebug.LogForDebug("SetMainPlayer failed, pawn=" + pawn);
        }
    }

    void CancelLowHealthUpdate()
    {
        if (bLastLowHealth)
        {
            bLastLowHealth = false;

            if (lowHealthTexure != null)
            {
                lowHealthTexure.alpha = 0.0f;
                _isShowEffect = false;
            }

            if (lowHealthSound != null)
            {
                lowHealthSound.enabled = false;
            }

            CancelInvoke("LowHealthUpdate");
        }
    }

    /// <summary>
    /// Runs every repeateInterval seconds and steps alpha by 0.05 times changeAlpha. It reverses
    /// direction once alpha leaves the 0 to 1 range, which makes the texture pulse.
    /// </summary>
    void LowHealthUpdate()
    {
        if (lowHealthTexure != null)
        {
            lowHealthTexure.alpha -= repeateInterval * changeAlpha;
            if (lowHealthTexure.alpha < 0.0f || lowHealthTexure.alpha > 1.0f)
            {
                changeAlpha = -changeAlpha;
            }
        }
    }
	
	/// <summary>
	/// While an effect is showing, a hit is skipped if its damage is at most one above the last
	/// accepted value. For example, with lastDamage 10, a hit of 11 is ignored and 12 restarts the
	/// flash. The texture colour is set to pure red.
	/// </summary>
	public void ShowDamageScreenRed(int damage)
	{
        if (damage <= lastDamage + 1 && lowHealthTexure != null && _isShowEffect)
        {
            return;
        }

        lastDamage = damage;
        

		damageRedStartTime = Time.time;
        if (lowHealthTexure != null)
        {
            lowHealthTexure.alpha = 1.0f;
            _isShowEffect = true;
        }

        if (lowHealthTexure != null)
        {
            lowHealthTexure.color = new Color(1f, 0, 0);
        }
	}

    /// <summary>
    /// In PVP mode the given colour is replaced by red. Unlike ShowDamageScreenRed, this has no
    /// repeat filter and leaves lastDamage unchanged.
    /// </summary>
    public void ShowSkillDamageScreen(Color c)
    {
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            c = Color.red;
        }

        damageRedStartTime = Time.time;
        if (lowHealthTexure != null)
        {
            lowHealthTexure.alpha = 1.0f;
            _isShowEffect = true;

            lowHealthTexure.color = c;
        }
    }

    /// <summary>
    /// Set when this class raises the texture alpha and cleared when it drops it to 0.
    /// ShowDamageScreenRed reads it to filter repeated hits.
    /// </summary>
    private bool _isShowEffect;
}
