/*
 * Sends the assigned animator to a named state when the effect plays, blending over crossFadeTime
 * seconds when that is positive and switching at once otherwise.
 */
using UnityEngine;

/// <summary>
/// An animator sent to a state.
/// </summary>
[System.Serializable]
public class FFXAnimator : FFXComponent
{
    public Animator animator;
    public string stateName;
    public float crossFadeTime = 0f;

    protected override void Play(FFXPlayerBase player)
    {
        // With no animator or state name nothing happens, yet the component still reports Played.
        if (animator == null || string.IsNullOrEmpty(stateName))
        {
            return;
        }
        if (crossFadeTime > 0f)
        {
            animator.CrossFade(stateName, crossFadeTime);
        }
        else
        {
            animator.Play(stateName);
        }
    }
}
