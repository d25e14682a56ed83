/*
 * Plays a footstep one-shot on this object's AudioSource at a stored volume. That volume is
 * lowered once, at Start, in free-move PvP auto rooms.
 */
using UnityEngine;

public class FPlayFootStepSound : MonoBehaviour
{
    public AudioClip footStepSound;

    public float volume = 0.3f;
    // Use this for initialization
    void Start()
    {
        if (FGlobalMiscData.Instance.IsFreeMovePVP() && FPVPManger.Instance.roomType == protocol.RoomType.ROOM_TYPE_AUTO)
        {
            // Example: the default 0.3 becomes 0.18.
            volume *= 0.6f;
        }
    }

    void Update()
    {
    }

    public bool PlayFootStepSound()
    {
        if (!FGlobalMiscData.IsPlaySound)
        {
            return false;
        }

        if (audio == null)
        {
            return false;
        }

        // The volume is written to the source itself, so it also applies to anything else that
        // source plays. The method returns false only when sound is off or there is no
        // AudioSource.
        audio.volume = volume;
        audio.PlayOneShot(footStepSound);

        return true;
    }
}
