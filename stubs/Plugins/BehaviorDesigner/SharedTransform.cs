// Stand-in for Behavior Designer's SharedTransform: a shared Transform.
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class SharedTransform : SharedVariable<Transform>
    {
    }
}
