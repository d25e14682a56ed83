using System.Reflection;
using UnityEngine;
using BehaviorDesigner.Runtime;

/// <summary>
/// A method the AI event editor points at (on the fkAIEventManager, e.g. FindPlayerEnemyAPI): a
/// target and the name of a public method of it that takes no arguments and returns the
/// SharedVariable it found.
/// </summary>
[System.Serializable]
public class fkEventDelegate
{
    public MonoBehaviour mTarget;
    public string mMethodName;

    /// <summary>
    /// Calls the method; null when no target or method is set or the method returns something else.
    /// </summary>
    public SharedVariable Execute()
    {
        if (mTarget == null || string.IsNullOrEmpty(mMethodName))
            return null;
        MethodInfo method = mTarget.GetType().GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public, null, System.Type.EmptyTypes, null);
        if (method == null)
            return null;
        return method.Invoke(mTarget, null) as SharedVariable;
    }
}
