/*
 * Observer camera that follows a watched controller, chosen when the event SpecObSelectKey is
 * fired with that controller. LateUpdate moves the camera to the controller's position, shifted by
 * the fixed distances in free-move mode or by the current bunker's camera offsets otherwise, after
 * any rotation started by SetRotion has advanced. UpdateState, run on each selection, either
 * starts a standing transition, where the FOV ramps from crouchfov to standfov over delaytime and
 * EnterStand snaps it at the end, or sets crouchfov and faces the bunker. Queries handle
 * FSimulateController and FOfflinePlayerAIController and return defaults for other controllers.
 * AttachEvent must be called for selections to arrive; OnDestroy detaches.
 */
using UnityEngine;

public class FObserverCamera : MonoBehaviour ,IEventListener
{
    private const uint SpecObSelectKey = 6042;

    public float crouchfov = 60.0f;
    public float standfov = 18.0f;
    public float rotateTime = 0.1f;
    public float fowarddis;
    public float updis;
    public float rightdis;

    [HideInInspector]
    public FController lookcontroller;

    //FOV

    private float targetfov;
    private float fovstep;
    public bool isInstand=false;

    private Quaternion targetquation;
    private Quaternion srcquation;


    private float rotateDuation;
    private float rotateLeaveTime;

    private uint[] listenKeyList = new uint[]{
        SpecObSelectKey
    };
	void Awake () 
    {
        // The camera starts inactive; Awake doesn't turn it back on.
        gameObject.SetActive(false);
        fovstep = 0;
        // -1 means no rotation is in progress; UpdateRotion only advances while the value is above
        // 0.
        rotateLeaveTime = -1;
	}
	
    void Start()
    {
        if (FPlayerController.Instance != null)
        {
        }
    }

    bool IsPlayerStand()
    {
        FSimulateController tempController = lookcontroller as FSimulateController;
        if (tempController != null)
        {
            return tempController.IsStandState();
        }
        FOfflinePlayerAIController aicontroller = lookcontroller as FOfflinePlayerAIController;
        if (aicontroller != null)
        {
            return aicontroller.IsStandState();
        }
        return false;
    }

    /// <summary>
    /// 当前是否在移动状态
    /// </summary>
    /// <returns></returns>
    public bool IsMovingState()
    {
        FSimulateController tempController = lookcontroller as FSimulateController;
        if (tempController != null)
        {
            return tempController.IsMoveState();
        }
        FOfflinePlayerAIController aicontroller = lookcontroller as FOfflinePlayerAIController;
        if (aicontroller != null)
        {
            return aicontroller.IsMoveState();
        }
        return false;
    }

    public FBunker GetNowBunker()
    {
        FSimulateController tempController = lookcontroller as FSimulateController;
        if (tempController != null)
        {
            return tempController.CurBunker;
        }
        FOfflinePlayerAIController aicontroller = lookcontroller as FOfflinePlayerAIController;
        if (aicontroller != null)
        {
            return aicontroller.CurBunker;
        }
        return null;
    }

    void LateUpdate()
    {
        if (lookcontroller != null)
        {
            // Both branches update the rotation first, so the position offsets use the new
            // forward, up and right.
            if (FPVPManger.Instance.IsFreeMoveMode())
            {
                UpdateRotion();
                transform.position = lookcontroller.gameObject.transform.position;
                transform.position -= transform.forward * fowarddis;
                transform.position += transform.up * updis;
                transform.position += transform.right * rightdis;
            }
            else
            {
                UpdateRotion();
                transform.position = lookcontroller.gameObject.transform.position;
                FBunker thebunker = GetNowBunker();
                // Without a bunker, the camera sits exactly at the controller's position.
                if (thebunker != null)
                {
                    transform.position -= transform.forward * thebunker.CameraDistanceOffset;
                    transform.position += transform.up * thebunker.CameraVerticalOffset;
                    transform.position += transform.right * thebunker.GetCameraHorizontalOffset();

                }
            }
        }
    }

    public void Update()
    {
        UpdateFov();
    }

    public void UpdateFov()
    {
        // A step near zero means no FOV ramp is running.
        if (Mathf.Abs(fovstep) <= 0.01f)
            return;
        float newfov = Camera.main.fieldOfView;
        // fovstep is in degrees per second; with delaytime 0.5 the step is (18 - 60) / 0.5 = -84,
        // so at 60 fps each frame lowers the FOV by about 1.4 until it is clamped at 18 and the
        // step is cleared.
        newfov = newfov + fovstep * Time.deltaTime;
        if (fovstep <= 0)
        {
            if (newfov <= targetfov)
            {
                newfov = targetfov;
                fovstep = 0;
            }
        }
        else
        {
            if (newfov >= targetfov)
            {
                newfov = targetfov;
                fovstep = 0;
            }
        }
        Camera.main.fieldOfView = newfov;
    }

    //如果没有fov变换的话，那么在rotion也需要立即执行
    public void UpdateState(float delaytime = 0)
    {
        if (FPVPManger.Instance.IsFreeMoveMode())
        {
            // In free-move mode the camera simply takes the controller's rotation.
            gameObject.transform.rotation = lookcontroller.transform.rotation;
        }
        else
        {
            // Any pending rotation, scheduled EnterStand and FOV ramp are cancelled before the new
            // state is set.
            rotateLeaveTime = -1;
            CancelInvoke("EnterStand");
            fovstep = 0;
            FBunker thebunker = GetNowBunker();
            FSimulateController simlookcontroller = lookcontroller as FSimulateController;
            if (simlookcontroller != null)
            {
                if (simlookcontroller.IsStandState())
                {
                    Camera.main.fieldOfView = crouchfov;
                    targetfov = standfov;
                    // When OnFireEvent calls this with delaytime 0, it replaces this step and
                    // cancels the scheduled EnterStand right afterwards in its isInstand branch.
                    fovstep = (targetfov - Camera.main.fieldOfView) / delaytime;
                    isInstand = true;
                    Invoke("EnterStand", delaytime);
                }
                else
                {
                    Camera.main.fieldOfView = crouchfov;
                    isInstand = false;
                    if (thebunker != null)
                    {
                        transform.rotation = thebunker.transform.rotation;
                    }
                }
            }
            FOfflinePlayerAIController aicontroller = lookcontroller as FOfflinePlayerAIController;
            if (aicontroller != null)
            {
                if (aicontroller.IsStandState())
                {
                    Camera.main.fieldOfView = crouchfov;
                    targetfov = standfov;
                    fovstep = (targetfov - Camera.main.fieldOfView) / delaytime;
                    isInstand = true;
                    Invoke("EnterStand", delaytime);
                }
                else
                {
                    isInstand = false;
                    Camera.main.fieldOfView = crouchfov;
                    if (thebunker != null)
                    {
                        transform.rotation = thebunker.transform.rotation;
                    }
                }
            }
        }
    }

    //获取去的攻击角度
    public float GetNowAngleX()
    {
        FSimulateController simlookcontroller = lookcontroller as FSimulateController;
        if (simlookcontroller != null)
        {
            // Returns the controller's noweuleranleX, or 0 for other controller types.
            return simlookcontroller.noweuleranleX;
            
        }
        FOfflinePlayerAIController aicontroller = lookcontroller as FOfflinePlayerAIController;
        if (aicontroller != null)
        {
            return aicontroller.noweuleranleX;
        }
        return 0;
    }

    public void EnterStand()
    {
        // Runs through Invoke after delaytime and sets the final standing FOV.
        Camera.main.fieldOfView = standfov;
    }
    
    #region IEvent

    void OnDestroy()
    {
        DetachEvent();
    }
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // Only the selection key is handled, and false is returned in every case.
        if (key == SpecObSelectKey)
        {
            FController tempController = param1 as FController;
            if (tempController != null)
            {               
                // The newly watched controller's animator is set back to normal speed.
                tempController.MyAnimator.speed = 1;
                lookcontroller = tempController;                              
                UpdateState();
                if (isInstand == true)
                {
                    // For a standing target the ramp is dropped: the FOV is set to standfov, the
                    // camera faces destRotation, and a step of -1 lets UpdateFov clamp to standfov
                    // and clear the step on its next run.
                    fovstep = -1;
                    Camera.main.fieldOfView = standfov;
                    rotateLeaveTime = -1;
                    transform.rotation = GetDestQuation();                   
                    CancelInvoke("EnterStand");
                }
                

            }
            return false;
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return 0;
    }

    public void AttachEvent()
    {
        for (int i = 0; i < listenKeyList.Length; ++i)
        {
            // Registers with the root dispatcher for every key in listenKeyList, which holds only
            // SpecObSelectKey.
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, listenKeyList[i]);
        }
    }

    public void DetachEvent()
    {
        for (int i = 0; i < listenKeyList.Length; ++i)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, listenKeyList[i]);
        }
    }
    #endregion

    public void SetRotion(Quaternion rotion,float duration)
    {
        // The two conditions are opposites, so a rotation is either interpolated over duration
        // when standing or in free-move mode, or applied at once otherwise.
        if (isInstand || FPVPManger.Instance.IsFreeMoveMode())
        {
            srcquation = gameObject.transform.rotation;
            targetquation= rotion;
            rotateDuation = duration;
            rotateLeaveTime = duration;
        }
        if (!isInstand && !FPVPManger.Instance.IsFreeMoveMode())
        {
            SetNowRation(rotion);
        }
    }

    public void UpdateRotion()
    {
        if (!isInstand && !FPVPManger.Instance.IsFreeMoveMode())
            return;
        if (rotateLeaveTime > 0)
        {
            rotateLeaveTime -= Time.deltaTime;
            // The fraction is elapsed over total; with a duration of 0.1 and 0.05 remaining it is
            // 0.5. On the last frame the remaining time can go below 0, which makes the fraction
            // greater than 1, and Unity's Slerp clamps it.
            SetNowRation(Quaternion.Slerp(srcquation, targetquation, (rotateDuation- rotateLeaveTime) / rotateDuation));
        }
    }

    public void SetNowRation(Quaternion rotion)
    {
        transform.rotation = rotion;
        // The watched controller is turned as well, so it faces where the camera looks.
        lookcontroller.transform.rotation = rotion;
        if (FPVPManger.Instance.IsFreeMoveMode())
        {
            return;
        }
        // Outside free-move mode the aim animation layer's weight is set to 0 after the rotation.
        if (lookcontroller is FSimulateController)
        {
            FSimulateController simlookcontroller = lookcontroller as FSimulateController;
            simlookcontroller.SetLayerWeight(simlookcontroller._aimAnimLayerIdx, 0);
        }
        else
        {
            FOfflinePlayerAIController aicontroller = lookcontroller as FOfflinePlayerAIController;
            aicontroller.SetLayerWeight(aicontroller._aimAnimLayerIdx, 0);
        }
    }

    /// <summary>
    /// 获取目标四元数
    /// </summary>
    /// <returns></returns>
    public Quaternion GetDestQuation()
    {
        // Non-simulate controllers are read as FOfflinePlayerAIController for their destRotation.
        if (lookcontroller is FSimulateController)
        {
            FSimulateController simlookcontroller = lookcontroller as FSimulateController;
            return simlookcontroller.destRotation;
        }
        else
        {
            FOfflinePlayerAIController aicontroller = lookcontroller as FOfflinePlayerAIController;
            return aicontroller.destRotation;
        }
    }
}
