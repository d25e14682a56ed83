using UnityEngine;
using UnityEngine.UI;  //引入UI命名空间

/// <summary>
/// 摩托车前轮
/// </summary>
public class FVehicleWheel : FVehiclePart
{
    private float wheelCircle;      //轮子的周长
    public float wheelRadius =1;    //轮子的半径
    protected override void Awake()
    {
        // Floored at 0.1 so a zero or tiny radius cannot cause division by zero or huge spin.
        wheelCircle = wheelRadius * 2 * Mathf.PI;
        if (wheelCircle < 0.1)
        {
            wheelCircle = 0.1f;
        }
        
    }

    public override void UpdatePart()
    {
        if (myVehicle != null)
        {
            // Degrees of rotation for this frame. velocity is this frame's displacement, so no
            // deltaTime is needed. For example, 1 unit moved with radius 1 gives about 57°.
            Vector3 newEulerAngles = new Vector3(myVehicle.velocity.magnitude * 360 / wheelCircle, 0, 0);
            transform.Rotate(newEulerAngles);
        }
    }
}
