// Stands in for the Unity engine: UnityEngine.Coroutine and the yield instructions it waits on
// (null: next frame; WaitForSeconds; WaitForEndOfFrame; WaitForFixedUpdate; a nested Coroutine or
// IEnumerator; an AsyncOperation or WWW until done).
using System;
using System.Collections;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    // Something a coroutine waits on until it is done (AsyncOperation, WWW).
    internal interface IAsyncWait
    {
        bool IsDone { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { NextFrame, Seconds, EndOfFrame, FixedUpdate, Child, Async }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_MethodName;
        internal Wait m_Wait;
        internal int m_ResumeFrame;
        internal float m_ResumeTime;
        internal Coroutine m_Child;
        internal bool m_ChildIsNested;
        internal IAsyncWait m_Async;
        internal bool m_Done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
        }

        internal void Stop()
        {
            if (m_Done) return;
            m_Done = true;
            if (m_ChildIsNested && m_Child != null) m_Child.Stop();
        }

        internal bool ReadyAfterUpdate()
        {
            switch (m_Wait)
            {
                case Wait.NextFrame: return Time.frameCount >= m_ResumeFrame;
                case Wait.Seconds: return Time.time >= m_ResumeTime;
                case Wait.Child: return m_Child.m_Done;
                case Wait.Async: return m_Async.IsDone;
                default: return false;
            }
        }

        // Runs the routine up to its next yield.
        internal void Step()
        {
            if (m_Done) return;
            bool more;
            try
            {
                more = m_Routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                m_Done = true;
                return;
            }
            if (m_Done) return;
            if (!more)
            {
                m_Done = true;
                return;
            }
            WaitOn(m_Routine.Current);
        }

        void WaitOn(object current)
        {
            m_Child = null;
            m_ChildIsNested = false;
            m_Async = null;
            if (current is WaitForSeconds)
            {
                m_Wait = Wait.Seconds;
                m_ResumeTime = Time.time + ((WaitForSeconds)current).m_Seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                m_Wait = Wait.EndOfFrame;
            }
            else if (current is WaitForFixedUpdate)
            {
                m_Wait = Wait.FixedUpdate;
            }
            else if (current is Coroutine)
            {
                m_Wait = Wait.Child;
                m_Child = (Coroutine)current;
            }
            else if (current is IEnumerator)
            {
                Coroutine child = m_Owner.StartRoutine((IEnumerator)current, null);
                if (child == null)
                {
                    m_Wait = Wait.NextFrame;
                    m_ResumeFrame = Time.frameCount + 1;
                    return;
                }
                m_Wait = Wait.Child;
                m_Child = child;
                m_ChildIsNested = true;
            }
            else if (current is IAsyncWait)
            {
                m_Wait = Wait.Async;
                m_Async = (IAsyncWait)current;
            }
            else
            {
                m_Wait = Wait.NextFrame;
                m_ResumeFrame = Time.frameCount + 1;
            }
        }
    }
}
