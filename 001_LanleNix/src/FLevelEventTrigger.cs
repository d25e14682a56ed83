/*
 * Abstract base for level components that react to game logic events: it subscribes to the
 * dispatcher for the vehicle-enters-scene-start key and unsubscribes in OnDestroy, leaving
 * subclasses to override OnFireEvent.
 */
using UnityEngine;

/// <summary>
/// 本类关注游戏逻辑相关事件
/// </summary>
public abstract class FLevelEventTrigger : MonoBehaviour, IEventListener
{
	private uint[] eventKeyArray = { GameLogicEventDefs.VEHICLE_ENTERSCENE_START };

    // Use this for initialization
    protected virtual void Awake()
    {
	}

	/// <summary>
	/// Subscription waits until Start, so an override of Start must call the base to keep receiving
	/// events.
	/// </summary>
	protected virtual void Start()
    {
		AttachEvent();
	}
	
	void OnDestroy()
    {
		DetachEvent();
	}

    #region 事件处理接口
    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        return true;
    }

	public virtual int GetListenerPriority(uint eventKey)
	{
		return 0;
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
    #endregion
}
