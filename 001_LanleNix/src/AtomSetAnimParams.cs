/*
 * Sets a list of animator bool and int parameters once at start. It then reports running until
 * Duration seconds of frame time have passed, and succeeds.
 */
using UnityEngine;

public class AtomSetAnimParams : FKAction
{
	[SerializeField] public LanleNix.AnimParameter[] Paramaters;
	[SerializeField] public float Duration = 1f;

	private float deltaTime = 0.0f;
	// Use this for initialization
	public override void OnStart()
	{
		base.OnStart();

		for(int i = 0;i < Paramaters.Length; i++ )
		{
			// Parameters of any other type are skipped.
			if(Paramaters[i].propertyType == LanleNix.AnimPropertyType.PROPERTY_TYPE_BOOL )
			{
				myAnimator.SetBool(Paramaters[i].propertyName,Paramaters[i].boolValue);
			}
			else if(Paramaters[i].propertyType == LanleNix.AnimPropertyType.PROPERTY_TYPE_INT)
			{
				myAnimator.SetInteger(Paramaters[i].propertyName,Paramaters[i].intValue);
			}
		}

        deltaTime = 0f;
	}
    
	//Update is called once per frame
	public override BehaviorDesigner.Runtime.Tasks.TaskStatus OnUpdate()
	{
        base.OnUpdate();

        deltaTime += Time.deltaTime;
        // With Duration 1 at 60 frames per second, success comes on about the 60th update; a
        // Duration of zero or less succeeds on the first update.
        if (deltaTime >= Duration)
        {
            return BehaviorDesigner.Runtime.Tasks.TaskStatus.Success;
        }
        return BehaviorDesigner.Runtime.Tasks.TaskStatus.Running;
	}
}
