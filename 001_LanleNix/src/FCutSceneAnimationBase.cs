/*
 * Base cutscene animation whose Enter, Update and Leave hooks do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class FCutSceneAnimationBase
{
    public virtual void Update(float deltaTime)
    {
    }

    public virtual void Enter()
    {
    }

    public virtual void Leave()
    {
    }
}
