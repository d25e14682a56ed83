/*
 * Animates a four-part hit marker. OnHitTarget only records the hit time. Each frame, Update calls
 * Enlarge while within ResetTime of that time and Shrink otherwise. Both move curEnlargeDistance
 * and curEnlargeAlpha toward their limits. ApplyEnlargeEffect places the parts on diagonals and
 * copies the alpha to this object's UIWidget, using the child transforms that Start looks up
 * without checks.
 */
using UnityEngine;

public class FCrosshairHitShow : MonoBehaviour 
{
	
	protected Transform dlPart;
	protected Transform drPart;
	protected Transform ulPart;
	protected Transform urPart;
	
	protected float curEnlargeDistance;
	protected float curEnlargeAlpha;

	public float ResetTime = 0.2f;
	public float EnlargeSpeed = 100.0f;
	public float ShrinkSpeed = 100.0f;
	public float enlargeDistance = 30.0f;
	public float originalDistance = 20.0f;
	
	/// <summary>
	/// Starts ten seconds in the past, so Time.time is never below lastHitTime + ResetTime before
	/// the first hit and no enlarge runs at startup.
	/// </summary>
	protected float lastHitTime = -10;
	
	// Use this for initialization
	void Start () 
	{
		dlPart = transform.Find("DLHit");
		drPart = transform.Find("DRHit");
		ulPart = transform.Find("ULHit");
		urPart = transform.Find("URHit");
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		if(!this.gameObject.activeSelf)
		{
			return;
		}
		if(Time.time < lastHitTime + ResetTime)
		{
			Enlarge(Time.deltaTime);
		}
		else
		{
			Shrink(Time.deltaTime);
		}
	}
	
	public void OnHitTarget(FPawn OwnerPawn, DamageType damageType, bool isHeadShoot)
	{
		lastHitTime = Time.time;
	}
	
	protected void Enlarge(float deltaTime)
	{	
		if(curEnlargeAlpha < 1)
		{
			// Alpha jumps to at least 0.5 at once, then rises 10 per second; at 0.016 s frames it
			// goes 0.5, 0.66, 0.82, 0.98, then clamps to 1.
			if(curEnlargeAlpha < 0.5f)
			{
				curEnlargeAlpha = 0.5f;
			}
			curEnlargeAlpha += deltaTime * 10;
			if(curEnlargeAlpha > 1)
			{
				curEnlargeAlpha = 1;
			}
		}

		// With the default EnlargeSpeed 100 and enlargeDistance 30, a full enlarge takes 0.3 s,
		// but ResetTime 0.2 s stops a single hit at an offset of about 20. The layout is only
		// reapplied while the offset is changing.
		if ( curEnlargeDistance < enlargeDistance )
		{
			curEnlargeDistance += deltaTime * EnlargeSpeed;
			if ( curEnlargeDistance > enlargeDistance )
			{
				curEnlargeDistance = enlargeDistance;
			}
			ApplyEnlargeEffect();
		}

	}
	
	protected void Shrink(float deltaTime)
	{
		// Alpha falls 10 per second, and once it passes below 0.5 it is set straight to 0, so the
		// marker goes from half visible to hidden in one step.
		if(curEnlargeAlpha > 0.5f)
		{
			curEnlargeAlpha -= deltaTime * 10;
			if(curEnlargeAlpha < 0.5f)
			{
				curEnlargeAlpha = 0 ;
			}
		}

		if ( curEnlargeDistance > 0 )
		{
			curEnlargeDistance -= deltaTime * ShrinkSpeed;
			if ( curEnlargeDistance < 0 )
			{
				curEnlargeDistance = 0;
			}
			ApplyEnlargeEffect();
		}
	}

	private void ApplyEnlargeEffect()
	{
		// 0.707 is about 1/√2, so each part sits (originalDistance + offset) units from the
		// centre; with 20 and 10 that is about 30 units along its diagonal.
		dlPart.localPosition = new Vector3( -0.707f , -0.707f , 0) * (originalDistance + curEnlargeDistance);
		drPart.localPosition = new Vector3( -0.707f , 0.707f , 0) * (originalDistance + curEnlargeDistance);
		ulPart.localPosition = new Vector3( 0.707f , -0.707f , 0) * (originalDistance + curEnlargeDistance);
		urPart.localPosition = new Vector3( 0.707f , 0.707f , 0) * (originalDistance + curEnlargeDistance);
		
		UIWidget dl_widget = GetComponent<UIWidget>();
		if(dl_widget != null)
		{
			dl_widget.alpha = curEnlargeAlpha;
		}
	}
}
