/*
 * Runs one skill slot: a button icon, a count label, a circular cooldown overlay and a pickup
 * effect, all found as named children in Awake. The cooldown is pulled from the player's weapon
 * manager when the skill id changes or the slot is enabled, or it is pushed in by SetSkillCD.
 * Update counts it down while filling the overlay, and clicks use the skill through the player
 * controller.
 */
using UnityEngine;

public class FTeamateUI : MonoBehaviour {

    private int _skillResID;
    [HideInInspector]
    public int itemResID;

    public int SkillResID
    {
        get { return _skillResID; }
        // Assigning an id reloads that skill's cooldown at once.
        set { _skillResID = value; RefrashSkillCD(); }
    }

    private float              coolDown            = 5f;
    [HideInInspector]
    public UIImageButton       slotButton;
    // Overlay
    private UISprite           cdCircleSprite;
    private UILabel            countSprite;

    private float              coolDownRestTime    = 0;
    private Transform          pickupEffect;
    

    private FPlayerController player;
    /// <summary>
    /// Fetched lazily, so a slot that runs before the player controller exists can still find it
    /// later.
    /// </summary>
    private FPlayerController Player
    {
        get
        {
            if (player == null)
            {
                player = FPlayerController.Instance;
            }
            return player;
        }
    }
  

    private void Awake()
    {
        cdCircleSprite = transform.FindChild("TeamCD").GetComponent<UISprite>();
        countSprite = transform.FindChild("Count").GetComponent<UILabel>();
        slotButton = transform.FindChild("BtnTeamateClass").GetComponent<UIImageButton>();
        pickupEffect = transform.FindChild("effect_01");
    }
	// Use this for initialization
	void Start () {
	
	}


	// Update is called once per frame
	void Update ()
	{
	    //update information
	    if (coolDownRestTime > 0)
	    {
	        coolDownRestTime -= Time.deltaTime;
	        if (coolDownRestTime < 0)
	        {
	            coolDownRestTime = 0;
	        }

	        // The fill rises from empty to full as the cooldown ends; with coolDown 5 and 2
	        // seconds left it is 0.6. Clamping at zero makes the last frame land exactly on 1.
	        cdCircleSprite.fillAmount = 1 - (coolDownRestTime/coolDown);
	    }
	}

    private void OnEnable()
    {
        RefrashSkillCD();
    }


    private void RefrashSkillCD()
    {
        if (null != FPlayerController.Instance && null != FPlayerController.Instance.MyWeaponManager)
        {
            coolDownRestTime = FPlayerController.Instance.MyWeaponManager.GetCoolDownRestTimeByID(SkillResID);
            coolDown = FPlayerController.Instance.MyWeaponManager.GetCoolDownTimeByID(SkillResID);

            // A ready skill shows a full overlay; otherwise Update drives the fill.
            if (coolDownRestTime <= float.Epsilon)
            {
                cdCircleSprite.fillAmount = 1;
            }
        }
        
    }

    /// <summary>
    /// 设置充能时间
    /// </summary>
    /// <param name="restTime"></param>
    /// <param name="cdTime"></param>
    public void SetSkillCD(float restTime, float cdTime)
    {
        // Totals at or below 0.001 are ignored because coolDown is the divisor in Update.
        if (cdTime <= 0.001f)
        {
            return;
        }

        coolDown           = cdTime;
        coolDownRestTime   = restTime;
    }

    /// <summary>
    /// 设置剩余技能个数
    /// </summary>
    /// <param name="restCount"></param>
    public void SetItemCount(string restCount)
    {
        // Looked up here too, because InitTeamateUI calls this before activating the slot, when
        // Awake may not have run yet on an inactive object.
        if (countSprite == null)
        {
            countSprite = transform.FindChild("Count").GetComponent<UILabel>();
        }

        countSprite.text = restCount;
    }

    /// <summary>
    /// 技能栏点击
    /// </summary>
    public void OnSkillBtnClicked()
    {
        //通知结果处是否是正常点击数量较少的技能item
        FGameRoot.rootEventDispatcher.FireSynchorEvent(FEventDefine.PROTO_CS_SC_ITEM_SKILL_FULL, SkillResID, null);
        // The event above is sent even when no item is left; the skill is used only if at least
        // one usable item remains.
        if (FGlobalPlayerData.Instance.GetCanUseItemCount(itemResID) <= 0)
        {
            return;
        }

        if (Player == null)
            return;
        
        Player.UseSkillByID(SkillResID);
    }

    /// <summary>
    /// 头像技能点击
    /// </summary>
    public void OnAvatarSkillBtnClicked()
    {
        // Avatar skills have no item count, so there is no usable-count check here.
        if (Player == null)
            return;
        
        Player.UseSkillByID(SkillResID);
    }

    public void DelayPlayPickupEffect(float delay)
    {
        // Invoke finds the method by name, so renaming PlayPickupEffect breaks this without a
        // compile error.
        Invoke("PlayPickupEffect", delay);
    }
    private void PlayPickupEffect()
    {
        if(pickupEffect != null)
            pickupEffect.gameObject.SetActive(true);
    }
    public void EndPicupEffect()
    {
        if (pickupEffect != null)
            pickupEffect.gameObject.SetActive(false);
    }

    
    /// <summary>
    /// Restarts the effect and schedules EndPicupEffect after 0.3 s, cancelling any end already
    /// pending so the latest call sets the time.
    /// </summary>
    void ClickTestDebug()
    {
        if(pickupEffect != null)
            pickupEffect.gameObject.SetActive(false);

        PlayPickupEffect();
        CancelInvoke("EndPicupEffect");
        Invoke("EndPicupEffect", 0.3f);
    }
}
