// Stands in for the Unity engine: UnityEngine.Behaviour, a component that can be switched on and off.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if ((object)mb != null && !m_Destroyed) mb.RefreshLive();
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && (object)gameObject != null && gameObject.activeInHierarchy; }
        }
    }
}
