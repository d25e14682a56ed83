/*
 * Stops this object's AudioSource when either the spring or the steel-board stop event fires,
 * listening from Start until the object is destroyed. If sound is disabled at Start, the source is
 * muted as well. The members are virtual so subclasses can change which events are heard and how.
 */
using UnityEngine;

public class FPlayMovableObjectSound : MonoBehaviour,IEventListener
{
    /// <summary>
    /// These keys are attached and detached as a set; a key added here also needs a case in
    /// OnFireEvent to have any effect.
    /// </summary>
    private uint[] eventKeyArray =
	{
        FEventDefine.StopSpringObjectSound,
        FEventDefine.StopSteelBoardObjectSound
	};

	// Use this for initialization
	void Start ()
    {
        AttachEvent();

        if (!FGlobalMiscData.IsPlaySound)
        {
            // The volume is zeroed once at start and is not restored here if the sound flag
            // changes later.
            if (audio)
            {
                audio.volume = 0f;
            }
        }
	}
	
	void OnDestroy ()
    {
        DetachEvent();
	}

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
        // Both keys do the same stop, and false is returned for every key.
        switch (key)
        {
            case FEventDefine.StopSpringObjectSound:
                {
                    audio.Stop();
                    break;
                }
            case FEventDefine.StopSteelBoardObjectSound:
                {
                    audio.Stop();
                    break;
                }
            default:
                break;
        }

        return false;
    }
}
