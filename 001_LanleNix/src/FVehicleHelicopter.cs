/*
 * Runs a helicopter that hides passengers while they ride, lowers a rope at each occupied seat to
 * let them off one by one, and on death spins and falls toward a drop point before it explodes.
 * Died kills every seated passenger and records the fall's start time and direction. LateUpdate
 * then moves the hull each frame through Droping until Drop runs, on reaching the drop height, on
 * the time limit or on touching the floor. Drop sets dropStartTimer back to zero, which returns
 * LateUpdate to the base vehicle.
 */
using System.Collections.Generic;

using System.Collections;
using UnityEngine;
using UnityEngine.UI;  //引入UI命名空间

/// <summary>
/// 直升机
/// </summary>
public class FVehicleHelicopter:FVehicle
{
    /// <summary>
    /// Target of the crash fall; when it is null, Died keeps whatever dropVector already holds.
    /// </summary>
    public FDropPoint dropPoint;
    /// <summary>
    /// Seconds after death after which LateUpdate forces Drop even if the hull is still above the
    /// drop height.
    /// </summary>
    public float maxDropTime;
    /// <summary>
    /// Objects deactivated once the wreck lands.
    /// </summary>
    public GameObject[] hideOnDroped;

    /// <summary>
    /// Time.time at death; any value above zero means the fall is in progress, and Drop sets it
    /// back to zero.
    /// </summary>
    protected float dropStartTimer;
    protected Vector3 dropVector;
    protected Vector3 dropDirect;
    /// <summary>
    /// Distance moved per frame while falling; Droping multiplies it by (1 + deltaTime) each frame,
    /// so at 60 fps 0.02 becomes about 0.0203 after one frame and the fall speeds up.
    /// </summary>
    public float dropSpeed = 0.02f;

    /// <summary>
    /// Cached waits reused by the coroutines instead of allocating a new one on each yield.
    /// </summary>
    private WaitForSeconds waitFor01 = new WaitForSeconds(0.1f);
    private WaitForSeconds waitFor05 = new WaitForSeconds(0.5f);

    public override bool PassengerEnter(FController target)
    {
        if (base.PassengerEnter(target))
        {
            // Boarding passes false, which hides the passenger's pawn, meshes and weapon while
            // seated.
            this.StartCoroutine(ShowPassenger(target, false));
            return true;
        }

        return false;
    }
    /// <summary>
    /// Always reports true for this vehicle, replacing the base result.
    /// </summary>
    public override bool ReverseSite()
    {
        return true;
    }

   

    /// <summary>
    /// Sets the passenger's pawn visibility and every child MeshRenderer, then waits in 0.1 s steps
    /// until the weapon manager has a current weapon, so that weapon can be shown or hidden as
    /// well.
    /// </summary>
    private IEnumerator ShowPassenger(FController passenger ,bool isShow) 
    {
        if(null != passenger)
        {
            if(null != passenger.MyPawn)
            {
                passenger.MyPawn.IsVisible = isShow;
            }

            MeshRenderer[] meshRenders = passenger.gameObject.GetComponentsInChildren<MeshRenderer>();
            if (null != meshRenders)
            {
                for (int i = 0; i < meshRenders.Length; ++i)
                {
                    meshRenders[i].enabled = isShow;
                }
            }
        }


        if (null != passenger.MyWeaponManager)
        {
            while (null == passenger.MyWeaponManager.currentWeapon)
            {
                yield return waitFor01;
            }
            passenger.MyWeaponManager.currentWeapon.SetWeaponVisible(isShow);
        }

        yield return null;
    }

    /// <summary>
    /// Unloads one seat: it shows the passenger again, activates the seat's Rope child and starts
    /// its lowering animation, then after 0.5 s clears the seat and tells the passenger to start
    /// leaving over getOffDuration. The seat is checked again after the wait because Died may have
    /// emptied it meanwhile.
    /// </summary>
    private IEnumerator NotifyLeaveVehicle(bool left,int seatId)
    {
        SeatInfo[] seatInfo = left ? this.leftSeats : this.rightSeats;
        StartCoroutine(ShowPassenger(seatInfo[seatId].passenger, true));

        Transform rope = seatInfo[seatId].seatPositon.transform.FindChild("Rope");
        rope.gameObject.SetActive(true);        
        rope.GetComponent<Animator>().SetBool("IsRopeDown", true);

        yield return waitFor05;


        if(seatInfo[seatId].passenger)
        {
            if (seatInfo[seatId].passenger == playerPassenger)
            {
                playerPassenger = null;
            }
            seatInfo[seatId].passenger.NotifyStartLeaveVehicle(this.getOffDuration, (int)vehicleType);
            seatInfo[seatId].passenger = null;
        }
        yield return null;
    }

    /// <summary>
    /// Unloads left seats first, then right seats, starting one rope drop per occupied seat and
    /// waiting 1 s between them; empty seats add no delay.
    /// </summary>
    private IEnumerator ReallyGetOff()
    {
        for (int i = 0; i < leftSeats.Length; ++i)
        {
            if (leftSeats[i].passenger != null)
            {
                StartCoroutine(NotifyLeaveVehicle(true, i));
                yield return new WaitForSeconds(1);
            }
        }

        for (int i = 0; i < rightSeats.Length; ++i)
        {
            if (rightSeats[i].passenger != null)
            {
                StartCoroutine(NotifyLeaveVehicle(false, i));
                yield return new WaitForSeconds(1);
            }
        }
        yield return null;
    }


    protected override void RemoveNextPassenger()
    {
        // DelayHideRope fires a fixed 3 s after this call and does not wait for ReallyGetOff to
        // finish.
        this.StartCoroutine("ReallyGetOff");
        this.Invoke("DelayHideRope", 3f);
    }

    /// <summary>
    /// Deactivates the Rope child on every seat, occupied or not.
    /// </summary>
    private void DelayHideRope()
    {
        for (int i = 0;i< leftSeats.Length;i++)
        {
            Transform rope = leftSeats[i].seatPositon.transform.FindChild("Rope");
            rope.gameObject.SetActive(false);
        }

        for (int i = 0; i < rightSeats.Length; i++)
        {
            Transform rope = rightSeats[i].seatPositon.transform.FindChild("Rope");
            rope.gameObject.SetActive(false);
        }
    }

    public override void Died(DamageType damageType, bool bServerNotifyDied = false)
    {
        // The guard stops a repeated death notice from killing passengers again or restarting the
        // fall.
        if (isDead)
        {
            return;
        }

        isDead = true;

        // Receivers of OnDied get the parent object, and no receiver is required.
        gameObject.SendMessage("OnDied", transform.parent.gameObject, SendMessageOptions.DontRequireReceiver);

        this.DoOnDiedCallBack();

        // Each seated passenger is handed back to navigation (agent on, root motion off),
        // despawned and killed with the same damage type; every seat is cleared either way.
        for (int i = 0; i < leftSeats.Length;++i)
        {
            if (leftSeats[i].passenger != null) 
            {
                leftSeats[i].passenger.myNavMeshAgent.enabled = true;
                leftSeats[i].passenger.MyAnimator.applyRootMotion = false;
                leftSeats[i].passenger.MyPawn.OnDespawned();
                leftSeats[i].passenger.MyPawn.Died(damageType);
            }
            leftSeats[i].passenger = null;
        }

        for (int i = 0; i < rightSeats.Length; ++i)
        {
            if (rightSeats[i].passenger != null)
            {
                rightSeats[i].passenger.myNavMeshAgent.enabled = true;
                rightSeats[i].passenger.MyAnimator.applyRootMotion = false;
                rightSeats[i].passenger.MyPawn.OnDespawned();
                rightSeats[i].passenger.MyPawn.Died(damageType);
            }
            rightSeats[i].passenger = null;
        }
       
	

        // Starting the timer switches LateUpdate to the fall, and FAutoRotate spins the hull until
        // Drop disables it.
        this.dropStartTimer = Time.time;
        FAutoRotate rotate = gameObject.GetComponent<FAutoRotate>();
        rotate.enabled = true;

        if (dropPoint != null)
        {
            dropVector = this.dropPoint.GetPosition();
        }
        // Unit direction from the current position toward the drop point, kept for the whole fall.
        dropDirect = (dropVector - this.transform.position).normalized;

        FHealthBar bar = GetComponent<FHealthBar>();
        if (bar != null)
        {
            bar.DeSpwanBloodBar();
        }

        if (myAnimator != null && bCloseAnimatorOnDied)
        {
            myAnimator.enabled = false;
        }

        // Wrecks that are not human-controlled are destroyed after deadBodyExitsTime seconds; a
        // negative value keeps them.
        if (!IsHummanControlled() && deadBodyExitsTime >= 0)
        {
            Destroy(this.transform.gameObject, deadBodyExitsTime);
        }

        if(gameManager != null)
        {
            gameManager.Killed(killer, this, damageType);
        }

        // Reports the kill to the task system with this vehicle as the target.
        FTaskManager.NotifyKillOf(new FTaskTargetVehicle()
        {
            obj = this
        });


        Health = 0;
        this.isDead = true;

        this.PlayDiedSound();
    }

    /// <summary>
    /// While dropStartTimer is set, the fall replaces the base per-frame behaviour, and after
    /// maxDropTime seconds Drop ends it.
    /// </summary>
    protected override void LateUpdate()
    {
        if (dropStartTimer > 0)
        {
            if ((Time.time - dropStartTimer) > maxDropTime)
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

    /// <summary>
    /// Keeps moving along dropDirect while the hull is at least 1 unit higher than the drop point;
    /// once it is within 1 unit, for example at height 10.5 over a point at 10, Drop runs.
    /// </summary>
    private void Droping()
    {
        if ((this.transform.position - dropVector).y >= 1f)
        {
            FDebug.Log("/////// Droping");
            this.transform.position += dropDirect * dropSpeed;
            dropSpeed += dropSpeed * Time.deltaTime;
        }
        else 
        {
            Drop();
        }
    }

    /// <summary>
    /// Touching anything on the Floor layer ends the fall at once.
    /// </summary>
    protected virtual void OnCollisionEnter(Collision c)
    {
        if (c.gameObject.layer == LayerMask.NameToLayer("Floor"))
        {
            Drop();
        }
    }

    /// <summary>
    /// 被击落
    /// </summary>
    private void Drop()
    {
        // Finishes the crash: stops the engine, clears the fall timer so LateUpdate returns to the
        // base logic, stops the spin, shows the explosion, swaps the intact mesh for the crushed
        // one and hides hideOnDroped.
        StopEngine();       //关闭音效

        dropStartTimer = 0;

        FAutoRotate rotate = gameObject.GetComponent<FAutoRotate>();
        rotate.enabled = false;

        if (explosionEffect != null)
        {
            explosionEffect.transform.eulerAngles = new Vector3(0, 1, 0);
            explosionEffect.SetActive(true);
        }

        //客户端相机震动
        FPlayerController controller = FPlayerController.Instance;
        if (controller != null)
        {
            // Shakes the local player's camera only when the player is within VibrateCameraRange
            // of the wreck.
            if (((controller.transform.position - this.transform.position).magnitude <= VibrateCameraRange))
            {
                controller.ViberateCamera(MaxVibrateCameraPitch, MinVibrateCameraPitch, VibrateCameraFrequency, VibrateCamaerFadeFactor, VibrateCameraRange);
            }
        }
        
        
        if (vehicleMesh != null)
        {
            vehicleMesh.SetActive(false);
        }
        if (crushedMesh != null)
        {
            crushedMesh.SetActive(true);
        }

        for (int i = 0; i < hideOnDroped.Length; ++i)
        {
            hideOnDroped[i].SetActive(false);
        }

        PlaySound(10.0f);
    }
}
