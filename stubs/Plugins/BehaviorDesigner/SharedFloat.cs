// Stand-in for Behavior Designer's SharedFloat: a shared float.
namespace BehaviorDesigner.Runtime
{
    public class SharedFloat : SharedVariable<float>
    {
    }
}
