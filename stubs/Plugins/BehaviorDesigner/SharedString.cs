// Stand-in for Behavior Designer's SharedString: a shared string.
namespace BehaviorDesigner.Runtime
{
    public class SharedString : SharedVariable<string>
    {
    }
}
