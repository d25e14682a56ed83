// Stand-in for Behavior Designer's SharedBool: a shared bool.
namespace BehaviorDesigner.Runtime
{
    public class SharedBool : SharedVariable<bool>
    {
    }
}
