/*
 * Base for controllable vehicle parts: Init stores the owning vehicle and its controller for
 * subclasses to use in UpdatePart, and pause or resume turns the part's audio component off or on
 * again.
 */
using UnityEngine;
using UnityEngine.UI;  //引入UI命名空间

/// <summary>
/// 载具可控制部件，如炮台、夹板
/// </summary>
public abstract class FVehiclePart : MonoBehaviour
{
    protected FVehicle myVehicle;
    protected FVehicleController myController;

    protected virtual void Awake()
    {

    }

    protected virtual void Start()
    {

    }

    public virtual void Init(FVehicle vehicle)
    {
        this.myVehicle = vehicle;
        if (this.myVehicle != null)
        {
            // The cast gives null when the vehicle's controller is not an FVehicleController,
            // which is why subclasses check myController before use.
            this.myController = (myVehicle.GetController() as FVehicleController);
        }
    }
    public virtual void UpdatePart()
    {

    }

    public virtual void OnGamePause()
    {
        if (this.audio != null)
        {
            this.audio.enabled = false;
        }
    }
    public virtual void OnGameResume()
    {
        if (this.audio != null)
        {
            this.audio.enabled = true;
        }
    }

}
