// Stands in for the Unity engine: UnityEngine.AsyncOperation and ResourceRequest, operations a
// coroutine can wait on.
using System;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction, IAsyncWait
    {
        internal bool m_IsDone;
        internal float m_Progress;

        public bool isDone { get { return m_IsDone; } }
        public float progress { get { return m_IsDone ? 1f : m_Progress; } }
        public bool allowSceneActivation { get; set; }

        public AsyncOperation()
        {
            allowSceneActivation = true;
        }

        bool IAsyncWait.IsDone { get { return m_IsDone; } }

        internal void Finish()
        {
            m_IsDone = true;
            m_Progress = 1f;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;

        public Object asset { get { return m_Asset; } }
    }
}
