// Stand-in for Behavior Designer's Task: a node of a behaviour tree, run by BehaviorManager.
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public abstract class Task
    {
        public int ID { get; internal set; }

        public Behavior Owner { get; internal set; }

        protected GameObject gameObject
        {
            get { return Owner != null ? Owner.gameObject : null; }
        }

        protected Transform transform
        {
            get { return Owner != null ? Owner.transform : null; }
        }

        public virtual void OnAwake() { }

        public virtual void OnStart() { }

        public virtual TaskStatus OnUpdate()
        {
            return TaskStatus.Success;
        }

        public virtual void OnEnd() { }

        public virtual void OnPause(bool paused) { }

        public virtual void OnReset() { }

        public virtual float GetPriority()
        {
            return 0;
        }
    }
}
