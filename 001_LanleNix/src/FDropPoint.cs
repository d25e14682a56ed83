using UnityEngine;

/// <summary>
/// A point in the level where a shot-down aircraft falls.
/// </summary>
public class FDropPoint : MonoBehaviour
{
    public Vector3 GetPosition()
    {
        return transform.position;
    }
}
