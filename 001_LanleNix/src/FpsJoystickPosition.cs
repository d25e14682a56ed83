/*
 * Moves the fire button to follow the virtual joystick position every frame and, in free-move
 * mode, turns presses on eight direction buttons into move start and release calls on
 * FPlayerController.Instance. Start registers for the hide-joystick event, publishes the static
 * instance, finds the scene's FPSPlayerControl and enables it. Update runs ProcessTouches, then
 * UpdateFireButton. ProcessTouches compares the pressed direction button with curTouchBtn; on a
 * change, OnMoveStateChange releases the player's current move state before starting the new one.
 * The hide-joystick event passes its bool through JoystickEnable to FPSPlayerControl.
 */
using UnityEngine;

public class FPSJoystickPosition : MonoBehaviour,IEventListener 
{
    public GameObject m_fireBtn;
    public GameObject m_leftBtn;
    public GameObject m_rightBtn;
    public GameObject m_upBtn;
    public GameObject m_downBtn;
    public GameObject m_leftUpBtn;
    public GameObject m_rightUpBtn;
    public GameObject m_leftDownBtn;
    public GameObject m_rightDownBtn;
    
    private  Vector3 m_joystickPos = Vector3.zero;
    /// <summary>
    /// Screen position last applied to the fire button; its z stays 0, and comparing x and y
    /// against it lets UpdateFireButton skip ScreenToWorldPoint while the joystick stays put.
    /// </summary>
    private Vector3 m_fireBtnPos = Vector3.zero;

    private Vector3 m_centerPos = Vector3.zero;
    /// <summary>
    /// Set in Start, so Instance returns null until this component has started.
    /// </summary>
    private static FPSJoystickPosition m_Instance = null;
    private FPSPlayerControl m_fpsPlayerControl;

	/// <summary>
	/// Keys registered in AttachEvent and removed in DetachEvent; OnFireEvent acts only on
	/// HIDE_GUI_JOYSTICK.
	/// </summary>
	private uint[] eventKeyArray = new uint[]{PvpEventDefs.HIDE_GUI_JOYSTICK};

	private float m_x;
	private float m_y;
    
    void Start()
    {
		AttachEvent();
        
        m_Instance = this;
        // Takes the first active FPSPlayerControl in the scene, or null; JoystickEnable and the
        // move-state lookups in ProcessTouches and ProcessMouse expect it to be found.
        m_fpsPlayerControl = FindObjectOfType<FPSPlayerControl>();
        SetJoystickPosition();

        if (null != m_fireBtn)
        {
            m_fireBtn.SetActive(true);
        }
        // Screen position of this object through the UI camera, computed once when Start runs.
        m_centerPos = UICamera.mainCamera.WorldToScreenPoint(transform.position);
    }

    void OnDestroy()
    {
        DetachEvent();
    }

    void SetJoystickPosition()
    {
        if (m_fpsPlayerControl != null)
            m_fpsPlayerControl.enabled = true;
    }

   

    /// <summary>
    /// Direction button held in the last processed frame, null when none; move calls fire only when
    /// this changes, not on every frame a finger stays down.
    /// </summary>
    private GameObject curTouchBtn;

    void UpdateFireButton()
    {   
        if (null != m_fireBtn)
        {         
            m_joystickPos = VirtualScreen.joystickPos;    

			m_x = m_joystickPos.x;
            // Converts the joystick y to the flipped screen axis using its magnitude, so with
            // Screen.height 720 both y = 100 and y = -100 give 620.
            m_y = Screen.height - Mathf.Abs(m_joystickPos.y);

            if (m_fireBtnPos.x != m_x ||
                m_fireBtnPos.y != m_y)
            {
                m_fireBtnPos.x = m_x;
                m_fireBtnPos.y = m_y;
                m_fireBtn.transform.position = UICamera.mainCamera.ScreenToWorldPoint(m_fireBtnPos);
            }
        }
    }

    
    #region event listener interface
	public virtual void AttachEvent()
	{
		for (int i = 0; i < eventKeyArray.Length; ++i)
			FGameRoot.rootEventDispatcher.AttachListenerNext(this, eventKeyArray[i]);
	}

	public virtual void DetachEvent()
	{
        for (int i = 0; i < eventKeyArray.Length; ++i)
			FGameRoot.rootEventDispatcher.DetachListenerNow(this, eventKeyArray[i]);
	}

	/// <summary>
	/// A param1 that is not a boxed bool makes the cast throw; the method returns false for every
	/// key.
	/// </summary>
	public virtual bool OnFireEvent(uint key, object param1, object  param2)
	{
		switch (key)
		{
			case PvpEventDefs.HIDE_GUI_JOYSTICK:
			{
                JoystickEnable((bool)param1);
			}
			break;

			default:
			break;
		}
		
		return false;
	}

	public virtual int GetListenerPriority(uint eventKey)
	{
		return 0;
	}
	#endregion

    public static FPSJoystickPosition Instance
    {
        get { return m_Instance; }
    }

    public void JoystickEnable(bool isEnable)
    {
        this.m_fpsPlayerControl.JoystickEnable(isEnable);
    }

    void Update()
    {
        // Direction touches are read only in free-move mode, while the fire button is repositioned
        // on every frame.
        if (FGlobalMiscData.Instance.isFreeMoveMode)
        {
            ProcessTouches();
        }
      
        UpdateFireButton();
    }

    /// <summary>
    /// Matches by reference against the button fields in a fixed order and returns Non when nothing
    /// matches. A null argument equals the first unassigned button field, so with a field left
    /// empty, null reads as that direction.
    /// </summary>
    MoveState GetMoveState(GameObject dir_btn)
    {
        if (dir_btn == m_leftBtn)
        {
            return MoveState.LeftMove;
        }
        if(dir_btn == m_rightBtn)
        {
            return MoveState.RightMove;
        }
        if(dir_btn == m_upBtn)
        {
            return MoveState.ForwardMove;
        }
        if(dir_btn == m_downBtn)
        {
            return MoveState.BackMove;
        }
        if(dir_btn == m_leftUpBtn)
        {
            return MoveState.LeftForwardMove;
        }
        if(dir_btn == m_rightUpBtn)
        {
            return MoveState.RightForwardMove;
        }
        if(dir_btn == m_leftDownBtn)
        {
            return MoveState.LeftBackMove;
        }
        if(dir_btn == m_rightDownBtn)
        {
            return MoveState.RightBackMove;
        }
        return MoveState.Non;
    }

    bool IsTouchDirBtn(GameObject btn_obj)
    {
        return GetMoveState(btn_obj) != MoveState.Non;
    }

    /// <summary>
    /// Calls the release delegate for the given state; Non matches no case and does nothing, and
    /// without a controller nothing is called.
    /// </summary>
    void RelMove(MoveState state)
    {
        if(FPlayerController.Instance== null)
        {
            return;
        }

        switch(state)
        {
            case MoveState.LeftMove:
            FPlayerController.Instance.MoveLeftRel();
            break;

            case MoveState.RightMove:
            FPlayerController.Instance.MoveRightRel();
            break;

            case MoveState.ForwardMove:
            FPlayerController.Instance.MoveUpRel();
            break;

            case MoveState.BackMove:
            FPlayerController.Instance.MoveDownRel();
            break;

            case MoveState.LeftForwardMove:
            FPlayerController.Instance.MoveLeftUpRel();
            break;

            case MoveState.LeftBackMove:
            FPlayerController.Instance.MoveLeftDownRel();
            break;

            case MoveState.RightForwardMove:
            FPlayerController.Instance.MoveRightUpRel();
            break;

            case MoveState.RightBackMove:
            FPlayerController.Instance.MoveRightDownRel();
            break;
        }

    }
    
    
    void OnMoveStateChange(MoveState oldState, MoveState newState)
    {
        
        // Release goes first because each release handler in FPSPlayerControl sets the state to
        // Non; for LeftMove to ForwardMove, MoveLeftRel sets Non and then MoveUp sets ForwardMove.
        // A new state of Non only releases.
        RelMove(oldState);
        
        switch(newState)
        {
            case MoveState.LeftMove:
            FPlayerController.Instance.MoveLeft();
            break;

            case MoveState.RightMove:
            FPlayerController.Instance.MoveRight();
            break;

            case MoveState.ForwardMove:
            FPlayerController.Instance.MoveUp();
            break;

            case MoveState.BackMove:
            FPlayerController.Instance.MoveDown();
            break;

            case MoveState.LeftForwardMove:
            FPlayerController.Instance.MoveLeftUp();
            break;

            case MoveState.LeftBackMove:
            FPlayerController.Instance.MoveLeftDown();
            break;

            case MoveState.RightForwardMove:
            FPlayerController.Instance.MoveRightUp();
            break;

            case MoveState.RightBackMove:
            FPlayerController.Instance.MoveRightDown();
            break;
        }
        
    }
    
    void ProcessTouches()
    {
        GameObject find_hit = null;
        
        // The first touch whose UICamera hover object is a direction button wins; other fingers
        // are ignored, and with no touches find_hit stays null.
        for(int i = 0; i < Input.touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            UICamera.MouseOrTouch mouse_touch = UICamera.GetTouch(touch.fingerId);
            if(mouse_touch.current!= null)
            {
                if(IsTouchDirBtn(mouse_touch.current))
                {
                    find_hit = mouse_touch.current;
                    break;
                }
            }
        }
        
        if(curTouchBtn!= find_hit)
        {
            curTouchBtn = find_hit;
            // The old state comes from the player's move control, not from curTouchBtn.
            OnMoveStateChange(m_fpsPlayerControl.PlayerCurMoveState,GetMoveState(curTouchBtn));
        }
    }
    
    public void ProcessMouse()
    {
        GameObject find_hit = null;
        
        // Checks UICamera's mouse-button slots 0 to 2 the same way ProcessTouches checks fingers;
        // both share curTouchBtn, so each sees the last button the other recorded.
        for(int i = 0; i < 3; i++)
        {
            UICamera.MouseOrTouch mouse_touch = UICamera.GetMouse(i);
            if(mouse_touch.current!= null)
            {
                if(IsTouchDirBtn(mouse_touch.current))
                {
                    find_hit = mouse_touch.current;
                    break;
                }
            }
        }
        
        if(curTouchBtn!= find_hit)
        {
            curTouchBtn = find_hit;
            OnMoveStateChange(m_fpsPlayerControl.PlayerCurMoveState,GetMoveState(curTouchBtn));
        }
        
    }
}
