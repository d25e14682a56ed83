/*
 * Virtual joystick widget that stores the leftmost touch position from JoyStickMove events. Start
 * reads the joystick setting, hides the object and ignores events when it is off, and caches the
 * screen-to-UI scale, half screen size and container position. ConvertCoordinate maps screen
 * positions to container-local UI units. UpdateDstPos and UpdateCurPos ease the thumb Point toward
 * that target and drag the Pad along once the Point is more than Radius away.
 */
using UnityEngine;

public class FJoystick : MonoBehaviour, IEventListener
{
    public float Sensitivity = 20.0f;
    public float Radius = 70.0f;
    public UISprite Pad;
    public UISprite Point; 
    public UIWidget Container;

    Vector2 screenPos = new Vector2();
    bool screenPosReceived = false;
    Vector2 dstPos = new Vector2();
    bool backToOriginalPoint = false;

    bool isEnabled = true;
    float scaleFactor = 1.0f;
    Vector2 halfScreenSize = new Vector2();
    Vector2 containerPos = new Vector2();
    Vector2 originalPoint = new Vector2(0, 0);

    #region IEventListener implementation
    public virtual void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNext(this, FEventDefine.JoyStickMove);
    }
    #endregion

    #region IEventListener implementation
    public virtual void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.JoyStickMove);
    }
    #endregion

    #region IEventListener implementation
    public virtual bool OnFireEvent(uint key, object param1, object param2)
    {
        if (!isEnabled)
            return false;

        switch (key)
        {
            case FEventDefine.JoyStickMove:
                TouchLeftMostPosEvent jme = param1 as TouchLeftMostPosEvent;
                if (jme != null)
                {
                    // Returns true only when the parameter is a TouchLeftMostPosEvent; other
                    // payloads fall through to false.
                    screenPos.Set(jme.x, jme.y);
                    screenPosReceived = true;
                    return true;
                }

                break;
        }
        return false;
    }
    #endregion

    #region IEventListener implementation
    public virtual int GetListenerPriority(uint eventKey)
    {
        return 0;
    }
    #endregion

	// Use this for initialization
	void Start ()
    {
        AttachEvent();
        isEnabled = FGlobalMiscData.GetUseJoystick();
        gameObject.SetActive(isEnabled);
        // For example, manualHeight 720 on a 1080-pixel screen gives 0.667 UI units per pixel.
        scaleFactor = UIRoot.manualHeight / (float)Screen.height;
        // This is integer division, so an odd width of 1921 gives 960.
        halfScreenSize.x = Screen.width / 2;
        halfScreenSize.y = Screen.height / 2;
        containerPos = (Vector2)Container.transform.localPosition;
	}

    void OnDestroy()
    {
        DetachEvent();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isEnabled)
            return;
    }

    void UpdateDstPos()
    {
        // The flag is consumed on each call, so a call with no new event sends the target back to
        // originalPoint.
        if (screenPosReceived)
        {
            screenPosReceived = false;

            dstPos = ConvertCoordinate(screenPos);
            backToOriginalPoint = false;
        }
        else
        {
            dstPos = originalPoint;
            backToOriginalPoint = true;
        }
    }

    void UpdateCurPos()
    {
        Vector2 curPos = (Vector2)Point.transform.localPosition;
        Vector2 padPos = (Vector2)Pad.transform.localPosition;

        // t is deltaTime times Sensitivity: 0.016 × 20 = 0.32 moves the Point 32% of the remaining
        // way. Vector2.Lerp clamps t at 1.
        Vector2 newPos = Vector2.Lerp(curPos, dstPos, Time.deltaTime * Sensitivity);
        float zv = Point.transform.localPosition.z;
        Point.transform.localPosition = new Vector3(newPos.x, newPos.y, zv);

        if (!backToOriginalPoint)
        {
            float distance = Vector2.Distance(newPos, padPos);
            if (distance > Radius)
            {
                // Lerping from the Point toward the Pad by Radius/distance leaves the Pad exactly
                // Radius away. With distance 100 and Radius 70, the Pad ends 30 from its old spot.
                newPos = Vector2.Lerp(newPos, padPos, Radius / distance);
                zv = Pad.transform.localPosition.z;
                Pad.transform.localPosition = new Vector3(newPos.x, newPos.y, zv);
            }

        }
        else
        {
            newPos = Vector2.Lerp(padPos, dstPos, Time.deltaTime * Sensitivity);
            zv = Pad.transform.localPosition.z;
            Pad.transform.localPosition = new Vector3(newPos.x, newPos.y, zv);
        }

    }

    /// <summary>
    /// For example, screen (1460, 540), half size (960, 540) and scale 0.667 give (333.3, 0); minus
    /// containerPos (-400, -200) that becomes (733.3, 200).
    /// </summary>
    Vector2 ConvertCoordinate(Vector2 screenPos)
    {
        Vector2 result = screenPos;
        result -= halfScreenSize;
        result *= scaleFactor;
        result -= containerPos;

        return result;
    }

}
