/*
 * Unity component that only carries a reference to an external behavior tree.
 */
using UnityEngine;
using BehaviorDesigner.Runtime;

public class FAIBTreeConfig : MonoBehaviour 
{
	public ExternalBehaviorTree behaviorTree=null;
}
