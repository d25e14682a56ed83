using UnityEngine;

/// <summary>
/// Base of the in-level effect players (sound, particle, animation, camera and music sets); the
/// FFX components play through it.
/// </summary>
public class FFXPlayerBase : MonoBehaviour
{
    protected virtual void Awake()
    {
    }
}
