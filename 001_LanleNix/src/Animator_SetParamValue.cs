/*
 * Writes a single Animator parameter, as a bool or an int depending on paramType, and succeeds on
 * the same tick. None writes nothing but still returns Success.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

public class Animator_SetParamValue : FKAction 
{
	public EAnimatorParamType   paramType;
	public SharedString         animParamName;
	public bool                 boolValue;
	public int                  intValue;
		
    public enum EAnimatorParamType
	{
        None,
        Bool,
        Int,
    }
    
	public Animator_SetParamValue()
	{

	}

	public override TaskStatus OnUpdate()
	{
		base.OnUpdate();

		switch (paramType)
		{
        case EAnimatorParamType.None:
            break;
        case EAnimatorParamType.Bool:
            myAnimator.SetBool(animParamName.Value,boolValue);
            break;
        case EAnimatorParamType.Int:
            myAnimator.SetInteger(animParamName.Value,intValue);
            break;
		}

		return TaskStatus.Success;
	}
}
