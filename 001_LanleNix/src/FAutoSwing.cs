/************************************************************************/
/* 模型需要自动摆动                                                      */
/************************************************************************/
using UnityEngine;


public class FAutoSwing : MonoBehaviour
{
    public bool bAutoSwing = false;
    Transform myTransform = null;

    /// <summary>
    /// changedAngles and changeDirection hold the progress of the current sweep; changeDirection is
    /// always 1 or -1.
    /// </summary>
    float changedAngles = 0;
    public int swingAngle = 90;
    int changeDirection = 1;
    public enum SwingDirection
    {
        SWING_DIRECTION_X,
        SWING_DIRECTION_Y,
        SWING_DIRECTION_Z,
    }
    public SwingDirection rotateDirection = SwingDirection.SWING_DIRECTION_X;
    public float swingSpeed = 360f;

    // Use this for initialization

    void Start()
    {
        myTransform = this.transform;
    }
	
    // Update is called once per frame
    void Update()
    {
        if (null == myTransform)
        {
            return;
        }

        if (bAutoSwing == true)
        {
            // Each frame moves a fixed swingSpeed * 0.005 degrees, not scaled by frame time, and
            // changedAngles counts the travel in the current direction.
            changedAngles += swingSpeed * 0.005f;

            // Once the count passes swingAngle it restarts and the direction flips. With speed 360
            // each frame moves 1.8 degrees, so with swingAngle 90 the 51st frame reaches 91.8,
            // flips, and already steps back.
            if (changedAngles > swingAngle)
            {
                 changedAngles = 0;
                 changeDirection  = -1 * changeDirection;
            }

            switch (rotateDirection)
            {
                case SwingDirection.SWING_DIRECTION_X:
                    myTransform.localEulerAngles += Vector3.right * changeDirection * swingSpeed * 0.005f;
                    break;
                case SwingDirection.SWING_DIRECTION_Y:
                    myTransform.localEulerAngles += Vector3.up * changeDirection * swingSpeed * 0.005f;
                    break;
                case SwingDirection.SWING_DIRECTION_Z:
                    myTransform.localEulerAngles += Vector3.forward * changeDirection * swingSpeed * 0.005f;
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Toggling stops the swing where it is; changedAngles and the direction are kept, so it
    /// resumes mid-sweep.
    /// </summary>
    void OnPress()
    {
        bAutoSwing = !bAutoSwing;
    }
}
