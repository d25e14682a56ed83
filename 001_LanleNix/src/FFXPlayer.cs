/*
 * Plays a set of effect components when an in-level event with a matching ID arrives. Awake
 * gathers the audio, particle, animator, camera shake and music components into one list and
 * registers for in-level events with the root dispatcher, and OnDestroy unregisters. A matching
 * event resets every component and sets isTriggered. From then on, Update calls UpdatePlay on each
 * unfinished component every frame until a frame finds none left, which sets allPlayed.
 * maxTriggerNumber caps how often this can restart.
 */
using UnityEngine;
using System.Collections.Generic;

public class FFXPlayer : FFXPlayerBase ,IEventListener
{
	[Tooltip("触发的事件ID")]
	public int	playEventID = 0;
	[Tooltip("最大触发次数")]
	public int  maxTriggerNumber = 0;
    protected int currentTriggerCount = 0;
    
	protected bool isTriggered = false;
	protected bool allPlayed = false;
    
	[Tooltip("音效组")]
    public FFXAudio[] audios;
	[Tooltip("特效组")]
    public FFXParticle[] particles;
	[Tooltip("动画组")]
    public FFXAnimator[] animators;

	[Tooltip("镜头震动")]
    public FFXCamaraShaker camaraShaker;
	[Tooltip("背景音乐")]
    public FFXBackgroudMusic music;

	//all FX component in this GameObject
	protected List<FFXComponent> allFXComponets;

	/********************
	 * Event
	 *******************/
	uint[] eventKeyArray = { GameLogicEventDefs.TaskLevel_InLevelEvent};
    
	protected override void Awake() 
	{
        base.Awake();
        // Entries may be null (unset inspector slots, including camaraShaker and music), and every
        // loop over this list skips null entries.
        allFXComponets = new  List<FFXComponent>();
        for (int i = 0; i < audios.Length; i++)
        {
            allFXComponets.Add(audios[i]);
        }
        for (int i = 0; i < particles.Length; i++)
        {
            allFXComponets.Add(particles[i]);
        }
        for (int i = 0; i < animators.Length; i++)
        {
            allFXComponets.Add(animators[i]);
        }

        allFXComponets.Add(camaraShaker);
        allFXComponets.Add(music);

        AttachEvent();
	}

    protected virtual void OnDestroy()
    {
        DetachEvent();
    }
    
    protected virtual void Update()
    {
        // isTriggered stays true after the first trigger, so allPlayed alone decides whether later
        // frames do any work.
        if (!isTriggered || allPlayed)
		{
			return;
		}
		// Assume finished, and clear the flag again if any component still needs updating, so
		// allPlayed turns true only on a frame where every non-null component already reports
		// Played.
		allPlayed = true;
		
		int count = allFXComponets.Count;
		for( int i = 0; i<count; i++)
		{
			if(allFXComponets[i]!=null && !allFXComponets[i].Played)
			{
				allFXComponets[i].UpdatePlay(this);
				allPlayed = false;
			}
		}
        
    }
    
	protected void ResetAllComponents()
	{
		int count = allFXComponets.Count;
		for( int i = 0; i<count; i++)
		{
			if(allFXComponets[i]!=null)
			{
				allFXComponets[i].Reset();
				
			}
		}
		// Needed so Update resumes driving components after a re-trigger, even if the previous run
		// had finished.
		allPlayed = false;
		
	}
    
    /************
     * Event
     ***********/
    #region IEventListener implementation

    private InLevelEvent tempEvent;

    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case GameLogicEventDefs.TaskLevel_InLevelEvent:
                tempEvent = param1 as InLevelEvent;
			if(tempEvent!=null)
			{
				OnInLevelEvent(tempEvent.eventID);
			}
				
                break;
            default:
                FDebug.Log("OnFireEvent, unknown msg:" + key);
                break;
        }
        // Returns true for every key, including unknown ones, which are only logged.
        return true;
    }

	public virtual void OnInLevelEvent(int eventID)
	{
		if(eventID == playEventID)
		{
			// Example: with maxTriggerNumber 2, the first two matching events restart the effects
			// and a third is ignored; with 0, every matching event restarts them.
			if(maxTriggerNumber<=0 || currentTriggerCount<maxTriggerNumber)
			{
				currentTriggerCount++;
				ResetAllComponents();
				isTriggered = true;
			}
		}
	}
    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public virtual void AttachEvent()
    {
        // 逐个注册关注的消息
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
    #endregion
    
}
