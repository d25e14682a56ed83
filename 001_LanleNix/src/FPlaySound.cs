/*
 * Keeps the AudioSource on the same object in step with the game's pause state. Start caches the
 * source and the clip length, then registers for pause and resume events on the root dispatcher. A
 * pause stops and disables the source, and a resume enables it and plays it again. OnDestroy
 * unloads the clip and unregisters. Subclasses reuse audioSource, audioLength, volumeScale and the
 * virtual Start, Update and OnDied hooks.
 */
using UnityEngine;

// 播放一次音效的声音组件
public class FPlaySound : MonoBehaviour,IEventListener
{
    public AudioClip audioClip;
    protected AudioSource audioSource;
    protected float audioLength;
    public float volumeScale = 1.0f;

	// Use this for initialization
	public virtual void Start() 
    {
        audioSource = this.GetComponent<AudioSource>();
        if(audioSource == null)
        {
            FFileLogger.LogError("FPlaySound this.audioSource == null!");
        }

        if(audioClip != null)
        {
            // audioLength stays 0 when no clip is assigned, and subclasses use it as the duration
            // of a play state.
            audioLength = audioClip.length;
        }

        AttachEvent();
	}

    public virtual void OnDied(GameObject sender)
    {
        StopSound();
    }
	
    protected void StopSound()
    {
        // The enabled flag doubles as the playing marker. StopSound only acts on an enabled source
        // and PlaySound only on a disabled one, so a repeated pause or resume does nothing.
        if(audioSource != null && audioSource.enabled == true)
        {
            audioSource.Stop();
            audioSource.enabled = false;
        }
    }

    protected void PlaySound()
    {
		if(audioSource != null && audioSource.enabled == false)
        {
            audioSource.enabled = true;
            audioSource.Play();
        }
    }

	// Update is called once per frame
	public virtual void Update() 
	{
	}

    private void OnDestroy()
    {
        Resources.UnloadAsset(audioClip);
        audioClip = null;

        // Pairs with AttachEvent in Start, so the dispatcher stops calling into this component
        // once it is destroyed.
        DetachEvent();
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        switch (key)
        {
            case LogicCoreEventDefs.Game_Pause_Event:
            {
                this.StopSound();
                break;
            }
            case LogicCoreEventDefs.Game_Resume_Event:
            {
                this.PlaySound();
                break;
            }
            default:
                break;
        }
        // Returns false for every key, including the two it handles.
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, LogicCoreEventDefs.Game_Pause_Event);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, LogicCoreEventDefs.Game_Resume_Event);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LogicCoreEventDefs.Game_Pause_Event);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, LogicCoreEventDefs.Game_Resume_Event);
    }
}
