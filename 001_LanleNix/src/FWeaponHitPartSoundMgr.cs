/*
 * Plays an impact sound for the body part a weapon hit lands on, through the AudioSource on the
 * same GameObject. Start caches that source, sets its volume and turns playRate into a minimum gap
 * between sounds. PlayHitPartSound checks the global sound switch, the source and that gap, then
 * picks a random clip from one of five arrays. OnDestroy unloads the clips in those arrays and
 * clears their slots.
 */
using UnityEngine;

#pragma warning disable 0649

/// <summary>
/// F weapon hit part sound mgr.
/// </summary>

public class FWeaponHitPartSoundMgr : MonoBehaviour
{
    public float hitVolume = 1f;
    public float playRate = 5f;

    public AudioClip[] hitHeadsPartClip;
    public AudioClip[] hitChestPartClip;
    public AudioClip[] hitLimbsPartClip;
    public AudioClip[] hitChrunkPartClip;
    public AudioClip[] hitWidgetPartClip;
    
    protected float lastPlayTime;
    protected float playInterval;
    protected AudioSource audioSource;
    
    private void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
        // The rate is clamped to 1–10 sounds per second, so the gap is 0.1–1 s: the default 5
        // gives 0.2 s, 0.5 becomes 1 s and 20 becomes 0.1 s.
        playInterval = 1f / Mathf.Clamp(playRate, 1f, 10f);
        // Without an AudioSource the volume is left alone, and PlayHitPartSound returns early on
        // every call.
        if (audioSource)
        {
            audioSource.volume = hitVolume;
        }
    }
    
    private void OnDestroy()
    {
        // Each clip is unloaded and its slot nulled, so the arrays keep no references to released
        // clips.
        for (int i = 0; i < hitHeadsPartClip.Length; ++ i)
        {
            Resources.UnloadAsset(hitHeadsPartClip[i]);
            hitHeadsPartClip[i] = null;
        }
        
        for (int i = 0; i < hitChestPartClip.Length; ++ i)
        {
            Resources.UnloadAsset(hitChestPartClip[i]);
            hitChestPartClip[i] = null;
        }
        
        for (int i = 0; i < hitLimbsPartClip.Length; ++ i)
        {
            Resources.UnloadAsset(hitLimbsPartClip[i]);
            hitLimbsPartClip[i] = null;
        }
        
        for (int i = 0; i < hitChrunkPartClip.Length; ++ i)
        {
            Resources.UnloadAsset(hitChrunkPartClip[i]);
            hitChrunkPartClip[i] = null;
        }
        
        for (int i = 0; i < hitWidgetPartClip.Length; ++ i)
        {
            Resources.UnloadAsset(hitWidgetPartClip[i]);
            hitWidgetPartClip[i] = null;
        }
    }
    
    public void PlayHitPartSound(PawnBodyType bodyType)
    {
        if (!FGlobalMiscData.IsPlaySound) { return; }
        
        if (audioSource == null) { return; }
        
        // Calls closer than playInterval to the last accepted one are dropped, not queued.
        if (Time.time - lastPlayTime < playInterval) { return; }
        
        // The timestamp is set before the clip lookup, so a hit on a part with no clips, or an
        // unlisted body type, still uses up the interval.
        lastPlayTime = Time.time;
        
        int playIndex = 0;
        int arrayCount = 0;
        
        switch (bodyType)
        {
        case PawnBodyType.PAWN_BODY_HEAD:
            arrayCount = hitHeadsPartClip.Length;
            if (arrayCount > 0)
            {
                // Random.Range with int bounds excludes the upper bound, so three clips give index
                // 0, 1 or 2.
                playIndex = UnityEngine.Random.Range(0, arrayCount);
                audioSource.PlayOneShot(hitHeadsPartClip[playIndex], hitVolume);
            }
            break;
            
        case PawnBodyType.PAWN_BODY_CHEST:
            arrayCount = hitChestPartClip.Length;
            if (arrayCount > 0)
            {
                playIndex = UnityEngine.Random.Range(0, arrayCount);
                audioSource.PlayOneShot(hitChestPartClip[playIndex], hitVolume);
            }
            break;
            
        case PawnBodyType.PAWN_BODY_CHRUNK:
            arrayCount = hitChrunkPartClip.Length;
            if (arrayCount > 0)
            {
                playIndex = UnityEngine.Random.Range(0, arrayCount);
                audioSource.PlayOneShot(hitChrunkPartClip[playIndex], hitVolume);
            }
            break;
            
        case PawnBodyType.PAWN_BODY_LIMBS:
            arrayCount = hitLimbsPartClip.Length;
            if (arrayCount > 0)
            {
                playIndex = UnityEngine.Random.Range(0, arrayCount);
                audioSource.PlayOneShot(hitLimbsPartClip[playIndex], hitVolume);
            }
            break;
            
        case PawnBodyType.PAWN_BODY_WIDGET:
            arrayCount = hitWidgetPartClip.Length;
            if (arrayCount > 0)
            {
                playIndex = UnityEngine.Random.Range(0, arrayCount);
                audioSource.PlayOneShot(hitWidgetPartClip[playIndex], hitVolume);
            }
            break;
            
        default:
            break;
        }
    }
}
