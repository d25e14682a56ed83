/*
 * Pooled floating damage number. SetDamageNumber starts a show: it sets text and colour, switches
 * to the critical parameters for crit types, and converts the hit point through the main camera
 * and the UICamera into a start position with a drift direction. LateUpdate then moves the label
 * along a parabola, scales it and fades it by real elapsed time. Once duration passes, InShowing
 * turns false and returns the object to the pool. When the free-move PVP setting asks for side
 * display, the number starts at a fixed screen point and FreeMovePVPDamageNumberUpdate animates it
 * instead.
 */
using UnityEngine;
using System;

public class FDamageNumber : MonoBehaviour 
{
	
	public float upSpeed = 800;
	public float horizonSpeed = 400;
	public float duration = 1.0f;
	public float upPhaseRate = 0.25f;
	public float initScale = 1.0f;
	public float maxScale = 1.5f;
	public float endScale = 1.0f;
    public float criticalUpSpeed = 800;
    public float criticalHorizonSpeed = 400;
    public float criticalDuration = 1.0f;
    public float criticalUpPhaseRate = 0.25f;
    public float criticalInitScale = 1.2f;
    public float criticalMaxScale = 1.8f;
    public float criticalEndScale = 1.2f;
	

	private float startTime = 0;
	
	private Vector3 oringialPosition;
	private DamageNumberFlyDir flyDir;
	private UILabel numberLable;
	private Vector3 originalLocalScale;
	/// <summary>
	/// Holds the inspector horizonSpeed from Awake, because horizonSpeed itself is redrawn on every
	/// show.
	/// </summary>
	private float baseHorizonSpeed;
	private bool inShowing = false;
	public bool InShowing
	{
		get
		{
			return inShowing;
		}
		set
		{
			// Only real transitions act. Setting false despawns to the pool; setting true records
			// Time.time, which SetDamageNumber then overwrites with RealTime.time.
			if (inShowing == value)
				return;
			
			inShowing = value;
			if(value == true )
			{
				startTime = Time.time;
			}
			
			if(inShowing == false)
			{
				FPoolUtils.Despawn(gameObject, EPoolType.Default);
			}
		}
	}

	UnityEngine.Camera mainCamera = null;
	protected bool bGameEnd = false;
	
	void Awake()
	{
		numberLable = transform.GetComponentInChildren<UILabel>();
		baseHorizonSpeed = horizonSpeed;
	}

    void OnSpawned()
    {
        startTime = 0;
        flyDir = DamageNumberFlyDir.NUMBER_FLY_DIR_RANDOM;
        inShowing = false;
        bGameEnd = false;

        gameObject.transform.localScale = Vector3.one;
    }
	void LateUpdate()
	{
		if(bGameEnd)
			return;

        if (InShowing == false)
			return;

        // On the frame it expires, the object is despawned but the rest of this method still runs
        // once.
        if (InShowing && RealTime.time > startTime + duration)
        {
            InShowing = false;
        }

        if (IsSideDisplayDamageNumber() == true)
        {
            FreeMovePVPDamageNumberUpdate();
            return;
        }

		// With duration 1 and upPhaseRate 0.25, the rise stage lasts 0 to 0.25 s, the fade stage
		// 0.25 to 0.75 s, and afterwards the label is fully transparent.
		float pastTime = RealTime.time - startTime;
		DamageNumberStage stage ;
		if (pastTime < duration * upPhaseRate)
		{
			stage = DamageNumberStage.DAMAGE_NUMBER_STAGE_RISE;
		}
		else if (pastTime < duration * ( 0.5f + upPhaseRate))
		{
			stage = DamageNumberStage.DAMAGE_NUMBER_STAGE_DISAPEAR;
		}
		else
		{
			stage = DamageNumberStage.DAMAGE_NUMBER_STAGE_NONE;
		}
		
		float timeFactor = pastTime - duration / 2;
		switch (stage)
		{
		case DamageNumberStage.DAMAGE_NUMBER_STAGE_RISE:
			// Maps 0..duration*upPhaseRate onto timeFactor -duration/2..0, climbing to the
			// parabola's apex. For example, with duration 1, rate 0.25 and pastTime 0.125:
			// timeFactor = 0.125*0.5/0.25 - 0.5 = -0.25, and scale = 1.5 + (1 - 1.5)*0.25/0.5 =
			// 1.25.
			timeFactor = pastTime * 0.5f / upPhaseRate - duration / 2;
			transform.position = oringialPosition + CalcuNewFlyDelta(timeFactor, upSpeed, horizonSpeed);
			transform.localScale = originalLocalScale * (maxScale + (initScale - maxScale) * Mathf.Abs(timeFactor) / (duration * 0.5f)) ;
		break;
		case DamageNumberStage.DAMAGE_NUMBER_STAGE_STAY:
		break;
		case DamageNumberStage.DAMAGE_NUMBER_STAGE_DISAPEAR:
			// Makes timeFactor equal pastTime - duration*upPhaseRate, which is 0 at the stage
			// start and 0.5*duration at its end, so the number descends from the apex and its
			// scale reaches endScale exactly.
			timeFactor += duration * (0.5f - upPhaseRate);
			transform.position = oringialPosition + CalcuNewFlyDelta(timeFactor, upSpeed, horizonSpeed);
			transform.localScale = originalLocalScale * (maxScale + (endScale - maxScale) * Mathf.Abs(timeFactor) / (duration * 0.5f)) ;
		break;
		case DamageNumberStage.DAMAGE_NUMBER_STAGE_NONE:
		break;
		}
		
		if(stage == DamageNumberStage.DAMAGE_NUMBER_STAGE_DISAPEAR)
		{
			// With duration 1, alpha falls from 1 to 0.5 across this stage, and the next branch
			// then sets it to 0.
			numberLable.alpha = Mathf.Max(0, 1 - timeFactor / duration);
		}
		else if (stage == DamageNumberStage.DAMAGE_NUMBER_STAGE_NONE)
		{
			numberLable.alpha = 0;
		}
	}

    public void FreeMovePVPDamageNumberUpdate()
    {
        float pastTime = RealTime.time - startTime;
        // timeFactor counts down from duration. Position changes only during the first 75% of the
        // time, and fading starts halfway through.
        float timeFactor = duration - pastTime;
        if (pastTime < duration * 0.75f)
        {
            transform.position = oringialPosition + CalcuNewFlyDelta(timeFactor, upSpeed, horizonSpeed);
        }

        if (pastTime > duration * 0.5f)
        {
            numberLable.alpha = Mathf.Max(0, 1 - pastTime / duration);
        }
        else if (pastTime > duration)
        {
            numberLable.alpha = 0;
        }
    }

    public bool IsSideDisplayDamageNumber()
    {
        bool bResult = false;
        if (FGlobalMiscData.Instance.IsFreeMovePVP() == false)
        {
            return bResult;
        }

        object value = FGlobalMiscData.Instance.GetUserSvrData(EFreeMovePVPUserSvrData.FREE_MOVE_PVP_USER_SETTING.ToString(), EFreeMovePVPSettingType.DAMAGE_NUMBER_TYPE);
        // Setting values above UP select side display; a missing value keeps the normal display.
        if (value != null && (int)value > (int)EFreeMovePVPDamageNumberType.UP)
        {
            bResult = true;
        }

        return bResult;
    }

    public Vector3 CalcuNewFlyDelta(float timeFactor, float newUpSpeed, float newHorizonSpeed)
    {
        // Vertical offset is -timeFactor² * upSpeed and horizontal offset is linear, so the apex
        // is at timeFactor 0. LEFT mirrors the horizontal offset; NONE removes it and keeps 80% of
        // the height.
        float upDelta = timeFactor * timeFactor * newUpSpeed * (-1);
        float heriozonDelta = timeFactor * newHorizonSpeed;
        if (flyDir == DamageNumberFlyDir.NUMBER_FLY_DIR_LEFT)
        {
            heriozonDelta *= -1;
        }
        else if (flyDir == DamageNumberFlyDir.NUMBER_FLY_DIR_NONE)
        {
            heriozonDelta *= 0;
            upDelta *= 0.8f;
        }

        Vector3 newPosition = new Vector3(heriozonDelta, upDelta, 0);

        return newPosition;
    }

	public void SetDamageNumber(int number, Vector3 damagePos, DamageNumberType numberType, Color numberColor)
	{
		InShowing = true;
		originalLocalScale = transform.localScale;
		startTime = RealTime.time;
		if(numberLable != null)
		{
            numberLable.text = number.ToString();
            numberLable.color = numberColor;

            if ((numberType == DamageNumberType.TEXT_CRITSHOT) || (numberType == DamageNumberType.TEXT_EXCRITSHOT))
            {
                // These assignments replace the normal values in the fields of this instance.
                upSpeed = criticalUpSpeed;
                baseHorizonSpeed = criticalHorizonSpeed;
                duration = criticalDuration;
                upPhaseRate = criticalUpPhaseRate;
                initScale = criticalInitScale;
                maxScale = criticalMaxScale;
                endScale = criticalEndScale;
            }
		}
		else
		{
			FDebug.Log("lable is null!");
		}
		
		if(mainCamera == null)
		{
			mainCamera = UnityEngine.Camera.main;
		}
		
		if(mainCamera == null)
		{
			FDebug.LogError(this + "\'s mainCamera is null!");
			return;
		}

		Vector3 viewPos = mainCamera.WorldToScreenPoint(damagePos);
		// Hits on the left half of the screen drift left and the rest drift right.
		flyDir = CalcuNumberFlyDir(viewPos);

        if (IsSideDisplayDamageNumber() == true)
        {
            viewPos = new Vector3(Screen.width * 0.37f, Screen.height * 0.72f, 0);
            flyDir = DamageNumberFlyDir.NUMBER_FLY_DIR_NONE;
        }

        // Requires a GameObject named UICamera with a Camera. Only x and y are taken, so the label
        // keeps its own z depth.
        GameObject goUICam = UnityEngine.GameObject.Find("UICamera").gameObject;
        UnityEngine.Camera cameraUI = goUICam.GetComponent<UnityEngine.Camera>();
        viewPos = cameraUI.ScreenToWorldPoint(viewPos);

		Vector3 newpos = transform.position;
		newpos.x = viewPos.x;
		newpos.y = viewPos.y;
		transform.position = newpos;
		
		if(flyDir == DamageNumberFlyDir.NUMBER_FLY_DIR_RANDOM)
		{
			flyDir = DamageNumberFlyDir.NUMBER_FLY_DIR_LEFT + UnityEngine.Random.Range(0, 2);
		}
		
		// Horizontal speed is drawn again from the base value on every show.
		horizonSpeed = UnityEngine.Random.Range(baseHorizonSpeed / 3, baseHorizonSpeed);

        if (IsSideDisplayDamageNumber() == true)
        {
            oringialPosition = newpos;
        }
        else
        {
            // The origin is set at the apex: subtracting the offset at timeFactor -duration/2
            // makes the first rise frame land on the hit point. With duration 1 and upSpeed 800,
            // that offset's y is -0.25*800 = -200, so the apex sits 200 units above.
            oringialPosition = newpos - (CalcuNewFlyDelta(0 - duration / 2, upSpeed, horizonSpeed));
        }
	}
	
	private DamageNumberFlyDir CalcuNumberFlyDir(Vector3 newpos)
	{
		// Screen.width / 2 is integer division, and a point exactly at the centre counts as left.
		if(newpos.x <= Screen.width / 2)
		{
			return DamageNumberFlyDir.NUMBER_FLY_DIR_LEFT;
		}
		else
		{
			return DamageNumberFlyDir.NUMBER_FLY_DIR_RIGHT;
		}
	}
		
	public void OnGameEnd(bool bPlayerWin)
	{
		// bGameEnd is set first so LateUpdate stops; InShowing = false despawns only if the number
		// was showing.
		bGameEnd = true;
		InShowing = false;
	}
	
}
