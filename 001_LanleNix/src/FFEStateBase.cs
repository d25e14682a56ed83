/*
 * Base for front-end states: a MonoBehaviour and event listener with required OnEnter and OnExit,
 * plus empty virtual update and attach/detach hooks.
 */
using UnityEngine;

public abstract class FFEStateBase : MonoBehaviour , IEventListener{
    /// <summary>
    /// Subclasses read this in OnEnter as their entry argument.
    /// </summary>
    public object paramEnter = null;
    public object paramExit = null;

    public abstract bool OnEnter();

    public abstract void OnExit();

    public virtual void OnUpdate() { }

    public virtual void AttachNetEvent(){}
    public virtual void DetachNetEvent(){}

    public virtual void AttachEvent(){ }
    public virtual void DetachEvent(){ }

    public virtual bool OnFireEvent(uint key, object param1, object param2) {
        return false;
    }
    public virtual int GetListenerPriority(uint eventKey) {
        return 0;
    }
}
