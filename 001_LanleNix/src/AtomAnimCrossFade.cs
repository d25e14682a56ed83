/*
 * Behavior-tree action that cross-fades the animator to AnimName over AnimTransitionDuration
 * seconds and stays Running until Duration seconds have passed, whatever the clip's length.
 */
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;
using BehaviorDesigner.Runtime;

//---动作交替--

public class AtomAnimCrossFade : FKAction
{
    
    public string AnimName = string.Empty;
    public float AnimTransitionDuration;
    public float Duration = 1f;

    float deltaTime;
    public override void OnStart()
    {
        base.OnStart();
        deltaTime = 0f;
        
        myAnimator.CrossFade(AnimName, AnimTransitionDuration);
    }

    public override TaskStatus OnUpdate()
    {
        base.OnUpdate();
        deltaTime += Time.deltaTime;
        // With the default Duration of 1, the task succeeds on the first update at or past one
        // second.
        if (deltaTime >= Duration)
        {
            return TaskStatus.Success;
        }
        return TaskStatus.Running;
    }
}
