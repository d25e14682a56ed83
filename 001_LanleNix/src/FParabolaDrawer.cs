/*
 * Draws a predicted throw arc with a LineRenderer and optionally fades it out. StartDraw samples
 * the ballistic path every 0.05 s for as long as the horizontal flight lasts. Update then starts
 * an alpha fade on FLineRenderHelper in the last second and hides the line when the time is up.
 */
using UnityEngine;

public class FParabolaDrawer : MonoBehaviour
{
	private const float FADE_OUT_TIME = 1f;

	private float drawParabolaTime;

	private float drawDuration;

	private LineRenderer lineRenderer;

	private FLineRenderHelper lineRendererHelper;

	private Vector3 startPoint;

	private Vector3 velocity;

	private bool bUseFadeOut = true;

	private void Start()
	{
		this.Init();
	}

	private void Init()
	{
		this.lineRenderer = base.GetComponent<LineRenderer>();
		this.lineRenderer.useWorldSpace = true;
		this.lineRendererHelper = base.GetComponent<FLineRenderHelper>();
	}

	private void Update()
	{
		// Without fade-out, the line stays visible until HideLine is called from outside.
		if (!this.bUseFadeOut)
		{
			return;
		}
		if (this.drawParabolaTime > 0f)
		{
			if (UnityEngine.Time.time > this.drawParabolaTime + this.drawDuration)
			{
				this.HideLine();
			}
			else if (UnityEngine.Time.time > this.drawParabolaTime + this.drawDuration - 1f && !this.lineRendererHelper.enabled)
			{
				// The fade runs from alpha 1 to 0 over one second. It starts only while the helper
				// is disabled, so it is not restarted every frame.
				this.lineRendererHelper.startAlpha = 1f;
				this.lineRendererHelper.destAlpha = 0f;
				this.lineRendererHelper.changeDuration = 1f;
				this.lineRendererHelper.enabled = true;
			}
		}
	}

	public void StartDraw(Vector3 startPos, Vector3 endPos, Vector3 velocity, bool bFadeOut = true)
	{
		if (this.lineRenderer == null)
		{
			this.Init();
		}
		this.bUseFadeOut = bFadeOut;
		this.lineRenderer.enabled = true;
		this.drawParabolaTime = UnityEngine.Time.time;
		this.startPoint = startPos;
		this.velocity = velocity;
		// The 3D start and velocity are already stored for CalcuPoint. Only these local copies are
		// flattened, to measure horizontal travel time.
		startPos.y = 0f;
		endPos.y = 0f;
		velocity.y = 0f;
		float horizontalSpeed = velocity.magnitude;
		if ((double)horizontalSpeed <= 0.01)
		{
			FDebug.Log("throw speed is too small!");
			return;
		}
		if (bFadeOut)
		{
			// For example, a horizontal distance of 20 at horizontal speed 10 gives 2 s, plus 1 s
			// for the fade, which is 3 s. After the 5 s cap this gives 60 vertices.
			this.drawDuration = Vector3.Distance(startPos, endPos) / horizontalSpeed + 1f;
		}
		else
		{
			this.drawDuration = Vector3.Distance(startPos, endPos) / horizontalSpeed;
		}
		if (this.drawDuration > 5f)
		{
			FDebug.Log("this.drawDuration is too big, duration=" + this.drawDuration);
			this.drawDuration = 5f;
		}
		int vertexCount = (int)(this.drawDuration / 0.05f);
		this.lineRenderer.SetVertexCount(vertexCount);
		this.lineRenderer.SetColors(Color.white, Color.white);
		for (int i = 0; i < vertexCount; i++)
		{
			this.lineRenderer.SetPosition(i, this.CalcuPoint(i * 0.05f));
		}
	}

	public void HideLine()
	{
		if (this.lineRenderer)
		{
			this.lineRenderer.enabled = false;
		}
	}

	private Vector3 CalcuPoint(float elapsedTime)
	{
		Vector3 result = this.startPoint + this.velocity * elapsedTime;
		// p = p0 + v·t + ½·g·t², with gravity taken from the physics settings.
		result += 0.5f * Physics.gravity * elapsedTime * elapsedTime;
		return result;
	}
}
