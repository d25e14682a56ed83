// Stand-in for Behavior Designer's SharedObject: a shared UnityEngine.Object.
namespace BehaviorDesigner.Runtime
{
    public class SharedObject : SharedVariable<UnityEngine.Object>
    {
    }
}
