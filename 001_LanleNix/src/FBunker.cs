/*
 * Marks a cover point that pawns occupy, and gives the camera limits, neighbour links and melee
 * attack slots for it. Awake caches the child FWayPoint and the FMatchWidget and registers with
 * FBunkerRouteDataManager; Start initialises that manager if it is not yet initialised. Cover
 * position and direction come from the way point when there is one, else from the bunker's own
 * transform. Resource bunkers choose friend or enemy effects by team number. While the flag is
 * set, Update refreshes the active effect every half second, showing it only while some bunker
 * sharing BunkerID has IsShowResEffect set.
 */
using UnityEngine;
using System.Collections.Generic;

public class FBunker : MonoBehaviour {
    [Tooltip("bunker的ID,相同bunkerID的widget隶属于一个bunker")]
    public int BunkerID = -1;                                         //相同bunkerID的widget隶属于一个bunker
    public float CameraDistanceOffset = 4.0f;                         //摄像机和物体的距离
    public float PadCameraHorizontalOffsetFactor = 0.8f;              //摄像机水平偏移因子

#region sideBunker
    public enum SideType
    {
        SideType_Left,
        SideType_Right,
    };
    public int BunkerSideType;                                 //侧卫bunker类型：左 or 右
    public int BunkerPoseType;                                 //姿态：右侧bunker(正常姿态 or 探头姿态)，左侧bunker(专门探头姿态)

    public GameObject LeftBunker;                                     //左侧bunker
    public GameObject SecondLeftBunker;                               //左侧左侧bunker
    public GameObject LeftMiddleBunker;                               //左侧中间bunker
    public FRoute LeftBunkerRoute;                                    //左侧bunker路线
    public GameObject RightBunker;                                    //右侧bunker
    public GameObject SecondRightBunker;                              //右侧右侧bunker
    public GameObject RightMiddleBunker;                              //右侧中间bunker
    public FRoute RightBunkerRoute;                                   //右侧bunker路线

    public GameObject NextBunkerGroup;                                //下一个group的起点
    public GameObject Route;                                          //路线点

    //传送特效
    public GameObject transferEffect;
    public Transform transferEffectpos;

    public bool EnableMoveLeft;                                       //是否允许向左移动
    public bool EnableMoveRight;                                      //是否允许向右移动
#endregion

    public float PlayerYaw;              //角色的初始yaw

    public float CameraYaw;              //相机yaw
    public float CameraHorizontalOffset; //相机的水平偏移
    public float CameraVerticalOffset;   //相机的垂直偏移

    public float MaxYaw;                 //相机的最大yaw  (角色是探头姿势,用和这个来决定镜头转移的边界)
    public float MinYaw;                 //相机的最小yaw  (角色是探头姿势,用和这个来决定镜头转移的边界)

    public float MaxPitch;               //相机的最大pitch
    public float MinPitch;               //相机的最小pitch

	public float StandUpYawOffset;       //站起来的时候修正位置偏移（yaw）
	public float StandUpPitchOffset;     //站起来的时候修正位置偏移（pitch）

    //bunker栓绳的物体
    public GameObject bunkerObject;

    //fight manager
    [HideInInspector]
    public int IndexInRoutMgr;
    [HideInInspector]
    public float distanceInRoutMgr;

    //route list
    [HideInInspector]
    public FBunkerMoveNodeList bunkerRouteList;
    [HideInInspector]
    public int indexInRouteBunkerList;

    //SideBunker
    public bool isMiddlebunker = false;
    /// <summary>
    /// Found among the children in Awake; when it is null, cover position, transform and direction
    /// fall back to this bunker's transform.
    /// </summary>
    protected FWayPoint myWayPoint;

    public bool isHealBunker = false;

    //是否是资源点
    [Tooltip("是否是资源点")]
    public bool isResourceBunker = false;
    [Tooltip("友方资源点特效")]
    public GameObject TeammateResBunkerEffect;
    [Tooltip("友方资源点激活特效")]
    public GameObject TeammateResBunkerEffect_Active;
    [Tooltip("敌方资源点特效")]
    public GameObject EnemyResBunkerEffect;
    [Tooltip("敌方资源点激活特效")]
    public GameObject EnemyResBunkerEffect_Active;

    //是否是定点爆破
    public bool isPackBombBunk = false;

    //是否传送点，只有PVP才使用
    [Tooltip("是否传送点，只有PVP才使用")]
    public bool isTeleporter = false;

    //传送目的地，只有PVP才使用
    [Tooltip("传送目的地，只有PVP才使用")]
    public FBunker teleportDestBunker = null;

    //传送延时，只有PVP才使用
    [Tooltip("传送延时，只有PVP才使用")]
    public float teleportDelay = 5.0f;

    public FController OwnedController
    {
        get;
        set;
    }
    private FPawn _inBunkerPawn = null;
    public FPawn InBunkerPawn
    {
        get { return _inBunkerPawn; }
        set { _inBunkerPawn = value; }
    }
    /// <summary>
    /// Read for every bunker with the same BunkerID when deciding whether the active resource
    /// effect shows; Start resets it to false.
    /// </summary>
    public bool IsShowResEffect = false;
    public FMatchWidget CurMatchWidget = null;      //自己所属Widget
    private List<FBunker> SameIDBunkers = null;     //所有BunkerID相同的bunker

    //是否是下车点
    public bool IsVehicleBunker = false;
    public bool isSpawnPoint = true;                      //是否出生点
    /// <summary>
    /// Filled through AddMeleeAttackPoint; entries can later compare equal to null once destroyed,
    /// and both lookups skip them.
    /// </summary>
    private List<FMeleeAttackPoint> meleeAttackPointList = new List<FMeleeAttackPoint>();

    void Awake()
    {
        // Reset on each Awake, so a bunker becomes a resource bunker only through
        // SetResourceBunker(true).
        isResourceBunker = false;

        myWayPoint = this.GetComponentInChildren<FWayPoint>();

        CurMatchWidget = this.GetComponent<FMatchWidget>();

        //build bunker list
        FBunkerRouteDataManager.Instance.BuildBunkerList(this);
    }

    // Use this for initialization
    void Start () {
        // Unity runs every Awake of objects present at scene load before any Start, so all those
        // bunkers have registered before this check; the first Start does the init and later ones
        // skip it.
        if (!FBunkerRouteDataManager.Instance.isInit)
        {
            FBunkerRouteDataManager.Instance.Init();
        }

        IsShowResEffect = false;
    }
    private float _lastUpdateTime = 0;
    /// <summary>
    /// Refresh interval for Update: the active effect is re-evaluated at most once per 0.5 seconds.
    /// </summary>
    private float _updateTime = 0.5f;
    void Update()
    {
        // With a refresh at time 10.2, the next one waits until Time.time passes 10.7.
        if( isResourceBunker && Time.time > _lastUpdateTime + _updateTime )
        {
            _lastUpdateTime = Time.time;

            SetResourceBunkerActiveEffect();
        }
    }

    #region side bunker
    /// <summary>
    /// 获取挡住的位置
    /// </summary>
    /// <returns></returns>
    public Vector3 GetCoverPosition()
    {
        Vector3 result;
        if (myWayPoint != null)
        {
            result = myWayPoint.GetPosition();
        }
        else
        {
            result = this.transform.position;
        }

        // In free-move PVP the point is raised 0.05 units, so a way point at y 1.00 yields 1.05.
        if(FGlobalMiscData.Instance.IsFreeMovePVP())
        {
            result.y = result.y + 0.05f;
        }

        return result;
    }

    /// <summary>
    /// 获取挡住的位置
    /// </summary>
    /// <returns></returns>
    public Transform GetCoverTransform()
    {
        if (myWayPoint != null)
        {
            return myWayPoint.gameObject.transform;
        }
        return transform.gameObject.transform;
    }

    /// <summary>
    /// 获取挡住的方向
    /// </summary>
    /// <returns></returns>
    public Vector3 GetCoverDir()
    {
        if (myWayPoint != null)
        {
            return myWayPoint.transform.forward;
        }
        return this.transform.forward;
    }
    #endregion

    #region melee attack point

    /// <summary>
    /// Null points and duplicates are ignored, so each point appears at most once.
    /// </summary>
    public void AddMeleeAttackPoint(FMeleeAttackPoint ma)
    {
        if (ma != null && !meleeAttackPointList.Contains(ma))
        {
            meleeAttackPointList.Add(ma);
        }
    }

    /// <summary>
    /// Returns the free point (neither Occupied nor WillOccupied) nearest to self by squared
    /// distance. When center is given, points whose squared distance from center exceeds range
    /// squared are skipped. Returns null if self is null or no point qualifies.
    /// </summary>
    public FMeleeAttackPoint GetUnoccupiedMeleeAttackPoint(GameObject self,GameObject center=null,float range=9999)
    {
        if(self == null)
        {
            return null;
        }

        // This start value is a squared distance, so points about 1000 units or more from self are
        // never chosen.
        float minDistance = 999999.0f;
        // Squared once so that comparisons need no square roots; the default range of 9999 gives a
        // limit of 99,980,001.
        float rangeSqr = range * range;
        Vector3 dir;

        int selectIndex = -1;

        for (int i = 0; i < meleeAttackPointList.Count; ++i )
        {
            if(meleeAttackPointList[i]!=null && (!meleeAttackPointList[i].WillOccupied && !meleeAttackPointList[i].Occupied))
            {
                dir = meleeAttackPointList[i].transform.position - self.transform.position;
                float tmpDis = Vector3.SqrMagnitude(dir);
                if(center!=null)
                {
                    float centerDis = Vector3.SqrMagnitude(meleeAttackPointList[i].transform.position - center.transform.position);
                    if(centerDis>rangeSqr)
                    {
                        continue;
                    }
                }
                // A strict comparison keeps the earliest point when two are equally near.
                if(tmpDis<minDistance)
                {
                    selectIndex = i;
                    minDistance = tmpDis;
                }
            }
        }

        if(selectIndex!=-1)
        {
            return meleeAttackPointList[selectIndex];
        }
        return null;
    }

    /// <summary>
    /// Makes the same choice without a center filter, measuring true distance from a world
    /// position; points 1,000,000 or more units away are never returned, and with none free the
    /// result is null.
    /// </summary>
    public FMeleeAttackPoint GetNearestUnoccupiedMeleeAttackPoint(Vector3 pos)
    {
        float disToBestMA = 1000000.0f;
        FMeleeAttackPoint bestMA = null;

        int N = meleeAttackPointList.Count;
        for (int i = 0; i < N; ++i)
        {
            FMeleeAttackPoint ma = meleeAttackPointList[i];
            // Unity's bool conversion on ma also skips destroyed points.
            if (ma && !ma.WillOccupied && !ma.Occupied)
            {
                Vector3 dir = ma.transform.position - pos;
                if( dir.magnitude<disToBestMA )
                {
                    disToBestMA = dir.magnitude;
                    bestMA = ma;
                }
            }
        }

        return bestMA;
    }
    #endregion

    #region camera horizontal offset
    public float GetCameraHorizontalOffset()
    {
        // The float cast avoids integer division; 1024x768 gives 1.33, so an offset of 2 with
        // factor 0.8 becomes 1.6, while 1920x1080 gives 1.78 and keeps 2.
        float ratio = Screen.width / (float)Screen.height;
        if(ratio<1.4)
        {
            return CameraHorizontalOffset*PadCameraHorizontalOffsetFactor;
        }
        return CameraHorizontalOffset;
    }

    /// <summary>
    /// These getters read the cached FMatchWidget and return 0 when the bunker has none.
    /// </summary>
    public int GetGroupID()
    {
        if (CurMatchWidget != null)
            return CurMatchWidget.GroupId;

        return 0;
    }

    public int GetTeamNum()
    {
        if (CurMatchWidget != null)
            return CurMatchWidget.teamNum;

        return 0;
    }

    public int GetWidgetID()
    {
        if (CurMatchWidget != null)
            return CurMatchWidget.WidgetID;

        return 0;
    }

    public int GetLevelIdx()
    {
        if (CurMatchWidget != null)
            return CurMatchWidget.levelIdx;

        return 0;
    }

    #endregion

    #region transfer
    /// <summary>
    /// Spawns a copy of transferEffect as a child of the bunker. It is placed at transferEffectpos
    /// if that is set, else at the bunker's origin; nothing happens without a prefab.
    /// </summary>
    public void ShowTransferEffect()
    {
        if(transferEffect == null) return;

        GameObject effect =  Object.Instantiate(transferEffect);
        if(effect==null)    return;

        effect.transform.parent = gameObject.transform;
        if(transferEffectpos!=null)
        effect.transform.position = transferEffectpos.position;
        else
        effect.transform.localPosition = new Vector3(0,0,0);
        
    }
    #endregion

    #region bunker vehicle
    public void EnterBunkerVehicle(FController controller)
    {
        FVehicle vehicle = bunkerObject.GetComponentInChildren<FVehicle>();
        if(vehicle== null)
		{
            FDebug.LogError("vehicle is null");
        }

        if(controller is FPlayerController)
        {

        }

    }
    #endregion

    #region ResourceBunker

    /// <summary>
    /// Stores the flag and updates both effects at once only when an FMatchWidget is present;
    /// otherwise, if the flag is true, Update still refreshes the active effect later.
    /// </summary>
    public void SetResourceBunker( bool isResourceBunker )
    {
        this.isResourceBunker = isResourceBunker;

        if( null != CurMatchWidget )
        {
            SetResouceBunkerEffect();

            SetResourceBunkerActiveEffect();
        }
    }

    void SetResourceBunkerActiveEffect()
    {
        // The side is chosen by whether the local player is friendly to this bunker's team number,
        // which is 0 without a widget.
        GameObject kActiveEffectItem = FHUD.IsLocalPlayerFriend( GetTeamNum() ) ? TeammateResBunkerEffect_Active : EnemyResBunkerEffect_Active;
        if ( isResourceBunker )
        {
            if ( null != kActiveEffectItem )
            {
                bool bEffectVisible = true;
                // If any bunker with this BunkerID has IsShowResEffect set, the active effect is
                // shown; with none, or a null list, it is hidden.
                List<FBunker> kNavBunkers = FMatchMapMgr.Instance.GetBunkersByBunkerID( BunkerID );
                if ( null != kNavBunkers )
                {
                    for ( int i = 0, icnt = kNavBunkers.Count;i < icnt;++i )
                    {
                        FBunker kBunker = kNavBunkers[ i ];
                        if ( kBunker.IsShowResEffect )
                        {
                            bEffectVisible = false;
                            break;
                        }
                    }
                }
                kActiveEffectItem.SetActive( !bEffectVisible );
            }
        }
        else
        {
            // Only the effect for the current side is turned off; the other side's effect is left
            // as it is.
            if ( null != kActiveEffectItem && kActiveEffectItem.activeInHierarchy )
            {
                kActiveEffectItem.SetActive( false );
            }
        }
    }

    /// <summary>
    /// Sets the base friend or enemy effect to match isResourceBunker, calling SetActive only when
    /// its state differs.
    /// </summary>
    void SetResouceBunkerEffect()
    {
        GameObject kEffectItem = FHUD.IsLocalPlayerFriend( GetTeamNum() ) ? TeammateResBunkerEffect : EnemyResBunkerEffect ;
        if( isResourceBunker )
        {
            if( null != kEffectItem && !kEffectItem.activeInHierarchy )
            {
                kEffectItem.SetActive( true );
            }
        }
        else
        {
            if( null != kEffectItem && kEffectItem.activeInHierarchy )
            {
                kEffectItem.SetActive( false );
            }
        }
    }
    #endregion

}
