/*
 * Serializable data pairing a stage-show duration with its audio clip.
 */
using UnityEngine;

[System.Serializable]
public class StageShowInfo
{
    public float stageShowDuration;
    public AudioClip audioClip;
}
