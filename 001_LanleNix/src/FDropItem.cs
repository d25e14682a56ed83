/*
 * Pooled drop object. When spawned it plays its drop sound through the player controller and
 * schedules its own despawn after fDelayDestroyTimer seconds. When despawned it plays the pickup
 * sound.
 */
using UnityEngine;

public class FDropItem : MonoBehaviour
{
    [Tooltip("掉落音效")]
    public AudioClip dropAudio;
    [Tooltip("拾取音效")]
    public AudioClip pickupAudio;
    [Tooltip("延迟销毁时间")]
    public float fDelayDestroyTimer = 1.5f;

    private void OnSpawned()
    {
        if (dropAudio != null)
        {
            FPlayerController.Instance.PlaySound(dropAudio);
        }

        FPoolUtils.Despawn(this.gameObject, fDelayDestroyTimer);
    }

    private void OnDespawned()
    {
        if (pickupAudio != null)
        {
            FPlayerController.Instance.PlaySound(pickupAudio);
        }
    }
}
