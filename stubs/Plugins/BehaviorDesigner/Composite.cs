// Stand-in for Behavior Designer's Composite: a parent task over several children.
namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Composite : ParentTask
    {
    }
}
