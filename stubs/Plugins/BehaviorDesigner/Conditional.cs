// Stand-in for Behavior Designer's Conditional: a leaf task that tests something.
namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Conditional : Task
    {
    }
}
