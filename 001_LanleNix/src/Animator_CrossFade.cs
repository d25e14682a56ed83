/*
 * Starts an Animator cross-fade to the named state over the given duration and succeeds on the
 * same tick.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class Animator_CrossFade : FKAction
{
	public SharedString		stateName;
	public SharedFloat		transitionDuration;

	public Animator_CrossFade()
	{

	}

	public override TaskStatus OnUpdate()
	{
		base.OnUpdate();

		myAnimator.CrossFade(stateName.Value, transitionDuration.Value);

		return TaskStatus.Success;
	}
}
