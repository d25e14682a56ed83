// Stand-in for Behavior Designer's ParentTask: a task that runs its children one at a time.
using System.Collections.Generic;

namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class ParentTask : Task
    {
        public List<Task> children = new List<Task>();

        // While true, the child at CurrentChildIndex runs next.
        public virtual bool CanExecute()
        {
            return true;
        }

        public virtual int CurrentChildIndex()
        {
            return 0;
        }

        public virtual void OnChildExecuted(TaskStatus childStatus) { }
    }
}
