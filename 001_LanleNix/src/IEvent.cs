/// <summary>
/// An event as the dispatcher queues it: its key and the two parameters it was fired with.
/// </summary>
public interface IEvent
{
    uint GetKey();
    object GetParam1();
    object GetParam2();
}
