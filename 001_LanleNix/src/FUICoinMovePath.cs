/*
 * Moves a coin icon from a scene position to a UI target along a curved three-point HOTween path.
 * Start schedules the fade-in and HotMoveAction after the same delay. The path is played as two
 * partial segments, and when the second ends the coin is destroyed and the coin-get event is
 * fired.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
public class FUICoinMovePath : MonoBehaviour
{
	[Tooltip("渐显的动画")]
	public TweenAlpha SpriteAlphaTween;
	[Tooltip("位移持续时间")]
	public float duration;
	[HideInInspector]
	public Transform targetPos;
	[HideInInspector]
	public Transform sourcePos;
	[HideInInspector]
	public Vector3 vsourcePos;
	[HideInInspector]
	public float delay;
	
	Vector3[] path;
	Tweener moveTweener;
	int pathIndex;
	public int nowGetCount;
	// Use this for initialization
	void Start ()
	{
		if(SpriteAlphaTween)
		{
			SpriteAlphaTween.delay = delay;
			SpriteAlphaTween.enabled = true;
		}
		Invoke("HotMoveAction",delay);
	}

	//生成路径
	void GeneratePath()
	{
		if(sourcePos != null)
		{
			// The scene point goes through the main camera into screen space, z is zeroed, and the
			// UI camera maps it back into UI world space.
			Vector3 ScreenPoint = Camera.main.WorldToScreenPoint(sourcePos.position);
			ScreenPoint.z = 0;
			Vector3 beginWorld= UICamera.mainCamera.camera.ScreenToWorldPoint(ScreenPoint);
			transform.position = beginWorld;
			sourcePos = null;
		}
		else
		{
			Vector3 ScreenPoint = Camera.main.WorldToScreenPoint(vsourcePos);
			ScreenPoint.z = 0;
			Vector3 beginWorld= UICamera.mainCamera.camera.ScreenToWorldPoint(ScreenPoint);
			transform.position = beginWorld;
		}
		//设置路径
		path = new Vector3[3];
		path [0] = transform.position;
		path [2] = targetPos.position;//目标位置
		
		//随机一个高度
		float yVerticalHeight = (path[2].y - path[0].y) * 0.3f;
		float xHorizontalHeight = (path[2].x - path[0].x) * 0.5f;
		float endHeight = Random.Range(path[0].y,path[0].y + yVerticalHeight);
		float midHeight = transform.position.x  + xHorizontalHeight;
		path[1] = new Vector3(midHeight, endHeight,0);
	}
	void HotMoveAction()
	{
		//生成路径
		GeneratePath();
		//设置动画参数
		TweenParms tParms = new TweenParms();
		tParms.Prop("position", new PlugVector3Path(path, PathType.Curved).OrientToPath(false));
		tParms.OnStepComplete(OnPathTweenStepComplete);
		tParms.SpeedBased(false);
		// The tweener must stay alive after a segment so UsePartialPath can switch it to the next
		// one.
		tParms.AutoKill(false);

		//设置动画曲线,moveTweener
		moveTweener =HOTween.To(transform, duration, tParms);
		moveTweener.UsePartialPath(0,1);
		pathIndex = 1;
	}

	void OnPathTweenStepComplete()
	{
		if(pathIndex <= 1)
		{
			// With pathIndex 1 this plays segment 1 to 2 and leaves pathIndex at 2, so the next
			// completion ends the flight.
			moveTweener.UsePartialPath(pathIndex,++pathIndex);
		}
		else
		{
			HOTween.Kill(transform);
			Destroy(gameObject,0.2f);
			FGameRoot.rootEventDispatcher.FireSynchorEvent(GameLogicEventDefs.EVENT_UI_PLAY_COINGET, null, null);
		}
	}
}
