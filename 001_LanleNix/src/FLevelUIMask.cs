/*
 * Controls a level mask's alpha through a TweenAlpha. Awake makes it opaque and idle and
 * subscribes to the level-init and player-ready events. Depending on game mode, each event either
 * hides the mask at once or plays the fade, and Play always schedules Hide after the tween's
 * duration.
 */
using UnityEngine;

public class FLevelUIMask : MonoBehaviour, IEventListener
{
    public TweenAlpha myTweenAlpha;

    private uint[] eventKeyArray = { GameLogicEventDefs.TASKLEVEL_INITCOMPLETED,
                                     GameLogicEventDefs.PLAYER_CONTROLLER_READY};

    public virtual void AttachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
        }
    }

    public virtual void DetachEvent()
    {
        for (int i = 0; i < eventKeyArray.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
        }
    }

    public virtual int GetListenerPriority(uint eventKey) 
    {
        return 0;
    }

    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case GameLogicEventDefs.TASKLEVEL_INITCOMPLETED:
                // After level init, team PVE hides the mask, as does challenge mode when the level
                // shares the scene with the previous one; every other mode plays the fade.
                if (FGlobalMiscData.Instance.IsTeamPVEMode())
                {
                    Hide();
                }
                else if (FGlobalMiscData.Instance.IsChallengeNewMode()
                    && FChallengeNewManager.Instance.IsSameSceneWithLastLevel)
                {
                    Hide();
                }
                else
                {
                    Play();
                }
                break;

            case GameLogicEventDefs.PLAYER_CONTROLLER_READY:
                // When the player controller is ready, PVP hides the mask and other modes play the
                // fade.
                if (FGlobalMiscData.Instance.IsPVPMode())
                {
                    Hide();
                }
                else
                {
                    Play();
                }
                break;
        }
        return false;
    }

	// Use this for initialization
	void Awake () 
    {
	    if(null == this.myTweenAlpha)
        {
            this.myTweenAlpha = gameObject.GetComponent<TweenAlpha>();
        }

        if(null != this.myTweenAlpha)
        {
            // Alpha 1 with the tween disabled keeps the mask opaque until an event decides to fade
            // or hide it.
            this.myTweenAlpha.value = 1.0f;
            this.myTweenAlpha.enabled = false;
        }
        AttachEvent();
	}

    void Start()
    {
    }
	
    protected virtual void OnDestroy()
    {
        DetachEvent();
    }

	public void Play()
    {
        if(null != this.myTweenAlpha)
        {
            // In the listed tutorial phases, and in PVP or team PVE, the mask is made transparent
            // at once instead of fading.
            if (FGlobalMiscData.TutorialPhase == TutorialPhase.GUN_USAGE
                || FGlobalMiscData.TutorialPhase == TutorialPhase.GUNCOMBAT_USAGE 
                || FGlobalMiscData.TutorialPhase == TutorialPhase.SNIPER_USAGE
                || FGlobalMiscData.Instance.IsPVPMode()
                || FGlobalMiscData.Instance.IsTeamPVEMode())
            { 
                this.myTweenAlpha.enabled = false;
                this.myTweenAlpha.value = 0.0f;
            }
            else
            {
                this.myTweenAlpha.enabled = true;
                this.myTweenAlpha.value = 1.0f;
                this.myTweenAlpha.PlayForward();
            }
            // Hide runs after the tween's duration in both branches, leaving alpha 0 and the tween
            // disabled.
            this.Invoke("Hide", this.myTweenAlpha.duration);
        }
    }

    public void Hide()
    {
        if(null != this.myTweenAlpha)
        {
            this.myTweenAlpha.value = 0;
            this.myTweenAlpha.enabled = false;
        }
    }
}
