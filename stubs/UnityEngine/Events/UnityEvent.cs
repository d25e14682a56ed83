// Stands in for the Unity engine: UnityEngine.Events.UnityEvent. With no pointer or touch input nothing
// raises an event here, so the listeners are not kept.
namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        public void AddListener(UnityAction call) { }
        public void RemoveAllListeners() { }
    }
}
