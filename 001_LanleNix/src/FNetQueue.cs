/// <summary>The queue of messages a connection has still to send.</summary>
public interface FNetQueue<T>
{
    int Count { get; }
    T Peek();
    void Enqueue(T obj);
    T Dequeue();
    void Clear();
}
