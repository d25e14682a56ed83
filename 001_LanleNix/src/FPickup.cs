/*
 * A collectible placed in the scene that shows a HUD tip to friendly local players and grants
 * rewards when touched. Start, or OnSpawned when reused from the pool, enables the tip and arms a
 * 31-second auto-removal, depending on mode flags. Update refreshes the tip on a throttle. A
 * trigger contact goes to OnCollide. In online team games it sends a gain request for the server
 * to decide; otherwise TouchPickup applies the item, shield, sound and effect locally.
 * RemovePickup hides the object once per spawn and hands it to FPickupManager to despawn.
 */
using System;
using UnityEngine;

using protocol;
using tdrStruct;



/** 
 *	拾取品
 */
[Serializable]
[AddComponentMenu("TDS/Pick/FPickup")]
public class FPickup : MonoBehaviour
{
    /// <summary>
    /// Key shared with FPickupManager's registry and sent in the online gain request.
    /// </summary>
    public int pickupId;
    public string pickupName;
    /// <summary>
    /// Row key in pickupInfoTable for the shield bonus; values 6 and 7 suppress tips.
    /// </summary>
    public int pickupResId;
    /// <summary>
    /// Only values above zero grant an item.
    /// </summary>
    public int addItemResId;
    public int addHealth;
    public int buffId;
    
    public AudioClip pickupTipsSound;
    public AudioClip gainPickSound;
    
    public ParticleSystem effectPrefab;
    public ParticleSystem gainPickupEffectPrefab;
    private ParticleSystem normalEffect = null;
    private ParticleSystem gainPickUpEffect = null;

    /// <summary>
    /// Passed to FPickupManager as the despawn delay, both after a touch and after the timed
    /// removal.
    /// </summary>
    public float destroyDelayAfterTouch = 1.5f;
    /// <summary>
    /// Blocks repeated trigger handling until OnSpawned resets it or the 10-second timeout in
    /// Update clears it.
    /// </summary>
    private bool bTouched = false;
    
    /// <summary>
    /// Zero means not touched since the last spawn, which keeps the Update timeout from firing.
    /// </summary>
    private float lastTouchedTime = 0.0f;
    private float lastDisplayTime = 0.0f;

    /// <summary>
    /// Team owning this pickup, tested with FHUD.IsLocalPlayerFriend before any tip or sound.
    /// </summary>
    [HideInInspector]private int teamNum = 255;

    public bool isAutoDispear = true;   //是否自动消失
    public bool isFreeMoveAutoDispear = true;   //自由出击下，是否会消失
    public float displayTipInterval = 0.2f;

    /// <summary>
    /// Makes RemovePickup run once per spawn, whether triggered by touch or by the timer.
    /// </summary>
    private bool _hasRemoved = false;

    protected virtual void Start()
    {
        if (effectPrefab != null)
        {
            normalEffect = UnityEngine.Object.Instantiate(effectPrefab);
            normalEffect.transform.parent = this.transform;
            normalEffect.transform.localPosition = Vector3.zero;
        }
        if (FGlobalMiscData.Instance.IsPVPMode() && FHUD.IsLocalPlayerFriend(teamNum) && FPlayerController.Instance.myHUD.pvpMainPanel != null)
        {
            if(pickupTipsSound != null)
            {
                FPlayerController.Instance.PlaySound(pickupTipsSound);
            }
            ShowTips();
        }
        else if (FGlobalMiscData.Instance.IsTeamPVEMode() && FHUD.IsLocalPlayerFriend(teamNum) && FPlayerController.Instance.myHUD.inGameTeamPVEPanel != null)
        {
            if(pickupTipsSound != null)
            {
                FPlayerController.Instance.PlaySound(pickupTipsSound);
            }
            ShowTips();
        }
        else
        {
            // A disabled component gets no Update, so tips stop refreshing. Unity still delivers
            // trigger messages to disabled scripts, so collection works.
            this.enabled = false;
        }
        // Delays the first Update refresh by one displayTipInterval, since ShowTips may have just
        // run.
        lastDisplayTime = Time.time;

        _hasRemoved = false;

        // In free-move PVP or this PVE room type, isFreeMoveAutoDispear decides the timed removal;
        // in other modes isAutoDispear does.
        if (FGlobalMiscData.Instance.IsFreeMovePVP() || FPVPManger.Instance.roomType == RoomType.RoomType_PVE_9)   //拾取物在自由出击、自由出击保护末日 下，不用30秒后自动消失
        {
            if (this.isFreeMoveAutoDispear)
            {
                Invoke("RemovePickup", 31f);
            }
        }
        else if (isAutoDispear)
        {
            Invoke("RemovePickup", 31f);
        }
    }

    void OnDestroy()
    {
        // Stops a pending timed removal from running on a destroyed object.
        CancelInvoke("RemovePickup");
    }

    protected virtual void Update()
    {
        // With the default 0.2 interval, the tip is refreshed about five times a second rather
        // than every frame.
        if (Time.time > lastDisplayTime + this.displayTipInterval)      //不用每帧都刷新
        {
            lastDisplayTime = Time.time;
            ShowTips();
        }

        // Lets a touched pickup that still exists 10 seconds later respond to triggers again.
        if (bTouched && lastTouchedTime > 0 && Time.time - lastTouchedTime > 10.0f)
        {
            bTouched = false;
        }
    }

    void ShowTips()
    {
        if (pickupResId == 6 || pickupResId == 7)     //木桶不显示拾取提示框
        {
            return;
        }

        //对于固定场景的单人PVP、联网PVP都有效
        if (FGlobalMiscData.Instance.IsFixPVP() && FHUD.IsLocalPlayerFriend(teamNum) && FPlayerController.Instance.myHUD.pvpMainPanel != null)
        {
            // The PVP panel tracks tips by instance ID, so several pickups can each have their own
            // tip.
            FPlayerController.Instance.myHUD.pvpMainPanel.ShowPickupTip(this.GetInstanceID(), this.transform.position);
        }
        else if (FGlobalMiscData.Instance.IsTeamPVEMode() && FHUD.IsLocalPlayerFriend(teamNum) && FPlayerController.Instance.myHUD.inGameTeamPVEPanel != null)
        {
            // The team PVE panel takes only a position, and its HidePickupTip has no per-pickup
            // key.
            FPlayerController.Instance.myHUD.inGameTeamPVEPanel.ShowPickupTip(this.transform.position);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (bTouched)
        {
            return;
        }

        OnCollide(other);
    }

    /// <summary>
    /// Pool reuse: restores renderers, collider and idle effect cleared by RemovePickup, and
    /// re-arms the timed removal. Zeroing lastDisplayTime makes the next Update refresh the tip at
    /// once.
    /// </summary>
    protected virtual void OnSpawned()
    {
        // Enabled unconditionally here; a later SetTeamNum call disables it again for non-friendly
        // teams.
        this.enabled = true;
        bTouched = false;
        lastTouchedTime = 0.0f;
        lastDisplayTime = 0.0f;
        if (gainPickUpEffect != null)
        {
            gainPickUpEffect.Stop();
        }
        MeshRenderer[] mrs = this.GetComponentsInChildren<MeshRenderer>();
        if (mrs != null)
        {
            for (int i = 0; i < mrs.Length; ++i)
            {
                if (mrs[i] != null)
                {
                    mrs[i].enabled = true;
                }
            }
        }

        if (this.collider != null)
        {
            this.collider.enabled = true;
        }

        if (normalEffect != null)
        {
            normalEffect.gameObject.SetActive(true);
            normalEffect.Play();
        }

        _hasRemoved = false;

        if (FGlobalMiscData.Instance.IsFreeMovePVP() || FPVPManger.Instance.roomType == RoomType.RoomType_PVE_9)   //拾取物在自由出击、自由出击保护末日 下，不用30秒后自动消失
        {
            if (this.isFreeMoveAutoDispear)
            {
                Invoke("RemovePickup", 31f);
            }
        }
        else if (isAutoDispear)
        {
            Invoke("RemovePickup", 31f);
        }
    }

    public virtual void OnDespawned()
    {
        // Cancels the timer so a despawned pooled object is not removed again while inactive.
        CancelInvoke("RemovePickup");
        if (FGlobalMiscData.Instance.IsFixPVP() && FHUD.IsLocalPlayerFriend(teamNum) && FPlayerController.Instance.myHUD.pvpMainPanel != null)
        {
            FPlayerController.Instance.myHUD.pvpMainPanel.HidePickupTip(this.GetInstanceID());
        }
        else if (FGlobalMiscData.Instance.IsTeamPVEMode() && FHUD.IsLocalPlayerFriend(teamNum) && FPlayerController.Instance.myHUD.inGameTeamPVEPanel != null)
        {
            FPlayerController.Instance.myHUD.inGameTeamPVEPanel.HidePickupTip();
        }
    }

    public int GetTeamNum()
    {
        return this.teamNum;
    }

    /// <summary>
    /// Changing team re-evaluates visibility. Friendly teams get the component enabled, the tip
    /// sound and an immediate tip; others get it disabled, which stops tip refreshes.
    /// </summary>
    public void SetTeamNum(int newTeamNum)
    {
        this.teamNum = newTeamNum;

        if (FHUD.IsLocalPlayerFriend(teamNum))
        {
            this.enabled = true;
            if(pickupTipsSound != null)
            {
                FPlayerController.Instance.PlaySound(pickupTipsSound);
            }
            ShowTips();
        }
        else
        {
            this.enabled = false;
        }

        lastDisplayTime = Time.time;
    }

    void OnCollide(Collider other)
    {
        if (bTouched)
        {
            return;
        }

        // Only colliders carrying FDamagePart can collect; the picker is the controller of the
        // part's owning pawn.
        FDamagePart damageParts = other.GetComponent<FDamagePart>();

        if (damageParts == null)
        {
            return;
        }

        FController fcPicker = damageParts.GetOwnerPawn().controller;

        // Simulated controllers never collect.
        if (fcPicker is FSimulateController)
        {
            return;
        }

        if (fcPicker == null)
        {
            return;
        }

        // For online team games with a local player or offline AI, the pickup only sends a request
        // with pickupId and does not apply the reward itself. In every other case the reward is
        // applied here.
        if (FGlobalMiscData.Instance.IsTeamGame() && (fcPicker is FPlayerController || fcPicker is FOfflinePlayerAIController) && FPVPManger.Instance.PVPNetMode == EPVPNetMode.PVP_MODE_ONLINE)
        {
            fcPicker.actionSender.SendGainPickup(pickupId);
        }
        else
        {
            TouchPickup(fcPicker);
        }

        // Set on both paths, so no second trigger is handled while the request is pending.
        bTouched = true;
        lastTouchedTime = Time.time;
    }

    /// <summary>
    /// 某个controller触碰拾取物
    /// </summary>
    /// <param name="controller"></param>
    public void TouchPickup(FController controller)
    {
        //给玩家增加拾取到的物品
        if (controller is FPlayerController && addItemResId > 0)
        {
            // One unit of addItemResId goes into global player data, and DesertStar is told when a
            // game manager exists.
            FGlobalPlayerData.Instance.AddPickupItem(addItemResId, 1);
            if(FGameManager.Instance != null)
            {
                FGameManager.Instance.DesertStar.OnPlayerGainPickUpItem(addItemResId, 1);
            }
        }
        if(controller is FOfflinePlayerAIController && addItemResId > 0)
        {
            FOfflinePlayerAIController aiController = (FOfflinePlayerAIController)controller;
            // Offline AI pickers get the item added to their PVP skill item count instead.
            aiController.ChangePVPSkillItemCount(addItemResId, 1);
        }
        if (pickupResId > 0 && controller != null)
        {
            //加护甲
            ResPickupInfo pickupInfoResult = FTableMgr.Instance.pickupInfoTable.FindRecord(pickupResId);
            if (pickupInfoResult != null)
            {
                // Shield is added to the pawn's current value. For example, a shield of 20 plus an
                // iAddShield of 30 gives 50.
                int toSheildValue = controller.MyPawn.SheildValue + pickupInfoResult.iAddShield;
                controller.MyPawn.SheildValue = toSheildValue;
            }
        }

        if (controller is FPlayerController && gainPickSound != null)
        {
            FPlayerController pickerPlayer = (FPlayerController)controller;
            pickerPlayer.PlaySound(gainPickSound);
        }

        // The gain effect is created once as a child and reused on later touches by reactivating
        // and replaying it.
        if (gainPickUpEffect == null)
        {
            if (gainPickupEffectPrefab != null)
            {
                gainPickUpEffect = UnityEngine.Object.Instantiate(gainPickupEffectPrefab);

                if (null != gainPickUpEffect)
                {
                    gainPickUpEffect.transform.parent = this.transform;
                    gainPickUpEffect.transform.localPosition = Vector3.zero;
                }
            }
        }
        else
        {
            gainPickUpEffect.gameObject.SetActive(true);
            gainPickUpEffect.Play();
        }

        // Removal follows every touch, so renderers, collider and tip go away immediately; the
        // object itself is despawned after destroyDelayAfterTouch.
        RemovePickup();
    }

    void RemovePickup()     //30秒后会自动删除
    {
        if (_hasRemoved == true)//只删除一次就足够了
        {
            return;
        }
        _hasRemoved = true;

        MeshRenderer[] mrs = this.GetComponentsInChildren<MeshRenderer>();
        if (mrs != null)
        {
            for (int i = 0; i < mrs.Length; ++i)
            {
                if (mrs[i] != null)
                {
                    mrs[i].enabled = false;
                }
            }
        }

        // Disabling the collider prevents further triggers until OnSpawned re-enables it.
        this.collider.enabled = false;
        if (normalEffect != null)
        {
            normalEffect.Stop();
        }

        if (FGlobalMiscData.Instance.IsFixPVP() && FHUD.IsLocalPlayerFriend(teamNum) && FPlayerController.Instance.myHUD.pvpMainPanel != null)
        {
            FPlayerController.Instance.myHUD.pvpMainPanel.HidePickupTip(this.GetInstanceID());
        }
        else if (FGlobalMiscData.Instance.IsTeamPVEMode() && FHUD.IsLocalPlayerFriend(teamNum) && FPlayerController.Instance.myHUD.inGameTeamPVEPanel != null)
        {
            FPlayerController.Instance.myHUD.inGameTeamPVEPanel.HidePickupTip();
        }

        lastDisplayTime += 1000f;//拾取物Remove以后，不再继续刷新tips

        // The manager drops the registry entry and despawns this object after the delay.
        FPickupManager.Instance.RemovePickup(this.pickupId, destroyDelayAfterTouch);
    }

    void AddBuff(int buffId, FPawn picker)
    {

    }
}
