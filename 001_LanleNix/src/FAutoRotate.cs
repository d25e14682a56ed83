/************************************************************************/
/* 模型需要自动旋转                                                      */
/************************************************************************/
using UnityEngine;


public class FAutoRotate : MonoBehaviour
{
    public bool bAutoRotate = false;
    Transform myTransform = null;

    public enum RotateDirection
    {
        ROTATE_DIRECTION_X,
        ROTATE_DIRECTION_Y,
        ROTATE_DIRECTION_Z,
    }
    public RotateDirection rotateDirection = RotateDirection.ROTATE_DIRECTION_X;
    public float rotateSpeed = 360f;

    // Use this for initialization

    private float _updateDeltaTime;
    void Start()
    {
        myTransform = this.transform;
        // Steps run at most 25 times a second unless the graphics level is HIGH, when they follow
        // Application.targetFrameRate. A targetFrameRate of -1 makes the interval negative, so
        // every frame rotates.
        _updateDeltaTime = 1f/(FSystemSetting.GetGraphicLevel() != EGraphicLevel.HIGH? 25 : Application.targetFrameRate);
    }

    private float _notUpdateTime;
    // Update is called once per frame
	
    void Update()
    {
	    if (bAutoRotate == true)
	    {
		    // Elapsed time builds up across skipped frames and is applied in one step below, so
		    // the speed stays rotateSpeed degrees per second. At 25 steps a second with speed 360,
		    // each step turns about 14.4 degrees.
		    _notUpdateTime += Time.deltaTime;
            if (_notUpdateTime < _updateDeltaTime)
            {
                return;
            }
		
		    switch (rotateDirection)
		    {
		    case RotateDirection.ROTATE_DIRECTION_X:
			    myTransform.Rotate(Vector3.right * rotateSpeed * _notUpdateTime);
			    break;
		    case RotateDirection.ROTATE_DIRECTION_Y:
			    myTransform.Rotate(Vector3.up * rotateSpeed * _notUpdateTime);
			    break;
		    case RotateDirection.ROTATE_DIRECTION_Z:
			    myTransform.Rotate(Vector3.forward * rotateSpeed * _notUpdateTime);
			    break;
		    default:
			    break;
		    }
            _notUpdateTime = 0;
	    }
    }

    void OnPress()
    {
        bAutoRotate = !bAutoRotate;
    }

    void OnDisable()
    {
        // Drops any partial build-up, so the first step after re-enabling starts from zero.
        _notUpdateTime = 0;
    }
    
     
}
