/*
 * Keeps the items in one list laid out as a binary heap: item i's children sit at 2i+1 and 2i+2,
 * and no child compares greater than its parent. Push adds at the end and climbs; Pop takes the
 * root and sinks the last item.
 */
using System.Collections.Generic;

/// <summary>
/// A queue that pops the greatest item first, as its comparer orders them (a binary heap).
/// Indexing walks the items in heap order.
/// </summary>
public class FPriorityQueue<T>
{
    private List<T> heap;
    private IComparer<T> comparer;

    public FPriorityQueue(int capacity, IComparer<T> comparer)
    {
        heap = new List<T>(capacity);
        this.comparer = comparer;
    }

    public int Count { get { return heap.Count; } }

    /// <summary>
    /// Heap order, not sorted: pushing 1, 3, 2 gives 3, 1, 2.
    /// </summary>
    public T this[int index] { get { return heap[index]; } }

    public void Push(T item)
    {
        heap.Add(item);
        int i = heap.Count - 1;
        while (i > 0)
        {
            int parent = (i - 1) / 2;
            // An equal item stops the climb, so it stays below the one pushed earlier.
            if (comparer.Compare(heap[i], heap[parent]) <= 0)
            {
                break;
            }
            Swap(i, parent);
            i = parent;
        }
    }

    /// <summary>
    /// On an empty queue heap[0] throws. The last item moves to the root and swaps with its greater
    /// child until neither child is greater.
    /// </summary>
    public T Pop()
    {
        T top = heap[0];
        int last = heap.Count - 1;
        heap[0] = heap[last];
        heap.RemoveAt(last);
        int i = 0;
        while (true)
        {
            int left = 2 * i + 1;
            int right = left + 1;
            int largest = i;
            if (left < heap.Count && comparer.Compare(heap[left], heap[largest]) > 0)
            {
                largest = left;
            }
            if (right < heap.Count && comparer.Compare(heap[right], heap[largest]) > 0)
            {
                largest = right;
            }
            if (largest == i)
            {
                break;
            }
            Swap(i, largest);
            i = largest;
        }
        return top;
    }

    private void Swap(int a, int b)
    {
        T t = heap[a];
        heap[a] = heap[b];
        heap[b] = t;
    }
}
