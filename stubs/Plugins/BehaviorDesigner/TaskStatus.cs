// Stand-in for Behavior Designer's TaskStatus: what a task reports after a tick.
namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus
    {
        Inactive,
        Failure,
        Success,
        Running
    }
}
