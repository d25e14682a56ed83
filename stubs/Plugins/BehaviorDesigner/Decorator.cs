// Stand-in for Behavior Designer's Decorator: a parent task that may change its child's result.
namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Decorator : ParentTask
    {
        public virtual TaskStatus Decorate(TaskStatus status)
        {
            return status;
        }
    }
}
