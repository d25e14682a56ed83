using UnityEngine;

/// <summary>
/// An object shown or hidden.
/// </summary>
[System.Serializable]
public class FFXObjectActiver : FFXComponent
{
    public GameObject target;
    public bool active = true;

    protected override void Play(FFXPlayerBase player)
    {
        if (target != null)
        {
            target.SetActive(active);
        }
    }
}
