/*
 * Base component for triggered level actions. OnTrigger returns true by default and subclasses
 * override it.
 */
using UnityEngine;

public class TriggerBase : MonoBehaviour
{
    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
    }

    public virtual bool OnTrigger(GameObject receiver, GameObject sender)
    {
        return true;
    }
}
