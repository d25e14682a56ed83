/*
 * Shakes the player controller's camera once the effect's delay has passed, handing all four
 * settings and a zero vector to ShakeCamera.
 */
using UnityEngine;

/// <summary>
/// A shake of the player's camera.
/// </summary>
[System.Serializable]
public class FFXCamaraShaker : FFXComponent
{
    public float maxAmplitude = 1f;
    public float amplitude = 1f;
    public float frequency = 10f;
    public float recoverRate = 1f;

    protected override void Play(FFXPlayerBase player)
    {
        // Without a controller the shake is skipped, but the component still counts as played.
        if (FPlayerController.Instance == null || FPlayerController.Instance.CameraController == null)
        {
            return;
        }
        FPlayerController.Instance.CameraController.ShakeCamera(maxAmplitude, amplitude, frequency, recoverRate, Vector3.zero);
    }
}
