/*
 * Hit overlay in which hitScreens is indexed by HitType, each entry holding left, right,
 * horizontal and vertical sprites. Show hides every sprite, then turns on those the position asks
 * for, giving side sprites a random horizontal offset, tilt and scale around the state
 * InitHitState recorded at Start. Update lowers the alpha of the chosen type's sprites from 1 to 0
 * over the duration. Once the end time passes, it hides and resets all of them.
 */
using UnityEngine;

public class FUIHitScreen : MonoBehaviour 
{
	public enum HitScreenPosition
	{
		HitScreenPosition_Left = 0,
		HitScreenPosition_Right,
		HitScreenPosition_LeftAndRight,
		HitScreenPosition_Horizontal,
		HitScreenPosition_Vertical,
		HitScreenPosition_ByPosition,
	}
	
	public enum HitType
	{
		HitType_Sword = 0,
		HitType_Claw,
		HitType_Bait,
		HitType_None,
	}

	public struct InitState
	{
		public Vector3 position;
		public float angle;
		public Vector3 scale;
	}

	[System.Serializable]
	public class HitScreen
	{
		public UISprite leftScreen;
		public InitState leftState;
		public UISprite rightScreen;
		public InitState rightState;
		public UISprite horizontalScreen;
		public UISprite verticalScreen;
	}

	public HitScreen[] hitScreens;

	/// <summary>
	/// HitType_None stops the fade in Update.
	/// </summary>
	private HitType curHitType = HitType.HitType_None;
	private float endTime;
	private float startTime;
	private float duringTime = 1.0f;
	/// <summary>
	/// Holds the last duration above 0.1 seconds passed to Show; shorter durations use the
	/// one-second default for the end time.
	/// </summary>
	private float inputDuringTime = 1.0f;
	public int randomHorizon = 20;
	public float randomAngle = 8;
	public float randomScale = 0.2f;
	
	private bool bShow;
	// Use this for initialization
	void Start ()
	{
		if(FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
		{
			FPlayerController.Instance.myHUD.gameHitScreen = this;
		}

		gameObject.SetActive(false);
		// Start continues after the object is deactivated, so the side states are still recorded.
		InitHitState();
	}

	private void InitHitState()
	{
		for(int i =0; i<hitScreens.Length;i++)
		{
			hitScreens[i].leftState.position = hitScreens[i].leftScreen.transform.position;
			// The z rotation and local scale recorded here are the base for the random tilt and
			// scale in ShowUISprite.
			hitScreens[i].leftState.angle = hitScreens[i].leftScreen.transform.localEulerAngles.z;
			hitScreens[i].leftState.scale = hitScreens[i].leftScreen.transform.localScale;
			hitScreens[i].rightState.position = hitScreens[i].rightScreen.transform.position;
			hitScreens[i].rightState.angle = hitScreens[i].rightScreen.transform.localEulerAngles.z;
			hitScreens[i].rightState.scale = hitScreens[i].rightScreen.transform.localScale;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if(bShow)
		{
			if(Time.time < endTime && curHitType!= HitType.HitType_None)
			{
				float alpha;
				if(inputDuringTime > 0.1f)
				{
					// Linear fade: with a 2 second duration, 0.5 seconds in gives alpha 0.75.
					alpha = 1.0f - (Time.time - startTime)/inputDuringTime;
				}
				else
				{
					alpha = 1.0f - (Time.time - startTime)/duringTime;
				}

				SetUISpriteAlpha(hitScreens[(int)curHitType].leftScreen, alpha);
				SetUISpriteAlpha(hitScreens[(int)curHitType].rightScreen, alpha);
				SetUISpriteAlpha(hitScreens[(int)curHitType].horizontalScreen, alpha);
				SetUISpriteAlpha(hitScreens[(int)curHitType].verticalScreen, alpha);
			}
			else
			{
				HideAll();
				bShow = false;
			}
		}
	}
	
	private void SetUISpriteAlpha(UISprite sprite, float alpha)
	{
		if(sprite != null)
		{
			sprite.alpha = alpha;
		}
	}

	private void ShowUISprite(UISprite sprite, InitState initState)
	{
		if(sprite != null)
		{
			// Integer Random.Range excludes the upper bound, so with the default 20 the offset is
			// -20 to 19.
			int horizonOffset = Random.Range(-randomHorizon, randomHorizon);
			// The sprite's local y and z are set to 0 each time.
			sprite.gameObject.transform.localPosition = new Vector3(horizonOffset, 0, 0);
			float angleOffset = Random.Range(-randomAngle, randomAngle);
			sprite.gameObject.transform.localEulerAngles = new Vector3(0,0, angleOffset + initState.angle);
			// The float range is inclusive; the default 0.2 gives a factor from 0.8 to 1.2.
			float scaleOffset = Random.Range(1.0f - randomScale, 1.0f + randomScale);
			sprite.gameObject.transform.localScale = scaleOffset * initState.scale;
			sprite.gameObject.SetActive(true);
		}
	}
	
	public void Show(HitScreenPosition pos, HitType hitType, float duringTime)
	{	
		gameObject.SetActive(true);
		curHitType = hitType;
		if(duringTime > 0.1f)
		{
			inputDuringTime = duringTime;
			endTime = Time.time + duringTime;
		}
		else
		{
			endTime = Time.time + this.duringTime;
		}

		startTime = Time.time;
		bShow = true;
		// Clears sprites of every type and resets their alpha before the new ones are shown.
		HideAll();
		
		UISprite leftScreen = hitScreens[(int)curHitType].leftScreen;
		UISprite rightScreen = hitScreens[(int)curHitType].rightScreen;
		UISprite horizontalScreen = hitScreens[(int)curHitType].horizontalScreen;
		UISprite verticalScreen = hitScreens[(int)curHitType].verticalScreen;

		InitState leftState = hitScreens[(int)curHitType].leftState;
		InitState rightState = hitScreens[(int)curHitType].rightState;

		switch(pos)
		{
		case HitScreenPosition.HitScreenPosition_Left:
			ShowUISprite(leftScreen, leftState);
			break;
		case HitScreenPosition.HitScreenPosition_Right:
			ShowUISprite(rightScreen, rightState);
			break;
		case HitScreenPosition.HitScreenPosition_LeftAndRight:
			ShowUISprite(leftScreen, leftState);
			ShowUISprite(rightScreen, rightState);
			break;
		case HitScreenPosition.HitScreenPosition_Horizontal:
			// Horizontal and vertical sprites are shown without random changes.
			horizontalScreen.gameObject.SetActive(true);
			break;
		case HitScreenPosition.HitScreenPosition_Vertical:
			verticalScreen.gameObject.SetActive(true);
			break;
		// ByPosition shows nothing, though the timer still runs.
		default:
			break;
		}
	}
	
	private void HideAll()
	{
		for(int i = 0; i<hitScreens.Length; i++)
		{
			UISprite leftScreen = hitScreens[i].leftScreen;
			UISprite rightScreen = hitScreens[i].rightScreen;
			UISprite horizontalScreen = hitScreens[i].horizontalScreen;
			UISprite verticalScreen = hitScreens[i].verticalScreen;
			
			ResetSprite(leftScreen);
			ResetSprite(rightScreen);
			ResetSprite(horizontalScreen);
			ResetSprite(verticalScreen);
		}
	}

	private void ResetSprite(UISprite screen)
	{
		if(screen)
		{
			// Alpha goes back to 1 so the next showing starts opaque.
			screen.alpha = 1.0f;
			screen.gameObject.SetActive(false);
		}
	}
}
