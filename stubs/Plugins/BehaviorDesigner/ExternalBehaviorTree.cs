// Stand-in for Behavior Designer's ExternalBehaviorTree: a tree kept as an asset.
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class ExternalBehaviorTree : Object
    {
    }
}
