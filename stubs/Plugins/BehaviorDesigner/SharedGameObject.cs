// Stand-in for Behavior Designer's SharedGameObject: a shared GameObject.
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class SharedGameObject : SharedVariable<GameObject>
    {
    }
}
