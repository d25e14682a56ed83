using UnityEngine;

/// <summary>
/// The camera's grey-screen image effect, switched on by enabling the component; the picture
/// itself is the renderer's.
/// </summary>
public class GrayscaleEffect : MonoBehaviour
{
}
