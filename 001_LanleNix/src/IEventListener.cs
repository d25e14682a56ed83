/// <summary>
/// Receives the events of the keys it attaches to on an EventDispatcher.
/// </summary>
public interface IEventListener
{
    /// <summary>
    /// Attaches this listener to the keys it handles.
    /// </summary>
    void AttachEvent();

    /// <summary>
    /// Detaches this listener from the keys it handles.
    /// </summary>
    void DetachEvent();

    /// <summary>
    /// Handles one event. Returning true consumes it: listeners of lower priority do not get it.
    /// </summary>
    bool OnFireEvent(uint key, object param1, object param2);

    /// <summary>
    /// The priority this listener takes for a key; higher priorities are called first.
    /// </summary>
    int GetListenerPriority(uint eventKey);
}
