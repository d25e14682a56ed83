using UnityEngine;

/// <summary>
/// Marks where a unit enters the scene and how it reaches its vehicle: along GetonByRoute when one
/// is set, else by path-finding to GetonPoint. Placed in the level scene.
/// </summary>
public class FEnterPoint : MonoBehaviour
{
    public FRoute GetonByRoute;
    public FWayPoint GetonPoint;
}
