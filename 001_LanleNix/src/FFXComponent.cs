using UnityEngine;

/// <summary>
/// One effect an FFX player runs: asked every frame through UpdatePlay, it plays once its delay
/// has passed since the first ask, then reports Played until Reset.
/// </summary>
[System.Serializable]
public abstract class FFXComponent
{
    [Tooltip("延迟时间")]
    public float delay = 0f;

    protected bool played = false;
    private bool waiting = false;
    private float waitStartTime = 0f;

    public bool Played { get { return played; } }

    public virtual void UpdatePlay(FFXPlayerBase player)
    {
        if (played)
        {
            return;
        }
        if (!waiting)
        {
            waiting = true;
            waitStartTime = Time.time;
        }
        if (Time.time - waitStartTime >= delay)
        {
            played = true;
            waiting = false;
            Play(player);
        }
    }

    public virtual void Reset()
    {
        played = false;
        waiting = false;
    }

    protected abstract void Play(FFXPlayerBase player);
}
