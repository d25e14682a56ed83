// Stands in for the Unity engine: the player loop. A host calls PlayerLoop.RunFrame / RunFrames; each
// frame advances Time and calls Start, FixedUpdate, Update, moves navigation agents, runs Invokes,
// coroutines, LateUpdate, end-of-frame coroutines, then destroys what was destroyed, loads a requested
// level and honours Application.Quit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string methodName;
            public float time;
            public float repeatRate;
            public bool cancelled;
        }

        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

        // Runs one frame; does nothing once the application has quit.
        public static void RunFrame()
        {
            if (Application.s_HasQuit) return;
            Time.BeginFrame();
            StartPhase();
            FixedPhase();
            CallOnStarted("Update");
            NavMeshAgent.StepAll();
            InvokePhase();
            CoroutinePhase();
            // Unity's frame also renders and sends OnGUI and rendering messages after LateUpdate.
            // In this stub, nothing of that kind happens before the end-of-frame coroutines.
            CallOnStarted("LateUpdate");
            ResumeCoroutines(Coroutine.Wait.EndOfFrame);
            Object.ProcessPendingDestroys();
            Application.ProcessPendingLevelLoad();
            Compact();
            if (Application.s_QuitRequested) Application.FinishQuit();
        }

        // Runs up to maxFrames frames, stopping early once Application.Quit was called; returns the frames run.
        public static int RunFrames(int maxFrames)
        {
            int frames = 0;
            while (frames < maxFrames && !Application.s_HasQuit && !Application.s_QuitRequested)
            {
                RunFrame();
                frames++;
            }
            return frames;
        }

        internal static void Register(MonoBehaviour mb) { s_Behaviours.Add(mb); }

        internal static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (MonoBehaviour mb in s_Behaviours)
            {
                if (!mb.m_Destroyed) list.Add(mb);
            }
            return list;
        }

        static void StartPhase()
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Live && !mb.m_Started && !mb.m_Destroyed)
                {
                    mb.m_Started = true;
                    Messages.Call(mb, "Start");
                }
            }
        }

        static void CallOnStarted(string message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Live || !mb.m_Started || mb.m_Destroyed) continue;
                Messages.Call(mb, message);
            }
        }

        static void FixedPhase()
        {
            float step = Time.fixedDeltaTime;
            if (step <= 0f) return;
            // Never more fixed steps than the longest frame allows.
            if (Time.s_Time - Time.s_FixedTime > Time.maximumDeltaTime)
            {
                Time.s_FixedTime = Time.s_Time - Time.maximumDeltaTime;
            }
            while (Time.s_FixedTime + step <= Time.s_Time)
            {
                Time.s_FixedTime += step;
                Time.s_InFixedStep = true;
                try
                {
                    // Unlike Unity's fixed step, no physics simulation follows FixedUpdate, so
                    // this step never sends OnCollision or OnTrigger messages.
                    CallOnStarted("FixedUpdate");
                    ResumeCoroutines(Coroutine.Wait.FixedUpdate);
                }
                finally
                {
                    Time.s_InFixedStep = false;
                }
            }
        }

        // ---- coroutines ----

        internal static void AddCoroutine(Coroutine c) { s_Coroutines.Add(c); }

        internal static List<Coroutine> CoroutinesOf(MonoBehaviour owner)
        {
            List<Coroutine> list = new List<Coroutine>();
            foreach (Coroutine c in s_Coroutines)
            {
                if (!c.m_Done && ReferenceEquals(c.m_Owner, owner)) list.Add(c);
            }
            return list;
        }

        static void CoroutinePhase()
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (!c.m_Done && c.m_Wait != Coroutine.Wait.EndOfFrame && c.m_Wait != Coroutine.Wait.FixedUpdate && c.ReadyAfterUpdate())
                {
                    c.Step();
                }
            }
        }

        static void ResumeCoroutines(Coroutine.Wait wait)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (!c.m_Done && c.m_Wait == wait) c.Step();
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            InvokeEntry e = new InvokeEntry();
            e.owner = owner;
            e.methodName = methodName;
            e.time = time;
            e.repeatRate = repeatRate;
            s_Invokes.Add(e);
        }

        internal static void CancelInvokes(MonoBehaviour owner, string methodName)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (ReferenceEquals(e.owner, owner) && (methodName == null || e.methodName == methodName)) e.cancelled = true;
            }
        }

        internal static bool HasInvoke(MonoBehaviour owner, string methodName)
        {
            foreach (InvokeEntry e in s_Invokes)
            {
                if (!e.cancelled && ReferenceEquals(e.owner, owner) && (methodName == null || e.methodName == methodName)) return true;
            }
            return false;
        }

        static void InvokePhase()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.cancelled || e.time > Time.time) continue;
                if (e.owner.m_Destroyed)
                {
                    e.cancelled = true;
                    continue;
                }
                if (e.repeatRate < 0f) e.cancelled = true;
                else e.time = e.repeatRate > 0f ? e.time + e.repeatRate : Time.time + Time.deltaTime;
                Messages.Call(e.owner, e.methodName);
            }
        }

        static void Compact()
        {
            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
            s_Invokes.RemoveAll(e => e.cancelled);
        }
    }
}
