/*
 * Base component for actions attached to way points. OnTrigger returns true by default and
 * subclasses override it.
 */
using UnityEngine;

public abstract class RouteTrigger : MonoBehaviour
{
    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
    }

    public virtual bool OnTrigger(FWayPoint wayPoint, GameObject sender)
    {
        return true;
    }
}
