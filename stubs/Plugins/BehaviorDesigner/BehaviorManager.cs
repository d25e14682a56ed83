// Stand-in for Behavior Designer's BehaviorManager: ticks every enabled tree once a frame.
using System.Collections.Generic;
using UnityEngine;
using BehaviorDesigner.Runtime.Tasks;

namespace BehaviorDesigner.Runtime
{
    public class BehaviorManager : MonoBehaviour
    {
        public static BehaviorManager instance;

        // The running path of one tree, root first.
        private class TreeState
        {
            public Behavior behavior;
            public List<Task> stack = new List<Task>();
            public bool paused;
        }

        private readonly List<TreeState> trees = new List<TreeState>();

        void Awake()
        {
            instance = this;
        }

        void OnDestroy()
        {
            if (instance == this)
                instance = null;
        }

        private TreeState Find(Behavior behavior)
        {
            for (int i = 0; i < trees.Count; i++)
                if (trees[i].behavior == behavior)
                    return trees[i];
            return null;
        }

        public void EnableBehavior(Behavior behavior)
        {
            TreeState state = Find(behavior);
            if (state != null)
            {
                if (state.paused)
                {
                    state.paused = false;
                    foreach (Task task in state.stack)
                        task.OnPause(false);
                }
                return;
            }
            if (!behavior.awoken)
            {
                behavior.awoken = true;
                int id = 0;
                Awaken(behavior, behavior.GetBehaviorSource().RootTask, ref id);
            }
            state = new TreeState();
            state.behavior = behavior;
            trees.Add(state);
        }

        private static void Awaken(Behavior behavior, Task task, ref int id)
        {
            if (task == null)
                return;
            task.Owner = behavior;
            task.ID = id++;
            task.OnAwake();
            ParentTask parent = task as ParentTask;
            if (parent != null)
                foreach (Task child in parent.children)
                    Awaken(behavior, child, ref id);
        }

        public void DisableBehavior(Behavior behavior, bool paused)
        {
            TreeState state = Find(behavior);
            if (state == null)
                return;
            if (paused)
            {
                if (!state.paused)
                {
                    state.paused = true;
                    foreach (Task task in state.stack)
                        task.OnPause(true);
                }
                return;
            }
            EndFrom(state, 0);
            trees.Remove(state);
        }

        // The tree starts again from its root on the next tick.
        public void RestartBehavior(Behavior behavior)
        {
            TreeState state = Find(behavior);
            if (state != null)
                EndFrom(state, 0);
        }

        /// <summary>
        /// This stub keeps a single running stack per tree, so any stackIndex other than 0 gives
        /// null, whereas Behavior Designer keeps a separate stack for each branch of a parallel
        /// task.
        /// </summary>
        public Task RunningTaskAtStackIndex(Behavior behavior, int stackIndex)
        {
            TreeState state = Find(behavior);
            if (state == null || stackIndex != 0 || state.stack.Count == 0)
                return null;
            return state.stack[state.stack.Count - 1];
        }

        // Ends the running tasks at depth and below, deepest first.
        private static void EndFrom(TreeState state, int depth)
        {
            for (int i = state.stack.Count - 1; i >= depth; i--)
            {
                Task task = state.stack[i];
                state.stack.RemoveAt(i);
                task.OnEnd();
            }
        }

        void Update()
        {
            foreach (TreeState state in trees.ToArray())
            {
                Behavior behavior = state.behavior;
                if (behavior == null)
                {
                    trees.Remove(state);
                    continue;
                }
                Task root = behavior.GetBehaviorSource().RootTask;
                if (state.paused || !behavior.enabled || !behavior.gameObject.activeInHierarchy || root == null)
                    continue;
                // A finished tree stops until it is enabled again.
                if (Run(state, root, 0) != TaskStatus.Running)
                    trees.Remove(state);
            }
        }

        /// <summary>
        /// A running task simply resumes on the next tick in this stub; Behavior Designer's
        /// conditional aborts, which can re-check earlier conditionals and interrupt the running
        /// branch, are not done here.
        /// </summary>
        private static TaskStatus Run(TreeState state, Task task, int depth)
        {
            if (state.stack.Count <= depth)
            {
                state.stack.Add(task);
                task.OnStart();
            }
            TaskStatus status;
            ParentTask parent = task as ParentTask;
            if (parent == null)
            {
                status = task.OnUpdate();
            }
            else
            {
                // Nothing run counts as failure.
                status = TaskStatus.Failure;
                while (true)
                {
                    Task child;
                    if (state.stack.Count > depth + 1)
                    {
                        child = state.stack[depth + 1];
                    }
                    else
                    {
                        if (!parent.CanExecute())
                            break;
                        int index = parent.CurrentChildIndex();
                        if (index < 0 || index >= parent.children.Count)
                            break;
                        child = parent.children[index];
                    }
                    TaskStatus childStatus = Run(state, child, depth + 1);
                    if (childStatus == TaskStatus.Running)
                        return TaskStatus.Running;
                    parent.OnChildExecuted(childStatus);
                    status = childStatus;
                }
                Decorator decorator = parent as Decorator;
                if (decorator != null)
                    status = decorator.Decorate(status);
            }
            if (status != TaskStatus.Running)
                EndFrom(state, depth);
            return status;
        }
    }
}
