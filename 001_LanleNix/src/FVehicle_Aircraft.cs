/*
 * Adds aircraft behaviour to a vehicle. Passengers are hidden while aboard and rope down one by
 * one when unloading, and death turns into a scripted crash. Died stores the start time in
 * dropStartTimer, which switches LateUpdate from the normal vehicle update to moving the wreck
 * toward the nearest drop point. Drop ends the fall on timeout, on reaching the point's height or
 * on touching the floor layer, and swaps in the crushed mesh. ShowPassenger keeps a per-instance
 * visibility record that boarding, unloading and death all update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class FVehicle_Aircraft : FVehicle {
	
	public float maxDropTime;

    public GameObject[] hideOnDroped;// 坠毁后需要隐藏的物体
	

	public GameObject dropSmokeEffect;// 飞机侧翻后喷出的浓烟
	
	protected float dropStartTimer = 0;// 降落计时器
	
	protected Vector3  dropVector;// 降落点
	
	protected Vector3 dropDirect; // 降落方向
	
	public float dropSpeed = 0.02f; // 初始降落速度
	
	private WaitForSeconds waitFor05 = new WaitForSeconds(0.5f);
	
	/// <summary>
	/// Maps a passenger GameObject instance ID to the last visibility set here: 1 shown, 0 hidden.
	/// </summary>
	private Dictionary<int, int> gameobjectDict = new Dictionary<int, int>();

    public override bool PassengerEnter(FController target)
    {
        var ret = base.PassengerEnter(target);
        if (ret)
        {
            // Boarded passengers stay hidden until they rope down or the aircraft dies.
            ShowPassenger(target, false);
        }
        return ret;
    }

    public override bool ReverseSite()
    {
        return true;
    }

    private void ShowPassenger(FController passenger, bool isShow)
    {
        if (null != passenger)
        {
            var ownerId = passenger.gameObject.GetInstanceID();
            // Hiding a passenger already recorded as hidden is logged, but the pawn and renderers
            // below are still switched off.
            if (!isShow && gameobjectDict.ContainsKey(ownerId) && 0 == gameobjectDict[ownerId])
            {
                FFileLogger.Log(passenger.gameObject.name + "ShowPassenger error!");
            }
            else
            {
                var showInfo = (isShow ? 1 : 0);
                if (gameobjectDict.ContainsKey(ownerId))
                {
                    gameobjectDict[ownerId] = showInfo;
                }
                else
                {
                    gameobjectDict.Add(ownerId, showInfo);
                }
            }
        }
        if (null != passenger)
        {
            if (null != passenger.MyPawn)
            {
                passenger.MyPawn.IsVisible = isShow;
            }
            // Toggles every child MeshRenderer, so anything attached to the passenger is hidden or
            // shown with it.
            var meshes = passenger.gameObject.GetComponentsInChildren<MeshRenderer>();
            if (meshes != null)
            {
                for (var i = 0; i < meshes.Length; ++i)
                    meshes[i].enabled = isShow;
            }
        }
    }

    /// <summary>
    /// Shows the passenger, activates that seat's child named Rope and sets its animator flag.
    /// After half a second it clears playerPassenger if it is this passenger, tells the passenger
    /// to leave and empties the seat.
    /// </summary>
    IEnumerator NotifyLeaveVehicle(bool left, int seatId)
    {
        var seatInfo = left ? leftSeats : rightSeats;
        ShowPassenger(seatInfo[seatId].passenger,true);
        Transform rope = seatInfo[seatId].seatPositon.transform.FindChild("Rope");
        rope.gameObject.SetActive(true);
        rope.GetComponent<Animator>().SetBool("IsRopeDown", true);
        yield return waitFor05;
        // The seat is checked again after the wait because Died can clear seats in the meantime.
        if (seatInfo[seatId].passenger)
        {
            if (seatInfo[seatId].passenger == playerPassenger)
            {
                playerPassenger = null;
            }
            seatInfo[seatId].passenger.NotifyStartLeaveVehicle(getOffDuration, (int)vehicleType);
            seatInfo[seatId].passenger = null;
        }

        yield return null;
    }

    /// <summary>
    /// Unloads left seats, then right seats, starting each occupied seat's exit one second after
    /// the previous one; four occupied seats start at 0, 1, 2 and 3 seconds.
    /// </summary>
    IEnumerator ReallyGetOff()
    {
        for (int i = 0;i < leftSeats.Length;i ++)
        {
            if (leftSeats[i].passenger != null)
            {
                StartCoroutine(NotifyLeaveVehicle(true, i));
                yield return new WaitForSeconds(1f);
            }
        }

        for (int i = 0; i < rightSeats.Length; i++)
        {
            if (rightSeats[i].passenger != null)
            {
                StartCoroutine(NotifyLeaveVehicle(false, i));
                yield return new WaitForSeconds(1f);
            }
        }

        yield return null;
    }

    protected override void RemoveNextPassenger()
    {
        StartCoroutine("ReallyGetOff");
        // Ropes are hidden three seconds after unloading starts, whatever the number of occupied
        // seats.
        Invoke("DelayHideRope", 3f);
    }

    /// <summary>
    /// Deactivates the Rope child of every seat and expects each seat position to have one.
    /// </summary>
    void DelayHideRope()
    {
        for (int i = 0; i < leftSeats.Length;i ++ )
        {
            Transform rope = leftSeats[i].seatPositon.transform.FindChild("Rope");//延迟隐藏绳索
            rope.gameObject.SetActive(false);
        }
        for (int i = 0; i < rightSeats.Length; i++)
        {
            Transform rope = rightSeats[i].seatPositon.transform.FindChild("Rope");//延迟隐藏绳索
            rope.gameObject.SetActive(false);
        }
    }

	public override void Died(DamageType damageType, bool bServerNotifyDied = false)
	{

		// 防止不同来源的brokenShipModel::diedCheck接发出的SenderMessage(ModelOnDisappear要求)重复执行Died操作发生错误
		if(isDead)
			return;
		isDead = true;
		
		// Sends OnDied to this object's components with the parent object as the argument; a
		// missing receiver is not an error.
		gameObject.SendMessage("OnDied", transform.parent.gameObject, SendMessageOptions.DontRequireReceiver);
		
		DoOnDiedCallBack();

		// Passengers are made visible and killed with the same damage type before their seats are
		// cleared, so no one stays inside the falling wreck.
		for(int i = 0 ; i < leftSeats.Length ; i ++)
		{
			if(leftSeats[i].passenger != null)
			{
                ShowPassenger(leftSeats[i].passenger, true);
			    leftSeats[i].passenger.MyAnimator.applyRootMotion = false;
			    leftSeats[i].passenger.MyPawn.Died(damageType, false);
			}
			leftSeats[i].passenger = null;
			
		}
		for(int i = 0 ; i < rightSeats.Length ; i ++)
		{
			if(rightSeats[i].passenger != null)
			{
				ShowPassenger(rightSeats[i].passenger, true);
				rightSeats[i].passenger.MyAnimator.applyRootMotion = false;
				rightSeats[i].passenger.MyPawn.Died(damageType, false);
			}
			rightSeats[i].passenger = null;
		}

		// A nonzero timer puts LateUpdate into the falling state.
		dropStartTimer = Time.time;
		
		FAutoRotate trollingMotor = gameObject.GetComponent<FAutoRotate>();
		trollingMotor.enabled = true;
		
		var zRotate = gameObject.GetComponent<FZAxisRotation>();
		if (zRotate != null)
			zRotate.enabled = false;
		
		if (dropSmokeEffect != null)
		{
			dropSmokeEffect.SetActive(true);
		}
		
		// Without a drop point, dropVector keeps its previous value, which is the zero vector
		// until it is first set.
		FDropPoint dropPnt = getNearestDropPoint();
		if (dropPnt != null)
		{
			dropVector = dropPnt.GetPosition();
		}
		
		// The fall direction is fixed here; Droping moves along it every frame.
		dropDirect = (dropVector - transform.position).normalized;
		
		FHealthBar hb = GetComponent<FHealthBar>();
		if (hb != null)
			hb.DeSpwanBloodBar();

		if (null != myAnimator && bCloseAnimatorOnDied)
		{
			myAnimator.enabled = false;
		}
		//死亡一定时间后消失
		if (!IsHummanControlled() && deadBodyExitsTime >= 0)
			Destroy(transform.gameObject, deadBodyExitsTime);
		
		if(gameManager != null)
		{
			gameManager.Killed(killer, this, damageType);
		}

		FTaskManager.NotifyKillOf(new FTaskTargetVehicle{obj=this});
		
		Health = 0;
		
		isDead = true;
		
		PlayDiedSound();
	}


	protected override void LateUpdate()
	{
		// While falling, the base vehicle update is skipped. Drop resets the timer, which hands
		// control back to the base update.
		if (dropStartTimer > 0)
		{

			// After maxDropTime seconds the crash is forced even if the drop point has not been
			// reached.
			if (Time.time - dropStartTimer > maxDropTime)
			{
				Drop();
			}
			else
			{
				Droping();
			}
		}
		else
		{
			base.LateUpdate();
		}
	}

    void UpdateVehicleAppearance(float speed)
    {
    }
	
	void Droping()
	{
		
		// Falling continues while the aircraft is at least one unit above the drop point.
		if ((transform.position - dropVector).y >= 1)
		{
			FDebug.Log("/////// Droping");
			transform.position = transform.position + dropDirect * dropSpeed;
			
			// Speed grows by a factor of (1 + deltaTime) each frame, about 2.7 times per second;
			// at 60 fps, 0.02 rises to about 0.054 after one second. The step is applied per
			// frame, so distance travelled also depends on frame rate.
			dropSpeed = dropSpeed + dropSpeed * Time.deltaTime;
			
			
		}
		else
		{
			Drop();
		}
		
	}
	
	/// <summary>
	/// Any collision with an object on the Floor layer calls Drop.
	/// </summary>
	protected virtual void OnCollisionEnter(Collision c)
	{
		if (c.gameObject.layer == LayerMask.NameToLayer("Floor"))
		{
			Drop();
		}
		
	}
	
	/// <summary>
	/// Ends the crash. It clears the fall timer, stops the rotation and shows the explosion. It
	/// also shakes the main player's camera when the player is within VibrateCameraRange and swaps
	/// the intact mesh for the crushed one.
	/// </summary>
	private void Drop()
	{

		StopEngine();
		
		dropStartTimer = 0;
		
		FAutoRotate trollingMotor = gameObject.GetComponent<FAutoRotate>();
		trollingMotor.enabled = false;
		
		if (explosionEffect != null)
		{						
			explosionEffect.transform.eulerAngles = new Vector3(0, 1, 0);
			explosionEffect.SetActive(true);
		}

		FPlayerController mainPlayer = FPlayerController.Instance;
		if (null != mainPlayer)
		{
			if((mainPlayer.transform.position - transform.position).magnitude <= VibrateCameraRange)
			{
				mainPlayer.ViberateCamera(MaxVibrateCameraPitch, MinVibrateCameraPitch, VibrateCameraFrequency, VibrateCamaerFadeFactor, VibrateCameraRange);
			}
		}
				
		if (null != vehicleMesh)
		{
			vehicleMesh.SetActive(false);
		}
		
		if (null != crushedMesh)
		{
			crushedMesh.SetActive(true);
		}

        if (hideOnDroped != null && hideOnDroped.Length  > 0)
        {
            for (var i = 0; i < hideOnDroped.Length; ++i)
            {
                if(null != hideOnDroped[i])
                    hideOnDroped[i].SetActive(false);
            }
        }
		PlaySound(10);
	}
	
	/// <summary>
	/// Scans every FDropPoint under the current task level. Returns null when the level is not an
	/// FTaskLevel or no point is closer than 65535 units.
	/// </summary>
	private FDropPoint getNearestDropPoint()
	{
		FTaskLevel tlevel = FGameManager.Instance.GameLevel as FTaskLevel;
		if (tlevel == null) return null;
		
		var points = tlevel.GetComponentsInChildren<FDropPoint>();
		
		if (points != null)
		{
			float nearestDis = 65535;
			FDropPoint nearestPoint = null;
			for (int i = 0, end = points.Length; i < end; i++)
			{
				FDropPoint point = points[i];
				if (point != null)
				{
					var dis = (point.transform.position - transform.position).magnitude;
					if (dis < nearestDis)
					{
						nearestDis = dis;
						nearestPoint = point;
					}
				}
			}
			return nearestPoint;
		}
		
		return null;
	}


    /// <summary>
    /// Undoes the crash-time changes to rotation and smoke before the base respawn logic runs.
    /// </summary>
    protected override void OnSpawned()
    { 
		var zRotate = gameObject.GetComponent<FZAxisRotation>();
		if (zRotate != null)
			zRotate.enabled = true;

		if (dropSmokeEffect != null)
		{
			dropSmokeEffect.SetActive(false);
		}
        base.OnSpawned();
    }
	
}
