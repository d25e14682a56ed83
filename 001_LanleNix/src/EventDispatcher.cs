using System.Collections.Generic;

/// <summary>
/// Delivers uint-keyed events to the listeners attached to each key, highest listener priority
/// first and, within one priority, in the order they were attached. A listener that returns true
/// from OnFireEvent consumes the event, and the listeners after it do not get it.
/// The Now calls change the listener tree at once; the Next calls wait for UpdateTree.
/// FireSynchorEvent delivers at once; FireAsynchorEvent queues the event for DispatchEvent.
/// </summary>
public class EventDispatcher
{
    private class ListenerEntry
    {
        public IEventListener listener;
        public int priority;
    }

    private class PendingChange
    {
        public IEventListener listener;
        public uint key;
        public bool attach;
        public int priority;
        public bool overridePriority;
    }

    private Dictionary<uint, List<ListenerEntry>> listenerTree = new Dictionary<uint, List<ListenerEntry>>();
    private List<PendingChange> pendingChanges = new List<PendingChange>();
    private List<IEvent> eventQueue = new List<IEvent>();

    /// <summary>
    /// Attaches the listener to the key at once, at the priority it gives for that key. A listener
    /// is attached to a key once; attaching it again changes nothing.
    /// </summary>
    public void AttachListenerNow(IEventListener listener, uint key)
    {
        if (listener == null)
            return;
        CancelPending(listener, key);
        Attach(listener, key, listener.GetListenerPriority(key));
    }

    /// <summary>
    /// Attaches the listener to the key at the next UpdateTree, at the priority it gives for the
    /// key, or at the priority passed when overridePriority is set.
    /// </summary>
    public void AttachListenerNext(IEventListener listener, uint key, int priority = 0, bool overridePriority = false)
    {
        if (listener == null)
            return;
        PendingChange change = AddPending(listener, key, true);
        change.priority = priority;
        change.overridePriority = overridePriority;
    }

    /// <summary>
    /// Detaches the listener from the key at once, and drops its pending changes for that key.
    /// </summary>
    public void DetachListenerNow(IEventListener listener, uint key)
    {
        if (listener == null)
            return;
        CancelPending(listener, key);
        Detach(listener, key);
    }

    /// <summary>
    /// Detaches the listener from the key at the next UpdateTree.
    /// </summary>
    public void DetachListenerNext(IEventListener listener, uint key)
    {
        if (listener == null)
            return;
        AddPending(listener, key, false);
    }

    /// <summary>
    /// True when the listener is attached to the key now (a pending attach does not count).
    /// </summary>
    public bool ListenerAttached(IEventListener listener, uint key)
    {
        List<ListenerEntry> list;
        if (!listenerTree.TryGetValue(key, out list))
            return false;
        return IndexOf(list, listener) >= 0;
    }

    /// <summary>
    /// Applies the pending Next attaches and detaches, in the order they were made.
    /// </summary>
    public void UpdateTree()
    {
        if (pendingChanges.Count == 0)
            return;
        PendingChange[] changes = pendingChanges.ToArray();
        pendingChanges.Clear();
        for (int i = 0; i < changes.Length; i++)
        {
            PendingChange change = changes[i];
            if (change.attach)
                Attach(change.listener, change.key, change.overridePriority ? change.priority : change.listener.GetListenerPriority(change.key));
            else
                Detach(change.listener, change.key);
        }
    }

    /// <summary>
    /// Delivers the event now to the listeners attached to the key. Listeners attached during the
    /// delivery wait for the next event; listeners detached during it are skipped.
    /// </summary>
    public void FireSynchorEvent(uint key, object param1 = null, object param2 = null)
    {
        List<ListenerEntry> list;
        if (!listenerTree.TryGetValue(key, out list) || list.Count == 0)
            return;
        ListenerEntry[] receivers = list.ToArray();
        for (int i = 0; i < receivers.Length; i++)
        {
            if (!list.Contains(receivers[i]))
                continue;
            if (receivers[i].listener.OnFireEvent(key, param1, param2))
                break;
        }
    }

    /// <summary>
    /// Queues the event; DispatchEvent delivers it.
    /// </summary>
    public void FireAsynchorEvent(uint key, object param1 = null, object param2 = null)
    {
        eventQueue.Add(new GameEvent(key, param1, param2));
    }

    /// <summary>
    /// Delivers the queued events in the order they were fired. Events fired while these are
    /// delivered stay queued for the next call.
    /// </summary>
    public void DispatchEvent()
    {
        int count = eventQueue.Count;
        for (int i = 0; i < count && eventQueue.Count > 0; i++)
        {
            IEvent evt = eventQueue[0];
            eventQueue.RemoveAt(0);
            FireSynchorEvent(evt.GetKey(), evt.GetParam1(), evt.GetParam2());
        }
    }

    private void Attach(IEventListener listener, uint key, int priority)
    {
        List<ListenerEntry> list;
        if (!listenerTree.TryGetValue(key, out list))
        {
            list = new List<ListenerEntry>();
            listenerTree.Add(key, list);
        }
        if (IndexOf(list, listener) >= 0)
            return;

        ListenerEntry entry = new ListenerEntry();
        entry.listener = listener;
        entry.priority = priority;
        int at = list.Count;
        while (at > 0 && list[at - 1].priority < entry.priority)
            at--;
        list.Insert(at, entry);
    }

    private void Detach(IEventListener listener, uint key)
    {
        List<ListenerEntry> list;
        if (!listenerTree.TryGetValue(key, out list))
            return;
        int index = IndexOf(list, listener);
        if (index >= 0)
            list.RemoveAt(index);
    }

    private PendingChange AddPending(IEventListener listener, uint key, bool attach)
    {
        PendingChange change = new PendingChange();
        change.listener = listener;
        change.key = key;
        change.attach = attach;
        pendingChanges.Add(change);
        return change;
    }

    private void CancelPending(IEventListener listener, uint key)
    {
        pendingChanges.RemoveAll(delegate(PendingChange c) { return c.key == key && c.listener == listener; });
    }

    private static int IndexOf(List<ListenerEntry> list, IEventListener listener)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].listener == listener)
                return i;
        }
        return -1;
    }
}
