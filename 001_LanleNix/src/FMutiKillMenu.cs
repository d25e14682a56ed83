/*
 * Drives the kill-feedback HUD: a kill icon, headshot icon or PVP special-kill sprite that pops in
 * and is hidden after displayTime, announcer sounds, and floating score or text labels drawn above
 * a pawn's head. ShowMutiKill and ShowPVPKillInfo pick the sprite, stamp startDisplayTime and
 * record a speech level, and Update animates and later hides the icons from that timestamp.
 * Floating labels come from a fixed pool of TextShowInfo slots built in Start outside PVP mode;
 * each spawn takes the first free slot, and Update ticks every slot so it hides itself after its
 * duration. Dispatcher events cancel pending sounds, show text for a unit, or clear all labels.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

/// <summary>
/// One pooled floating-label slot: it wraps an instantiated object and its position, alpha and
/// scale tweens, and tracks whether it is handed out and how long it has been shown. The object
/// must carry all three tween components, because Show and Hide use them without null checks.
/// </summary>
public class TextShowInfo
{
    #region private 

    private GameObject textShowObj;
    /// <summary>
    /// Seconds a shown slot stays visible before OnTick hides it; the pool passes 3.0 in Init.
    /// </summary>
    private float duration = 3.0f;
    /// <summary>
    /// Seconds accumulated by OnTick since the last Show or Hide; both of those reset it to zero.
    /// </summary>
    private float timeDelta = 0.0f;
    /// <summary>
    /// True while the slot is handed out; GetUnUsed only returns slots where this is false.
    /// </summary>
    private bool isUsed = false;

    private TweenPosition twPos = null;
    private TweenAlpha twAlpha = null;
    private TweenScale twScale = null;

    #endregion

    #region getter / setter

    public GameObject TextShowObj
    {
        get { return textShowObj;}
        set{ textShowObj = value;}
    }
    public bool IsUsed
    {
        get { return isUsed;}
        set{ isUsed = value;}
    }

    #endregion

    #region public

    public void Init(GameObject obj, float duration)
    {
        textShowObj = obj;
        this.duration = duration;

        isUsed = true;
        timeDelta = 0.0f;

        // The tween components are looked up once here and reused on every Show and Hide.
        twPos = textShowObj.GetComponent<TweenPosition>();
        twAlpha = textShowObj.GetComponent<TweenAlpha>();
        twScale = textShowObj.GetComponent<TweenScale>();

        textShowObj.SetActive(false);
    }
    /// <summary>
    /// Claims the slot and restarts its animations: each tween is enabled and then reset, so a slot
    /// that is reused partway through an animation starts again from its from values. The object is
    /// returned so the caller can set its text and tween endpoints.
    /// </summary>
    public GameObject Show()
    {
        isUsed = true;
        timeDelta = 0.0f;

        textShowObj.SetActive(true);

        twPos.enabled = true;
        twPos.ResetToBeginning();

        twAlpha.enabled = true;
        twAlpha.ResetToBeginning();

        twScale.enabled = true;
        twScale.ResetToBeginning();

        return textShowObj;
    }
    /// <summary>
    /// Releases the slot for reuse, stopping the tweens before the object is deactivated.
    /// </summary>
    public void Hide()
    {
        isUsed = false;
        timeDelta = 0.0f;

        twPos.enabled = false;
        twAlpha.enabled = false;
        twScale.enabled = false;

        textShowObj.SetActive(false);
    }
    /// <summary>
    /// Runs once per frame from the menu's Update. With duration 3.0 at 60 fps, about 180 ticks
    /// pass before Hide frees the slot. A slot that is not in use does nothing.
    /// </summary>
    public void OnTick()
    {
        if(isUsed)
        {
            timeDelta += Time.deltaTime;
            if(timeDelta >= duration)
            {
                Hide();
            }
        }
    }
    public void OnDestroy()
    {
        textShowObj = null;

        twPos = null;
        twAlpha = null;
    }

    #endregion
}

public class FMutiKillMenu : MonoBehaviour, IEventListener
{
    /// <summary>
    /// mutiKillIcon shows the kill-count or kill-type sprite, and headShotIcon shows the headshot
    /// sprite. Both are found by child name in Start and are hidden together when the display time
    /// runs out.
    /// </summary>
    private UISprite mutiKillIcon;
    private UISprite headShotIcon;
    
    /// <summary>
    /// Headshot sprites indexed by headshot level minus one. ShowMutiKill clamps the level to 1..7,
    /// so level 0 uses the first entry and level 9 uses the last.
    /// </summary>
    private string[] mutiHeadShotSpriteName = new string[] { 
        "headshot_" + "1",
        "headshot_" + "2",
        "headshot_" + "3",
        "headshot_" + "4",
        "headshot_" + "5",
        "headshot_" + "6",
        "headshot_" + "N"
    };

    /// <summary>
    /// Seconds an icon stays up after ShowMutiKill or ShowPVPKillInfo stamps startDisplayTime.
    /// </summary>
    public float displayTime = 2.0f;
    /// <summary>
    /// Time.time when the current icon was shown. A value not above zero means nothing is on
    /// display, which is why Update sets it back to -0.01 when the icon expires.
    /// </summary>
    private float startDisplayTime = -0.01f;
    /// <summary>
    /// killNumberUp, killNumberOffset and killNumberDuration shape every floating label: it starts
    /// at the head position plus the offset and rises killNumberUp units over killNumberDuration
    /// seconds.
    /// </summary>
    public float killNumberUp;
    public Vector3 killNumberOffset;
    public float killNumberDuration;
    private FPlayerController playerController;

    /// <summary>
    /// Suffixes for the kill_ sprites, indexed by kill level. The last two entries are equal, so
    /// every level from 5 upward shows kill_6.
    /// </summary>
    private string[] mutikillSpriteName = new string[] { "1", "2", "3", "4", "5", "6", "6" };

    /// <summary>
    /// Seconds to wait before the second, queued sound of a kill plays.
    /// </summary>
    public float mutiKillSoundDelay = 1.0f;

	void Start ()
    {
        // Registers this menu on the player HUD so HUD code can reach it.
        if(FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.mutiKillMenu = this;
        }
        playerController = FPlayerController.Instance;

        mutiKillIcon = transform.FindChild("MutiKillIcon").GetComponent<UISprite>();
        headShotIcon = transform.FindChild("HeadShot").GetComponent<UISprite>();
        mutiKillIcon.enabled = false;
        headShotIcon.enabled = false;

        // pvpSpecialKill is an inspector field that may be unassigned, so every use of it is
        // guarded.
        if (pvpSpecialKill != null)
        {
            pvpSpecialKill.enabled = false;
        }

        // Captured before any animation runs, so AdjustAlphaAndScale always scales from the
        // untouched size instead of compounding.
        originalScale = transform.localScale;
        // The label pool is built only outside PVP mode. In PVP the list stays empty, so
        // SpawnTextShow returns null and every floating-label call returns without drawing.
        if(FGlobalMiscData.Instance.IsPVPMode() == false)
        {
            CreateTextShow();
        }
        AttachEvent();
        
	}
    void OnDestroy()
    {

        // Listeners are detached first. Then each slot drops its references and its list entry is
        // nulled; GetUnUsed skips null entries.
        DetachEvent();
        for (int i = 0; i < textShowInfos.Count; ++i)
        {
           
            textShowInfos[i].OnDestroy();
            textShowInfos[i] = null;
        }
    }
    /// <summary>
    /// Hides every pooled label at once; OnFireEvent calls this on the path-move event.
    /// </summary>
    public void ForceHideAllShowText()
    {
        for(int i = 0; i < textShowInfos.Count; ++i)
        {
            textShowInfos[i].Hide();
        }
    }
    public ESpeechLevel SpeechLevel
    {
        get { return speechLevel; }
        set { speechLevel = value; }
    }
    /// <summary>
    /// The three events handled in OnFireEvent. AttachEvent and DetachEvent walk this same array,
    /// so registration and removal cover the same keys.
    /// </summary>
    private uint[] eventKeyArray = new uint[]
    {
        GameLogicEventDefs.PLAYER_CUTSCENES_GAME_END_EVENT,
        GameLogicEventDefs.UNITTEXT_SHOW_EVENT,
        GameLogicEventDefs.PATH_MOVE_EVENT
    };



    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }
    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }
    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    /// <summary>
    /// Always returns false. Game end cancels every pending Invoke, which drops queued delayed
    /// sounds. The text event expects an FPawn and a string; a param1 of another type becomes null,
    /// and ShowMutiKillText then returns early.
    /// </summary>
    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case GameLogicEventDefs.PLAYER_CUTSCENES_GAME_END_EVENT:
                CancelInvoke();
                break;
            case GameLogicEventDefs.UNITTEXT_SHOW_EVENT:
                ShowMutiKillText(param1 as FPawn, param2 as string);
                break;
            case GameLogicEventDefs.PATH_MOVE_EVENT:
                ForceHideAllShowText();
                break;
            default:
                break;
        }

        return false;
    }
	/// <summary>
	/// Animates and expires the kill icons from startDisplayTime, then ticks every pooled label so
	/// finished ones free themselves.
	/// </summary>
	void Update ()
    {
        if (startDisplayTime > 0.0f)
        {
            float elapsedTime = Time.time - startDisplayTime;
            AdjustAlphaAndScale(elapsedTime);
            // Once displayTime has passed, all three icons are hidden and the timer is marked
            // idle.
            if (elapsedTime > displayTime)
            {
                startDisplayTime = -0.01f;
                mutiKillIcon.enabled = false;
                headShotIcon.enabled = false;

                if (pvpSpecialKill != null)
                {
                    pvpSpecialKill.enabled = false;
                }
            }
        }

        for (int i = 0; i < textShowInfos.Count; i++)
        {
            textShowInfos[i].OnTick();
        }


    }
    /// <summary>
    /// Applies the fade and pop to the whole menu: the scale goes to this transform and the alpha
    /// to each icon.
    /// </summary>
    private void AdjustAlphaAndScale(float elapsedTime)
    {
        float a, s;
        CalcuAlphaAndScale(elapsedTime, out a, out s);
        transform.localScale = originalScale * s;

        mutiKillIcon.alpha = a;
        headShotIcon.alpha = a;

        if (pvpSpecialKill != null)
        {
            pvpSpecialKill.alpha = a;
        }
    }
    /// <summary>
    /// Maps elapsed seconds to alpha and scale. In the first 0.2 s, alpha rises linearly from 0 to
    /// 0.9 while scale shrinks from 1.1 to 1.0; at 0.1 s that gives alpha 0.45 and scale 1.05.
    /// After that, both hold at 0.9 and 1.0.
    /// </summary>
    private void CalcuAlphaAndScale(float elapsedTime, out float alphaValue, out float scaleValue)
    {
        if (elapsedTime < 0.2f) // appear
        {
            alphaValue = 0.0f + (elapsedTime / 0.2f) * (0.9f - 0.0f);
            scaleValue = 1.1f + (elapsedTime / 0.2f) *  (1.0f - 1.1f);
        }
        else if (elapsedTime < (displayTime - 0.3f)) // delay
        {
            alphaValue = 0.9f;
            scaleValue = 1.0f;
        }
        else
        {
            alphaValue = 0.9f;
            scaleValue = 1.0f;
        }
    }



    private Vector3 originalScale;

    /// <summary>
    /// Returns the sprite for explosion, RPG and grenade kills, and null for every other type.
    /// </summary>
    private string GetKillTypeSpriteName(DamageType damageType)
    {
        string spriteName = null;
        switch(damageType)
        {
            case DamageType.DAMAGETYPE_EXPLOSION:
                spriteName = "BurstKill";
                break;
            case DamageType.DAMAGETYPE_RPG:
                spriteName = "RocketKill";
                break;
            case DamageType.DAMAGETYPE_GRENADE:
                spriteName = "GrenadeKill";
                break;
            default:
                break;
        }

        return spriteName;
    }
    /// <summary>
    /// Shows one kill's icon and plays its sounds, restarting the display from zero on every call.
    /// Non-bullet damage takes priority: only explosion, RPG and grenade produce a sprite, and any
    /// other non-bullet type shows nothing. The headshot branch is reached only for bullet kills,
    /// and the kill-count branch only for bullet kills that are not headshots.
    /// </summary>
    public void ShowMutiKill(int mutiKillLevel, bool bHeadShot, int mutiHeadShotLevel, DamageType damageType, bool bShowKillUI, bool bPlayKillSound)
    {
        // A negative level would index outside the sprite arrays, so it is rejected before any
        // state changes.
        if(mutiKillLevel < 0)
        {
            FDebug.Log("invalid mutiKillLevel=" + mutiKillLevel);
            return;
        }

        startDisplayTime = Time.time;
        // Applies the frame-zero values, alpha 0 and scale 1.1, right away instead of waiting for
        // the next Update.
        AdjustAlphaAndScale(0.0f);

        // Both icons are cleared first, so only the branch below decides which one is visible.
        headShotIcon.enabled = false;
        mutiKillIcon.enabled = false;

        if(damageType != DamageType.DAMAGETYPE_BULLET)
        {
            string spriteName = GetKillTypeSpriteName(damageType);
            if(spriteName != null && spriteName.Length > 0)
            {
                mutiKillIcon.enabled = true;

                mutiKillIcon.spriteName = spriteName;

                if(bPlayKillSound)
                {
                    InstantPlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_OneKill);
                }
                
           }

        }
        else if (bHeadShot)
        {
            headShotIcon.enabled = true;

            // The level is clamped to 1..7 before one is subtracted to form the array index.
            if (mutiHeadShotLevel < 1)
            {
                mutiHeadShotLevel = 1;
            }
            if (mutiHeadShotLevel > mutiHeadShotSpriteName.Length)
            {
                mutiHeadShotLevel = mutiHeadShotSpriteName.Length;
            }
            headShotIcon.spriteName = mutiHeadShotSpriteName[mutiHeadShotLevel - 1];

            if (bPlayKillSound)
            {
                InstantPlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_OneKill);
                DelayPlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_HeadShot);
            }
            // Lowers speechLevel only when it currently holds a higher enum value, following the
            // rule described at its field.
            if (speechLevel > ESpeechLevel.Speech_Level_HeadShot)
            {
                speechLevel = ESpeechLevel.Speech_Level_HeadShot;
            }
        }
        else
        {
            // Level 0 maps to kill_1 and level 4 to kill_5. Any level of 5 or more falls to the
            // last entry, kill_6.
            if (mutiKillLevel < mutikillSpriteName.Length - 1)
            {

                mutiKillIcon.enabled = true;
                mutiKillIcon.spriteName = "kill_"+ mutikillSpriteName[mutiKillLevel];
            }
            else
            {
                
                mutiKillIcon.enabled = true;
                mutiKillIcon.spriteName = "kill_" + mutikillSpriteName[mutikillSpriteName.Length - 1];
            }
  
            if (bPlayKillSound)
            {
                // A single kill gets only the immediate sound. Any higher level also queues an
                // explosion or multi-kill sound after mutiKillSoundDelay.
                switch (mutiKillLevel)
                {
                    case 0:  // just one kill
                        InstantPlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_OneKill);
                        break;
                    default:
                        InstantPlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_OneKill);
                        if( speechLevel > ESpeechLevel.Speech_Level_MultiKill)
                        { speechLevel = ESpeechLevel.Speech_Level_MultiKill; }
                        if (damageType == DamageType.DAMAGETYPE_EXPLOSION)
                        {
                            DelayPlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_KilledByExplosion);
                        }
                        else
                        {
                            DelayPlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_MultiKill);
                        }
                        break;
                }
            }
        }
       
    }

    /// <summary>
    /// Sprite for PVP special kills. It is optional, and ShowPVPKillInfo does nothing without it.
    /// </summary>
    public UISprite pvpSpecialKill;

    /// <summary>
    /// Cleared by the first ShowPVPKillInfo call whoever the killer is, so the first-kill sprite
    /// can appear only on that first call.
    /// </summary>
    private bool _isFirstKillRole = true;
    /// <summary>
    /// Checks the first kill, then revenge, then team wipes. A later check overwrites the sprite
    /// chosen by an earlier one in the same call, so a revenge kill that also wipes the enemy ends
    /// up showing the enemy-wipe sprite. Each hit restarts the shared display timer, so Update
    /// fades and hides this sprite along with the other icons.
    /// </summary>
    public void ShowPVPKillInfo(FPawn killer, FPawn victim)
    {
        if (pvpSpecialKill == null)
        {
            return;
        }

        if (_isFirstKillRole)// 上来被称为一血
        {
            _isFirstKillRole = false;
            // When the local player made the first kill, the first-kill sprite is shown and the
            // later checks are skipped.
            if (killer.controller is FPlayerController)
            {
                startDisplayTime = Time.time;
                pvpSpecialKill.enabled = true;
                pvpSpecialKill.spriteName = "yixue";
                if (speechLevel > ESpeechLevel.Speech_Level_FirstBlood)
                {
                    speechLevel = ESpeechLevel.Speech_Level_FirstBlood;
                }
                return;
            }
        }

        if (killer.controller is FPlayerController)
        {
            FPlayerController player = killer.controller as FPlayerController;
            // Revenge is a kill of the pawn that last killed the player. lastKiller is cleared, so
            // the same death triggers this once.
            if (victim == player.lastKiller)
            {
                player.lastKiller = null;
                startDisplayTime = Time.time;
                pvpSpecialKill.enabled = true;
                pvpSpecialKill.spriteName = "fuchou";//复仇
                if (speechLevel > ESpeechLevel.Speech_Level_Revenge)
                {
                    speechLevel = ESpeechLevel.Speech_Level_Revenge;
                }
            }
        }

    
        int friendlyTeamNum = playerController.GetTeamNum();
        // Two teams numbered 0 and 1 are assumed: team 0 faces team 1, and any other number is
        // treated as facing team 0.
        int enemyTeamNum = friendlyTeamNum == 0 ? 1 : 0;
        
       // A wipe of the player's own team is checked first, so it wins if both teams are reported
       // dead.
       if (FPVPManger.Instance.IsTeamAllDead(friendlyTeamNum))
       {
           startDisplayTime = Time.time;
           pvpSpecialKill.enabled = true;
           pvpSpecialKill.spriteName = "tuanmie";
       }
       else if (FPVPManger.Instance.IsTeamAllDead(enemyTeamNum))
       {
           startDisplayTime = Time.time;
           pvpSpecialKill.enabled = true;
           pvpSpecialKill.spriteName = "difangtuanmie";
           if (speechLevel > ESpeechLevel.Speech_Level_Ace)
           {
               speechLevel = ESpeechLevel.Speech_Level_Ace;
           }
       }
    }

    /// <summary>
    /// Queues a sound after mutiKillSoundDelay through Invoke, which calls a method by its name
    /// string, so each handled type needs a matching InstantPlaySoundBank_ method. Types without a
    /// branch here are not played. Pending calls are dropped by the CancelInvoke on game end.
    /// </summary>
    private void DelayPlaySoundBank(ESoundBankItemType soundBankItemType)
    {
        if(soundBankItemType == ESoundBankItemType.Sound_Bank_Item_Type_MultiKill)
        {
            Invoke("InstantPlaySoundBank_MultiKill", mutiKillSoundDelay);
        }
        if (soundBankItemType == ESoundBankItemType.Sound_Bank_Item_Type_KilledByExplosion)
        {
            Invoke("InstantPlaySoundBank_KilledByExplosion", mutiKillSoundDelay);
        }
        else if(soundBankItemType == ESoundBankItemType.Sound_Bank_Item_Type_MonsterKill)
        {
            Invoke("InstantPlaySoundBank_MonsterKill", mutiKillSoundDelay);
        }
        else if(soundBankItemType == ESoundBankItemType.Sound_Bank_Item_Type_HeadShot)
        {
            Invoke("InstantPlaySoundBank_HeadShot", mutiKillSoundDelay);
        }
    }
    private void InstantPlaySoundBank_MultiKill()
    {
        playerController.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_MultiKill);
    }
    private void InstantPlaySoundBank_KilledByExplosion()
    {
        playerController.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_KilledByExplosion);
    }
    private void InstantPlaySoundBank_MonsterKill()
    {
        playerController.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_MonsterKill);
    }
    private void InstantPlaySoundBank_HeadShot()
    {
        playerController.PlaySoundBank(ESoundBankItemType.Sound_Bank_Item_Type_HeadShot);
    }
    /// <summary>
    /// Plays at once through the player controller captured in Start.
    /// </summary>
    private void InstantPlaySoundBank(ESoundBankItemType soundBankItemType)
    {
        playerController.PlaySoundBank(soundBankItemType);
    }
    protected FSoundBank soundBank;
    //------------------------------------------------------------------------------------------------------

    private Camera mainCamera;
    /// <summary>
    /// Announcer speech priority. It starts at None, and every assignment in this class only moves
    /// it to a lower enum value, so it keeps the lowest level reported since it was last set
    /// through SpeechLevel.
    /// </summary>
    private ESpeechLevel speechLevel = ESpeechLevel.Speech_Level_None;

    /// <summary>
    /// Pops a score label at a world position. The head position goes from world to screen through
    /// the main camera, z is zeroed, then it goes from screen back to world through the UI camera.
    /// The world position is set first so the label's localPosition under the pool parent can seed
    /// the tween; with killNumberUp 50, the label rises from from to from + (0, 50, 0). Table
    /// string 369 or 642 is chosen by bHeadShot and formatted with the score. A score of 0, a
    /// missing camera or an exhausted pool draws nothing.
    /// </summary>
    public void CreateOneKillNumberObj(bool bHeadShot, int mutiKillLevel, Vector3 headPos, int score, bool isElite = false)
    {
        if (mainCamera == null)
        {
            mainCamera = Camera.main;
        }

        if (mainCamera == null)
        {
            FDebug.LogError("CreateOneKillNumberObj faield, mainCamera is null!");
            return;
        }

        if (score == 0)
        {
            return;
        }

        Vector3 screenPos = mainCamera.WorldToScreenPoint(headPos);
        screenPos.z = 0.0f;

        if(UICamera.currentCamera == null)
        {
            return;
        }

        Vector3 newPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
        GameObject newObj = SpawnTextShow();
        if (newObj)
        {
            UILabel label = newObj.GetComponent<UILabel>();
            label.depth = 30;
            TweenPosition tweenPos = newObj.GetComponent<TweenPosition>();
            tweenPos.ResetToBeginning();
            label.text = string.Empty;
            if (bHeadShot == false)
            {
                label.text += string.Format(FTableMgr.Instance.GetPopMsgStr(369), score);
            }
            else
            {
                label.text += string.Format(FTableMgr.Instance.GetPopMsgStr(642), score);
            }
            newObj.transform.position = newPos;
            tweenPos.from = newObj.transform.localPosition + killNumberOffset;
            tweenPos.to = tweenPos.from + new Vector3(0.0f, killNumberUp, 0.0f);
            tweenPos.duration = killNumberDuration;
        }
    }
    /// <summary>
    /// Uses the same placement as the overload above, but the text is the title followed by the
    /// score, and negative scores are skipped as well.
    /// </summary>
    public void CreateOneKillNumberObj(string title, Vector3 headPos, int score)
    {
        if (score <= 0)
        {
            return;
        }
        if (mainCamera == null)
        {
            mainCamera = Camera.main;
        }

        if (mainCamera == null)
        {
            FDebug.LogError("CreateOneKillNumberObj faield, mainCamera is null!");
            return;
        }

        Vector3 screenPos = mainCamera.WorldToScreenPoint(headPos);
        screenPos.z = 0.0f;

        if (UICamera.currentCamera == null)
        {
            return;
        }

        Vector3 newPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
        GameObject newObj = SpawnTextShow();
        if (newObj)
        {
            UILabel label = newObj.GetComponent<UILabel>();
            if (label)
            {
                label.depth = 30;
                TweenPosition tweenPos = newObj.GetComponent<TweenPosition>();
                tweenPos.ResetToBeginning();
                label.text = title + score;
                newObj.transform.position = newPos;
                tweenPos.from = newObj.transform.localPosition + killNumberOffset;
                tweenPos.to = tweenPos.from + new Vector3(0.0f, killNumberUp, 0.0f);
                tweenPos.duration = killNumberDuration;
            }
           
        }
    }

    /// <summary>
    /// Places arbitrary text above a unit's head with the same camera conversion as
    /// CreateOneKillNumberObj. If the object has no TweenPosition, its text is still set but it
    /// stays at its pooled position.
    /// </summary>
    protected void ShowMutiKillText(FPawn unit, string textshow)
    {
        if (mainCamera == null)
        {
            mainCamera = Camera.main;
        }
        FDebug.Log("[FMultiKillMenu]::CreateTextShow unit = " + unit + " textShow = " + textshow);
        if (unit == null || textshow == string.Empty || mainCamera == null)
        {
            return;
        }
        Vector3 headPos = unit.GetHeadPostion();

        if (mainCamera == null)
        {
            return;
        }

        Vector3 screenPos = mainCamera.WorldToScreenPoint(headPos);
        screenPos.z = 0.0f;

        if(UICamera.currentCamera == null)
        {
            return;
        }

        Vector3 newPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);
        GameObject newObj = SpawnTextShow();
        if (newObj == null)
        {
            return;
        }

        UILabel label = newObj.GetComponent<UILabel>();
        label.depth = 30;
        label.text = textshow;
        TweenPosition tweenPos = newObj.GetComponent<TweenPosition>();
        if (tweenPos)
        {
            newObj.transform.position = newPos;
            tweenPos.from = newObj.transform.localPosition + killNumberOffset;
            tweenPos.to = tweenPos.from + new Vector3(0.0f, killNumberUp, 0.0f);
            tweenPos.duration = killNumberDuration;
        }
    }
    private List<TextShowInfo> textShowInfos = new List<TextShowInfo>();
    /// <summary>
    /// Loads the label prefab once and instantiates num copies under the object named Panel. A copy
    /// is pooled only when both it and the parent exist, so without a Panel the pool stays empty.
    /// </summary>
    private void CreateTextShow(int num = 5)
    {
        GameObject parent = GameObject.Find("Panel");
        if (parent == null)
        {
            FDebug.Log("can't find NumberLayer");
        }
        FLoadReq req = FResourceMgr.CreateLoadReq(FDefaultValues.Instance.GetString("KillNumber"), ELoadResType.UI_InGame,null, null);
        FResourceMgr.Instance.Load(req, false);
        if (req == null || req.asset == null)
        {
            FDebug.LogError("load failed: KillNumber");
            return;
        }
        for (int i = 0; i < num; i++)
        {
            TextShowInfo info = new TextShowInfo();

            UnityEngine.Object obj = UnityEngine.Object.Instantiate(req.asset);

            GameObject newobj = obj as GameObject;
            if (newobj != null && parent != null)
            {
                newobj.transform.parent = parent.transform;
                info.Init(newobj, 3.0f);
                textShowInfos.Add(info);
            }
        }

    }
    /// <summary>
    /// Returns the first free slot after showing it. It returns null when every slot is busy or
    /// null, and callers then draw nothing.
    /// </summary>
    private GameObject GetUnUsed()
    {
        for (int i = 0; i < textShowInfos.Count; i++)
        {
            if (textShowInfos[i] == null)
            {
                continue;
            }
            if (textShowInfos[i].IsUsed == false)
            {
                return textShowInfos[i].Show();
            }
        }
        return null;
    }
    private GameObject SpawnTextShow()
    {
        GameObject item = GetUnUsed();
        return item;
    }
    //------------------------------------------------------------------------------------------------------
}
