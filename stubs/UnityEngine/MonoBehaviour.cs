// Stands in for the Unity engine: UnityEngine.MonoBehaviour, a script with a life cycle (Awake, OnEnable,
// Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy), coroutines and Invoke.
using System;
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_Live;
        bool m_DestroyCalled;

        // ---- life cycle ----

        internal void EnsureAwake()
        {
            if (m_Awoken || m_Destroyed) return;
            m_Awoken = true;
            PlayerLoop.Register(this);
            Messages.Call(this, "Awake");
        }

        // OnEnable when the script becomes enabled on an active object, OnDisable when it stops being so.
        internal void RefreshLive()
        {
            bool live = m_Awoken && m_Enabled && !m_Destroyed && !m_DestroyCalled
                && (object)gameObject != null && gameObject.activeInHierarchy;
            if (live == m_Live) return;
            m_Live = live;
            Messages.Call(this, live ? "OnEnable" : "OnDisable");
        }

        internal void Shutdown(bool destroyPhase)
        {
            if (!destroyPhase)
            {
                if (m_Live)
                {
                    m_Live = false;
                    Messages.Call(this, "OnDisable");
                }
                return;
            }
            StopAllCoroutines();
            CancelInvoke();
            if (m_Awoken && !m_DestroyCalled)
            {
                m_DestroyCalled = true;
                Messages.Call(this, "OnDestroy");
            }
            StopAllCoroutines();
            CancelInvoke();
        }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartRoutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo chosen = null;
            foreach (MethodInfo m in Messages.Find(GetType(), methodName))
            {
                int count = m.GetParameters().Length;
                if (typeof(IEnumerator).IsAssignableFrom(m.ReturnType) && (count == 0 || count == 1))
                {
                    if (chosen == null || (value != null && count == 1)) chosen = m;
                }
            }
            if (chosen == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = chosen.GetParameters().Length == 1 ? new object[] { value } : null;
            IEnumerator routine;
            try
            {
                routine = (IEnumerator)chosen.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            return StartRoutine(routine, methodName);
        }

        internal Coroutine StartRoutine(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                Debug.LogError("Coroutine couldn't be started because the routine is null.");
                return null;
            }
            if ((object)gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            PlayerLoop.AddCoroutine(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in PlayerLoop.CoroutinesOf(this))
            {
                if (c.m_MethodName == methodName) c.Stop();
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine c in PlayerLoop.CoroutinesOf(this))
            {
                if (ReferenceEquals(c.m_Routine, routine)) c.Stop();
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.m_Owner, this)) routine.Stop();
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in PlayerLoop.CoroutinesOf(this)) c.Stop();
        }

        // ---- Invoke ----

        public void Invoke(string methodName, float time)
        {
            Schedule(methodName, time, -1f);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            // A negative repeat rate is taken as zero here, while Unity throws a UnityException
            // for any rate that is not zero but at most 0.00001, negatives included.
            Schedule(methodName, time, Math.Max(0f, repeatRate));
        }

        void Schedule(string methodName, float time, float repeatRate)
        {
            if (Messages.FindNoArgs(GetType(), methodName) == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            PlayerLoop.AddInvoke(this, methodName, Time.time + Math.Max(0f, time), repeatRate);
        }

        public void CancelInvoke() { PlayerLoop.CancelInvokes(this, null); }
        public void CancelInvoke(string methodName) { PlayerLoop.CancelInvokes(this, methodName); }
        public bool IsInvoking(string methodName) { return PlayerLoop.HasInvoke(this, methodName); }
    }
}
