using UnityEngine;

/// <summary>
/// Projects the explosion-range decal onto the ground under a thrown bomb. orthoGraphicSize is
/// half the height of the projected square in world units, so a radius r is covered by a size
/// of r (the drawer uses 1.2 r to leave a margin).
/// </summary>
public class Projector : MonoBehaviour
{
    public float orthoGraphicSize = 1f;
}
