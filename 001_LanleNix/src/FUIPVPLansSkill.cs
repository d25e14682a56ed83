/*
 * Shows the controlled pawn's parallel-attribute skill button in PVP: an icon picked from tables
 * by the pawn's resource id and quality, a quality frame, a cooldown fill and a looping halo while
 * the skill can be used. The global event dispatcher drives it. Entity enter and leave events call
 * Show, which sets the icon and then the ready state, while attribute-change events refresh only
 * the ready state. Update polls the pawn's cooldown each frame, and a click sends trigger event 9
 * for the controlled pawn when the skill is usable. Listening starts in Awake and ends in
 * OnDestroy.
 */
using protocol;
using tdrStruct;
using UnityEngine;


public class FUIPVPLansSkill : MonoBehaviour, IEventListener
{
    public UISprite SpriteSkillIcon;
    public UISprite SpriteSkillHalo;
    public UISprite SpriteSkillCD;
    public UISprite SpriteSkillQuality;
    public GameObject skillReadyEffect;
    /// <summary>
    /// Anchor offsets used only on iPad-sized screens, where Start moves the widget's left and
    /// bottom edges to these values.
    /// </summary>
    public int ipadAnchorDistanceToLeft;
    public int ipadAnchorDistanceToBottom;
    void Awake()
    {
        AttachEvent();
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    void Start()
    {
        // The ready effect starts hidden; it is turned on only when an attribute change finds the
        // skill usable with trigger event 9.
        skillReadyEffect.gameObject.SetActive(false);
        FRefinablePawn pawn = FPlayerController.Instance.MyPawn as FRefinablePawn;
        //如果是IPAD。稍微移动一下位置。
        if (Utility.IsIpadScreen())
        {
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null)
            {
                // Width and height are measured first so the box keeps its size after moving: left
                // 20 and right 120, with ipadAnchorDistanceToLeft 40, gives left 40 and right 140.
                int distanceX = widget.rightAnchor.absolute - widget.leftAnchor.absolute;
                int distanceY = widget.topAnchor.absolute - widget.bottomAnchor.absolute;
                widget.leftAnchor.absolute = ipadAnchorDistanceToLeft;
                widget.bottomAnchor.absolute = ipadAnchorDistanceToBottom;
                widget.rightAnchor.absolute = ipadAnchorDistanceToLeft + distanceX;
                widget.topAnchor.absolute = ipadAnchorDistanceToBottom + distanceY;
            }
        } 
    }

    void Update()
    {
        FRefinablePawn pawn = FPlayerController.Instance.MyPawn as FRefinablePawn;
        if (pawn == null)
        {
            return;
        }
        int CDMax = 1;
        int remainTime = 0;
        // Nothing is drawn when no cooldown info is available; a CDMax of 0 returns before the
        // division below.
        if (pawn.GetParallelAttrCDInfo(out CDMax, out remainTime))
        {
            if (CDMax == 0)
            {
                return;
            }
            // When the remaining time equals the full cooldown, the fill is not updated this
            // frame.
            if (CDMax == remainTime)
            {
                return;
            }            remainTime = remainTime < 0 ? 0 : remainTime;
            if (SpriteSkillCD != null)
            {
                // The fill is the remaining fraction: CDMax 10 and remainTime 4 give 0.4, and a
                // remainTime of 0 empties it.
                SpriteSkillCD.fillAmount = remainTime / ((float)CDMax);
            }
        }
    }

    /// <summary>
    /// Acts only for pawns that are FRefinablePawn with server notify data; anything else,
    /// including a null from the cast in OnFireEvent, leaves the button unchanged.
    /// </summary>
    public void Show(FPawn pawn)
    {

        FRefinablePawn refinablePawn = pawn as FRefinablePawn;
        if (refinablePawn != null && refinablePawn.serverNotifyData != null)
        {
            SetSkillIcon(refinablePawn.serverNotifyData.GetResId(), refinablePawn.serverNotifyData.GetQuality());
            OnParallelAttrStateChange(refinablePawn);
        }
    }

    void SetSkillIcon(int lansResId, int quality)
    {
        // In PVP the key is replaced by one derived from the lansquenet base record; if that
        // record is missing, the error is logged and the raw resource id is used.
        int ParallerKey = lansResId;
        if (FGlobalMiscData.Instance.IsPVPMode())
        {
            //pvp中lanid可能需要特殊处理
            ResLansquenetBase base_record = FTableMgr.Instance.lansquenetBaseTable.FindRecord(lansResId);
            if (base_record != null)
            {
                ParallerKey = FPVPUtil.GetLansParallelKey(base_record);
            }
            else
            {
                FFileLogger.LogError("lansId=" + lansResId + "not exited!");
            }
        }
        

        ResParallelAttr resParalleAttr = FUIActorUtil.Instance.FindParallelAttr(ParallerKey, quality);
        // With no matching table row, the icon is hidden and the halo made transparent, and the
        // quality frame keeps its previous sprite.
        if (resParalleAttr == null)
        {
            FDebug.LogError("resId=" + ParallerKey + ", quality=" + quality + ", has no parrallel!");
            SpriteSkillIcon.gameObject.SetActive(false);
            SpriteSkillHalo.alpha = 0;
            return;
        }
        
        SpriteSkillIcon.spriteName = FTableMgr.BytesToString(ref resParalleAttr.szIconPath);
        SpriteSkillIcon.gameObject.SetActive(true);
        if (SpriteSkillQuality != null)
        {
            // A quality whose level description is "3" gives "T_icon_skill_03_01".
            SpriteSkillQuality.spriteName = "T_icon_skill_0" +  FUIActorUtil.Instance.GetLanquenetQualityLevelDesc(quality)+ "_01";
        }
    }

    private void OnParallelAttrStateChange(FRefinablePawn pawn)
    {
        if (pawn == null || pawn.serverNotifyData == null)
        {
            FDebug.LogError("OnParallelAttrStateChange failed, pawn.serverNotifyData is null!");
            return;
        }
        // Pawns not under human control don't change the button.
        if (!pawn.IsHummanControlled())
        {
            return;
        }
        if (pawn.ParallelCanUse())
        {
            //复位CD刷新状态。
            ClearLanSkillCD();
            SpriteSkillHalo.alpha = 0;
            // Fades the halo from 0 to full over 1.5 s; the finish handler rewinds and re-enables
            // the tween so the fade repeats while the skill is usable.
            TweenAlpha tween = TweenAlpha.Begin(SpriteSkillHalo.gameObject, 1.5f, 1.0f);
            if (tween != null)
            {
                EventDelegate.Add(tween.onFinished, () =>
                    {
                        tween.ResetToBeginning();
                        tween.enabled = true;
                    });
            }
            if (pawn.ParallelAttrs.Count > 0)
            {
                ResParallelAttr lansAttr = pawn.ParallelAttrs[0];
                // Only the first parallel attribute is checked, and the ready effect shows only
                // when its trigger event id is 9, the id the click handler sends.
                if (lansAttr != null && lansAttr.iTriggerEventID == 9)
                {
                    skillReadyEffect.SetActive(true);
                }
            }
        }
        else
        {
            // Stops the halo tween found on the halo object and hides both the halo and the ready
            // effect; the cooldown fill is left for Update to drive.
            TweenAlpha tween = SpriteSkillHalo.GetComponent<TweenAlpha>();
            if (tween != null)
            {
                tween.enabled = false;
            }
            SpriteSkillHalo.alpha = 0;
            skillReadyEffect.SetActive(false);
        }
    }

    // fire the skill if available
    public void OnClickLansquenetSkill()
    {
        // Reads the pawn at click time, so the click goes to whichever pawn the player controls
        // now.
        FRefinablePawn pawn = FPlayerController.Instance.MyPawn as FRefinablePawn;
        if (pawn == null)
        {
            FDebug.LogForDebug("OnClickLansquenetSkill failed, pawn is null!");
            return;
        }
        if (pawn.ParallelCanUse())
        {
            // Sends trigger event 9 with the pawn's own id; nothing is sent when the skill is not
            // usable.
            pawn.NotifyTriggerParrallelAttr(9, pawn.PawnID);
        }
    }

    void ClearLanSkillCD()
    {
        if (SpriteSkillCD)
        {
            SpriteSkillCD.fillAmount = 0;
        }
    }

    #region IEventListener

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FGC_WORLD_ENTITY_ENTER);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FGC_WORLD_ENTITY_LEAVE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.FGC_PARALLEL_ATTR_CHANGE);
    }
    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FGC_WORLD_ENTITY_ENTER);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FGC_WORLD_ENTITY_LEAVE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.FGC_PARALLEL_ATTR_CHANGE);
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case FEventDefine.FGC_WORLD_ENTITY_ENTER:
                Show(param1 as FPawn);
                break;
            // Leave events also go through Show, refreshing the button from the pawn in param1.
            case FEventDefine.FGC_WORLD_ENTITY_LEAVE:
                Show(param1 as FPawn);
                break;
            case FEventDefine.FGC_PARALLEL_ATTR_CHANGE:
                OnParallelAttrStateChange(param1 as FRefinablePawn);
                break;
            default:
                break;
        }
        // Returns true for every key, handled or not.
        return true;
    }
    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    #endregion
}
