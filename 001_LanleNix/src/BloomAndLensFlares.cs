using UnityEngine;

/// <summary>
/// The bloom and lens-flare image effect on the main camera. The graphics settings switch it with
/// enabled; drawing it is the engine's part.
/// </summary>
public class BloomAndLensFlares : MonoBehaviour
{
}
