/*
 * Displays a precomputed path with a LineRenderer for a limited time, then fades it and hides it.
 * StartDraw loads the points and records the start time. Update then checks the clock each frame:
 * it hides the line early if the owner pawn is dead. In the last FADE_OUT_TIME seconds it hands
 * the fade to FLineRenderHelper, and it hides the line once the time is up.
 */
using UnityEngine;

/// <summary>
/// 绘制抛体运行轨迹
/// </summary>
public class FTrackDrawer : MonoBehaviour
{
	// 轨迹淡出时长
	private const float FADE_OUT_TIME = 1f;

	/// <summary>
	/// Time.time when StartDraw ran; while it is zero Update does nothing, so nothing is hidden or
	/// faded before the first draw.
	/// </summary>
	private float drawParabolaTime;

	private float drawDuration;

	private LineRenderer lineRenderer;

	private FLineRenderHelper lineRendererHelper;

	private FPawn ownerPawn;

	void Start ()
	{
		Init ();
	}

	void OnDestroy ()
	{
		ownerPawn = null;
	}

	void Init ()
	{
		lineRenderer = GetComponent<LineRenderer> ();
		lineRenderer.useWorldSpace = true;
		lineRendererHelper = GetComponent<FLineRenderHelper> ();
	}

	void Update ()
	{
		if (drawParabolaTime > 0) {
			if (ownerPawn != null && ownerPawn.isDead) {
				HideLine ();
			} else if (Time.time > drawParabolaTime + drawDuration) {
				HideLine ();
			} else if (Time.time > drawParabolaTime + drawDuration - FADE_OUT_TIME && lineRendererHelper != null && !lineRendererHelper.enabled) {
				// 开始淡出
				lineRendererHelper.startAlpha = 1f;
				lineRendererHelper.destAlpha = 0f;
				lineRendererHelper.changeDuration = FADE_OUT_TIME;
				// The !enabled check in the condition means the helper is configured and started
				// once, not restarted every frame of the fade window.
				lineRendererHelper.enabled = true;
			}
		}
	}

	public void StartDraw (Vector3[] points, float duration, FPawn ownerPawn = null)
	{
		// StartDraw can be called before Start has run, for example on the frame the object is
		// spawned, so the components are fetched here on demand.
		if (lineRenderer == null) {
			Init ();
		}

		lineRenderer.enabled = true;
		drawParabolaTime = Time.time;
		this.ownerPawn = ownerPawn;
		// The fade second is added after the visible time and the total is capped at 5. For
		// example, duration 1.3 gives 2.3 with the fade from 1.3 to 2.3, and duration 6 gives 7,
		// which is cut to 5.
		drawDuration = duration + FADE_OUT_TIME;

		if (drawDuration > 5f) {
			FDebug.Log ("this.drawDuration is too big, duration=" + drawDuration);
			drawDuration = 5f;
		}

		lineRenderer.SetVertexCount (points.Length);
		lineRenderer.SetColors (Color.white, Color.white);
		for (int i = 0; i < points.Length; i++) {
			lineRenderer.SetPosition (i, points [i]);
		}
	}

	public void HideLine ()
	{
		lineRenderer.enabled = false;
	}
}
