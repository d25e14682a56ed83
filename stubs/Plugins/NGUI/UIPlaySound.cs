// Stand-in for NGUI's UIPlaySound (the game's UI plug-in): plays its clip when its object is clicked, or on Play.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;

	public void Play()
	{
		NGUITools.PlaySound(audioClip);
	}

	void OnClick()
	{
		if (enabled) Play();
	}
}
