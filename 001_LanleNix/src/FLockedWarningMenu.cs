/*
 * Shows an on-screen warning icon when the local player faces an incoming threat, and hides it
 * again on a timer or on game events. Start registers with the HUD, caches the UISprite on this
 * object, hides it and subscribes to move-start and projectile-explode events. SetIconType should
 * be called before SetWarningMenuVisible(true, ...), because the type it stores decides the
 * sprite, the scale, the display time and which sound or effect plays. Update hides the icon once
 * maxDisplayTime has passed since the last show. OnFireEvent hides it early when the player starts
 * moving or the tracked projectile explodes.
 */
using UnityEngine;

public class FLockedWarningMenu : MonoBehaviour, IEventListener
{
    /// <summary>
    /// Subscribes to every key in eventKeyArray. DetachEvent, called from OnDestroy, removes the
    /// same keys.
    /// </summary>
    public virtual void AttachEvent()
    {
        //安装消息监听器
        foreach (uint key in eventKeyArray)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, key);
        }
    }

    public virtual void DetachEvent()
    {
        foreach (uint key in eventKeyArray)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, key);
        }
    }
	// Use this for initialization
	void Start ()
	{
        playerController = FPlayerController.Instance;
	    if (playerController != null && playerController.myHUD != null)
	    {
            playerController.myHUD.lockWarningMenu = this;
	    }
		// A UISprite must be on this same object, since it is used without a null check here and
		// in the other methods.
		warningSprite = GetComponent<UISprite>();
		warningSprite.enabled = false;

        if (fireEffect!=null)
        {
            fireEffect.SetActive(false);
        }
		AttachEvent();
	}

    void OnDestroy()
    {
        DetachEvent();
    }
	
	// Update is called once per frame
	void Update ()
	{
		// A warningStartTime of 0 means no timer is running. For example, if the icon is shown at
		// 10.0 s with maxDisplayTime 4.5, it is hidden on the first frame after 14.5 s.
		if(warningStartTime > 0.0f && Time.time > warningStartTime + maxDisplayTime)
		{
			warningStartTime = 0.0f;
			warningSprite.enabled = false;
            if (fireEffect!=null)
            {
                fireEffect.SetActive(false);
            }
		}
	}

    /// <summary>
    /// Reacts only to the local player's own move start and to the explosion of the projectile
    /// currently being warned about. Returns false for every key.
    /// </summary>
    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case GameLogicEventDefs.PLAYER_STATE_MOVE_START:
                {
                    FPlayerController targetController = param1 as FPlayerController;
                    if(targetController == playerController)
                    {
                        SetWarningMenuVisible(false, null);
                    }

                    break;
                }

            case GameLogicEventDefs.PROJECTILE_EXPLODE:
                FProjectile theProjectile = param1 as FProjectile;
                if(theProjectile != null)
                {
                    if(theProjectile == warningProjectile)
                    {
                        SetWarningMenuVisible(false, null);
                    }
                }

                break;

            default:
                break;
        }

        return false;
    }

    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
	
	/// <summary>
	/// Resets maxDisplayTime to 4.5 on each call, so the 1.5 s of the fire type does not carry over
	/// to a later type. Grenade uses full scale and the listed other types use 0.8. An unmatched
	/// type changes only warningType.
	/// </summary>
	public void SetIconType(LockedWarningType newType)
	{
        maxDisplayTime = 4.5f;
		warningType = newType;
		
		if(newType == LockedWarningType.LOCKED_WARNING_TYPE_Grenade)
		{
			warningSprite.spriteName = IncomingGrenadeSpriteName;
			this.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		else if(newType == LockedWarningType.LOCKED_WARNING_TYPE_Missile)
		{
			warningSprite.spriteName = IncomingMissileSpriteName;
			this.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
        }
        else if (newType == LockedWarningType.LOCKED_WARNING_TYPE_HighDamage)
        {
            warningSprite.spriteName = IncomingHighDamageSpriteName;
            this.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
        }
        else if (newType == LockedWarningType.LOCKED_WARNING_TYPE_move )
        {
            warningSprite.spriteName = IncomingMoveSpriteName;
            this.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
        }
        else if (newType == LockedWarningType.LOCKED_WARNING_TYPE_fire)
        {
            warningSprite.spriteName = IncomingFireSpriteName;
            this.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);

            maxDisplayTime = 1.5f;
        }
	}
	
	/// <summary>
	/// Hiding clears the tracked projectile and turns off the fire effect.
	/// </summary>
	public void SetWarningMenuVisible(bool bVisible, FProjectile targetProjectile)
	{
        if (bVisible)
        {
            warningProjectile = targetProjectile;
        }
        else
        {
            warningProjectile = null;
        }

	    if (!bVisible && fireEffect!=null)
	    {
            fireEffect.SetActive(false);
	    }

	    // Sounds and the fire effect start only on a change from hidden to visible, so repeated
	    // show calls while the icon is up do not replay them.
	    if (bVisible && warningSprite.enabled != bVisible && playerController != null)
		{
			if(warningType == LockedWarningType.LOCKED_WARNING_TYPE_Grenade)
			{
				//播放警报音效
                int randomValue = Random.Range(0, 10);
                // Random.Range(0, 10) with integers yields 0 to 9, so the check compares against
                // tenths. A probability of 0.5 passes for values 0 to 4, five of ten, and 1.0
                // always passes.
                if (randomValue < incomingGrenadeSoundProbability * 10)
                {
                    playerController.PlaySound(incomingGrenadeSound, incomingSoundVolume);
                }
			}
            else if (warningType == LockedWarningType.LOCKED_WARNING_TYPE_Missile)
            {
                //播放警报音效
                int randomValue = Random.Range(0, 10);
                if (randomValue < incomingMissileSoundProbability * 10)
                {
                    playerController.PlaySound(incomingMissileSound, incomingSoundVolume);
                }
			}
            else if (warningType == LockedWarningType.LOCKED_WARNING_TYPE_HighDamage)
            {
                //播放警报音效
                int randomValue = Random.Range(0, 10);
                if (randomValue < incomingHighDamageSoundProbability * 10)
                {
                    playerController.PlaySound(incomingHighDamageSound, incomingSoundVolume);
                }
            }
            else if (warningType == LockedWarningType.LOCKED_WARNING_TYPE_move)
            {
                //播放警报音效
                int randomValue = Random.Range(0, 10);
                if (randomValue < incomingMoveSoundProbability * 10)
                {
                    playerController.PlaySound(incomingMoveSound, incomingSoundVolume);
                }
            }
            else if (warningType == LockedWarningType.LOCKED_WARNING_TYPE_fire)
            {
                // The fire type plays no sound and only turns on the fire effect object.
                if (fireEffect!=null)
                {
                    fireEffect.SetActive(true);
                }
            }
		}
		
		warningSprite.enabled = bVisible;
		// The timer restarts on a hide as well as on a show. After a hide, Update later just turns
		// the sprite off again and resets the time to 0.
		warningStartTime = Time.time;
	}

    public GameObject fireEffect;
	private UISprite warningSprite;
	private float warningStartTime;
	public AudioClip incomingGrenadeSound;
	public AudioClip incomingMissileSound;

    public AudioClip incomingHighDamageSound;

    public AudioClip incomingMoveSound;

	/// <summary>
	/// SetIconType overwrites this, so the inspector value holds only until the first type is set.
	/// </summary>
	public float maxDisplayTime = 4.5f;
	/// <summary>
	/// Chance, from 0 to 1, that showing the matching type plays its clip.
	/// </summary>
	public float incomingGrenadeSoundProbability = 0.5f;
	public float incomingMissileSoundProbability = 1.0f;
    public float incomingHighDamageSoundProbability = 1.0f;
    public float incomingMoveSoundProbability = 1.0f;
	public float incomingSoundVolume = 1.0f;
	
	LockedWarningType warningType;
	
	private FPlayerController playerController;
    private FProjectile warningProjectile;
    /// <summary>
    /// These keys are the ones handled in OnFireEvent. AttachEvent and DetachEvent iterate this
    /// same array.
    /// </summary>
    private uint[] eventKeyArray = new uint[] {GameLogicEventDefs.PLAYER_STATE_MOVE_START, GameLogicEventDefs.PROJECTILE_EXPLODE };
    private const string IncomingGrenadeSpriteName = "IncomingGrenade";
    private const string IncomingMissileSpriteName = "IncomingMissile";
    private const string IncomingHighDamageSpriteName = "icon_baozhalaixi";
    private const string IncomingMoveSpriteName = "IncomingMissile";
    private const string IncomingFireSpriteName = "ranshaozhong";
}
