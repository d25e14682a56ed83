using System.Collections.Generic;

/// <summary>
/// Tasks waiting for their time: each pass drops the cancelled ones and runs, once, the ones
/// that can run. Tasks may be added and removed from other threads.
/// </summary>
public class OntimeRunLoop
{
    private List<IExcutable> excutables = new List<IExcutable>();

    public void addExcutable(IExcutable excutable)
    {
        lock (excutables)
        {
            if (excutable != null && !excutables.Contains(excutable))
            {
                excutables.Add(excutable);
            }
        }
    }

    public void removeExcutable(IExcutable excutable)
    {
        lock (excutables)
        {
            excutables.Remove(excutable);
        }
    }

    public void oneLoop()
    {
        List<IExcutable> due = new List<IExcutable>();
        lock (excutables)
        {
            for (int i = excutables.Count - 1; i >= 0; i--)
            {
                IExcutable e = excutables[i];
                if (e.shouldCancel())
                {
                    excutables.RemoveAt(i);
                }
                else if (e.canExcute())
                {
                    excutables.RemoveAt(i);
                    due.Add(e);
                }
            }
        }
        for (int i = due.Count - 1; i >= 0; i--)
        {
            due[i].excute();
        }
    }
}
