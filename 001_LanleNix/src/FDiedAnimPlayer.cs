/*
 * Subscribes in Awake to the assigned pawn's onDied event and, on death, sets the named Animator
 * bool to true when both are set.
 */
using UnityEngine;

public class FDiedAnimPlayer : MonoBehaviour
{

    public FPawn myPawn;
    public Animator myAnimator;
    public string animatorVarName;

    // Use this for initialization
    void Awake()
    {
        if (myPawn != null)
        {
            myPawn.onDied += OnPawnDied;
        }
    }

    public void OnPawnDied(GameObject sender)
    {
        if (null != myAnimator && animatorVarName.Length > 0)
        {
            myAnimator.SetBool(animatorVarName, true);
        }
    }
}
