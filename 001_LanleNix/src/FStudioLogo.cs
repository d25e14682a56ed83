/*
 * Plays a 93-frame splash animation over 3.691 seconds with the attached audio, then loads the
 * update or login scene. Awake finds five child sprites by name, hides them and derives the frame
 * time. Update waits until all five exist, moves through BEFORE, PLAYING and OVER, and swaps each
 * sprite to the frame for the elapsed time. EnableInput is a static helper that calls into the
 * current Android activity.
 */
using UnityEngine;
using System;

public class FStudioLogo : MonoBehaviour {
	
	/// <summary>
	/// 3.691 s / 93 frames gives a timePerFrame of about 0.0397 s.
	/// </summary>
	private float displayDuration = 3.691f;
	private int totalFrams = 93;
	
	private float timePerFrame;
	private float passedTime;
	private int lastSeqno;
	private PlayPhase curPhase;
	
	private string lightningName = "Lightning";
	private string copyrightName = "Bottom";
	private string smallBallName = "SmallBall";
	private string studioNameEnName = "English";
	private string studioNameCnName = "Chinese";
	
	private UISprite lightning;
	private UISprite copyright;
	private UISprite smallBall;
	private UISprite studioNameEn;
	private UISprite studioNameCn;

	public static void EnableInput()
	{
		// Calls CSharpEnableInput on the current activity through JNI; any exception is logged and
		// swallowed.
		try {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj = jc.GetStatic<AndroidJavaObject>("currentActivity");
			obj.Call("CSharpEnableInput");
		} catch (Exception ex) {
			FFileLogger.LogError("EnableInput failed: " + ex.Message);
		}
	}
	
	// Use this for initialization
	void Awake () {
		lightning = GetUI(lightningName);
		copyright = GetUI(copyrightName);
		smallBall = GetUI(smallBallName);
		studioNameEn = GetUI(studioNameEnName);
		studioNameCn = GetUI(studioNameCnName);
		
		if(lightning != null)
		{
			lightning.gameObject.SetActive(false);
		}
		if(copyright != null)
		{
			copyright.gameObject.SetActive(false);
		}
		if(smallBall != null)
		{
			smallBall.gameObject.SetActive(false);
		}
		if(studioNameEn != null)
		{
			studioNameEn.gameObject.SetActive(false);
		}
		if(studioNameCn != null)
		{
			studioNameCn.gameObject.SetActive(false);
		}
		
		timePerFrame = displayDuration / totalFrams;

        TCLSConfig.ReadLocalConfig();
        GMSDK sdk = GMSDK.Instance;
        GMSDK.Instance.sendAppsFlyerRichEvent("app open", "app open", string.Empty);
	}

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// If any of the five sprites is missing, neither the animation nor the scene load runs.
		if(false == CheckUIReady())
		{
			return;
		}
		
		if(curPhase == PlayPhase.OVER)
		{
			// Once OVER, every frame requests the scene load, choosing the update scene when a
			// version check is needed.
			if(FVersionControl.NEED_CHECK_VERSION_UPDATE)
			{
				FFileLogger.Log("LoadLevel Level_Update");
				Application.LoadLevel("Level_Update");
			}
			else
			{
				FFileLogger.Log("LoadLevel Level_Login");
				Application.LoadLevel("Level_Login");
			}
			
			return;
		}

		if (passedTime > displayDuration)
		{
			curPhase = PlayPhase.OVER;
			audio.Stop();
			return;
		}
		
		if(curPhase == PlayPhase.BEFORE)
		{
			curPhase = PlayPhase.PLAYING;
			audio.Play();
		}
		
		passedTime += Time.deltaTime;
		
		// Frames are 1-based: at 1.0 s, 1.0/0.0397 is about 25.2, giving frame 26.
		int seqno = (int)(passedTime / timePerFrame) + 1;
		if (seqno > totalFrams)
		{
			curPhase = PlayPhase.OVER;
			audio.Stop();
			return;
		}
		
		// Sprites change only when the frame number does.
		if(seqno == lastSeqno)
		{
			return;
		}
		
		ChangeSprite(lightning, lightningName, seqno);
		ChangeSprite(copyright, copyrightName, seqno);
		ChangeSprite(smallBall, smallBallName, seqno);
		ChangeSprite(studioNameEn, studioNameEnName, seqno);
		ChangeSprite(studioNameCn, studioNameCnName, seqno);
		
		lastSeqno = seqno;
	}
	
	private UISprite GetUI(string uiName){
		
		Transform t = transform.FindChild(uiName);
		if(null == t){
			return null;
		}
		return t.GetComponent<UISprite>();
	}
	
	private bool CheckUIReady()
	{
		if(null == lightning || null == copyright || null == smallBall || null == studioNameEn || null == studioNameCn){
			 return false;
		}
		return true;
	}
	
	private void ChangeSprite(UISprite sprite, string name, int seqno)
	{
		if (sprite == null )
		{
			return;
		}
		
		if(seqno <= 0 || seqno > totalFrams)
		{
			return;
		}
		
		// Frame sprites are named with the number appended, such as Lightning26. If the atlas
		// lacks that name, the sprite keeps its last frame, and it stays hidden until its first
		// existing frame.
		string spriteName = name + seqno.ToString();
		if(sprite.atlas.GetSprite(spriteName) == null)
		{
			return;
		}
		
		sprite.spriteName = spriteName;
		
		if(!sprite.gameObject.activeSelf)
		{
			sprite.gameObject.SetActive(true);
		}
		
		sprite.MakePixelPerfect();
	}
}
