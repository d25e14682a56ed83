/*
 * Runs one tutorial phase on a game object. StartTutorial builds the phase object for the
 * requested type, starts it with this component as owner and hooks its events. Update then
 * forwards each frame to that phase. StopTutorial, or destroying the object, unhooks and tears the
 * phase down. EndTutorial destroys the whole game object, which reaches the same teardown through
 * OnDestroy.
 */
using UnityEngine;

public class FTutorialAsyn : MonoBehaviour
{
    public string[] ToturialAudioClip;
    [HideInInspector]
    public AudioSource ToturialAudioSource;

    private FTutorialPhase mTutorialPhase;

    void Awake()
    {
        // GetComponent returns null when this game object has no AudioSource.
        ToturialAudioSource = this.gameObject.GetComponent<AudioSource>();
    }

    void Start()
    {

    }

    #region FNewPlayerGuid
    public void StartTutorial(FTutorialType type = FTutorialType.NULL)
    {
        // Never assigned, so every phase is started with a null target and this component.
        GameObject target = null;

        if (type == FTutorialType.PVPRoom)
        {
            mTutorialPhase = new FTutorialRoom();
        }
        else if (type == FTutorialType.ArmorEquip)
        {
            mTutorialPhase = new FtutorialArmorEquip();
        }
        else if (type == FTutorialType.VoiceOuter)
        {
            mTutorialPhase = new FUITutorialVoiceOuter();
        }
        else if (type == FTutorialType.VoiceInner)
        {
            mTutorialPhase = new FUITutorialVoiceInner();
        }
        else if (type == FTutorialType.PKWatch)
        {
            mTutorialPhase = new FTutorialPKWatch();
        }
        else if (type == FTutorialType.ExpeditionPlayAgain)
        {
            mTutorialPhase = new FTutorialExpeditionPlayAgain();
        }

        // For NULL or an unlisted type no new phase is built and mTutorialPhase keeps its earlier
        // value, so this is skipped only when none was ever held.
        if (mTutorialPhase != null)
        {
            mTutorialPhase.Start(target, this);
            mTutorialPhase.AttachEvent();
        }
    }

    public void EndTutorial()
    {
        // Unity then calls OnDestroy, which detaches and disposes the phase.
        Destroy(this.gameObject);
    }

    void Update()
    {
        if (mTutorialPhase == null) return;

        mTutorialPhase.Update();
    }

    #endregion

    void OnDestroy()
    {
        if (mTutorialPhase != null)
        {
            mTutorialPhase.DetachEvent();
            mTutorialPhase.OnDestroy();
            mTutorialPhase = null;
        }
    }

    /// <summary>
    /// 强制停止引导
    /// </summary>
    public void StopTutorial()
    {
        if (mTutorialPhase != null)
        {
            mTutorialPhase.DetachEvent();
            mTutorialPhase.OnDestroy();
            // Clearing the field stops Update from driving the phase and keeps OnDestroy from
            // disposing it a second time.
            mTutorialPhase = null;
        }
    }


}
