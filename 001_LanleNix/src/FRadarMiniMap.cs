/*
 * Drives a radar minimap that scrolls a map texture under a fixed player marker, turns that marker
 * with the pawn's yaw and, on bomb maps, shows bomb icons and an edge arrow. Awake picks refresh
 * thresholds from the graphics level and subscribes to the two bomb events. Start reads map size,
 * zoom and centre from the first FPVPMapExportInfo in the scene and loads the texture. Update
 * throttles redraws: UpdatePosition and UpdateRotation each compare against their last stored
 * value and report whether they redrew, and only a redraw pushes the next refresh time forward.
 * OnFireEvent switches bomb icons apart from that timer, and OnDestroy unsubscribes.
 */
using System;
using UnityEngine;

public class FRadarMiniMap : MonoBehaviour, IEventListener
{
    // 小地图的大小
    private const float MINI_MAP_WIDTH = 1024.0f;
    private const float MINI_MAP_HEIGHT = 1024.0f;
    // 小地图部分
    public GameObject mapPart;
    // 小地图上的大地图纹理
    public UITexture miniMapTexure;
    // 玩家部分
    public GameObject playerPart;
    // 记录上一次的玩家的位置
    Vector3 lastPlayerPosition = Vector3.zero;
    // 记录上一次的玩家的方向
    Vector3 lastFaceDir = Vector3.zero;
    // 地图中心位置
    Vector3 mapCenterPosition;
    // 地图左下角的位置
    Vector3 mapLeftBottomPosition;

    /// <summary>
    /// _refreshTime is the minimum gap in seconds between redraws; Update skips all work while
    /// Time.time is below _nextRefreshTime.
    /// </summary>
    private float _refreshTime = 0;
    private float _nextRefreshTime = 0;
    /// <summary>
    /// Changes smaller than these are ignored: distance in world units, yaw in degrees.
    /// </summary>
    private float _minRefreshDistance = 0;
    private float _minRefreshAngle = 0;
  
    //地图缩放倍率
    private float ZoomRate = 1.0f;
    /// <summary>
    /// These defaults stay in effect only when Start finds no FPVPMapExportInfo.
    /// </summary>
    private float mapWidth = 80;
    private float mapHeight = 70;
    public FController obController;

    public GameObject ourBombIcon;

    public GameObject enemyIcon;

    public GameObject normalBombIcon;

    public GameObject arrowObject;

    /// <summary>
    /// Distance of the arrow from the minimap centre; Awake sets it to 70, replacing any inspector
    /// value.
    /// </summary>
    public float dis = 0f;

    public bool IsHasBomb = false;
    /// <summary>
    /// 注册事件
    /// </summary>
    void Awake()
    {
        dis = 70f;

        // Higher levels redraw sooner and react to smaller changes; every level other than HIGH
        // and MIDDLE gets the coarsest values.
        switch (FSystemSetting.GetGraphicLevel())
        {
            case EGraphicLevel.HIGH:
                _refreshTime = 0.04f;
                _minRefreshDistance = 0.05f;
                _minRefreshAngle = 3f;
                break;
            case EGraphicLevel.MIDDLE:
                _refreshTime = 0.06f;
                _minRefreshDistance = 0.10f;
                _minRefreshAngle = 6f;
                break;
            default:
                _refreshTime = 0.08f;
                _minRefreshDistance = 0.20f;
                _minRefreshAngle = 8f;
                break;
        }

        // With optimisation disabled the thresholds drop to the HIGH values while _refreshTime
        // keeps the level's value, and Update also ignores the timer.
        if (FPVPManger.DISABLE_RADAR_MAP_OPTIMIZE)
        {
            _minRefreshDistance = 0.05f;
            _minRefreshAngle = 3f;
        }
        AttachEvent();
        enemyIcon.SetActive(false);
        ourBombIcon.SetActive(false);
    }

	void Start ()
    {


        FPVPMapExportInfo[] mapInfos = UnityEngine.Object.FindObjectsOfType<FPVPMapExportInfo>();
        // With no export info the method returns before the texture load and bomb setup, so the
        // defaults above remain and the bomb icon and arrow keep their scene state.
        if (mapInfos == null || mapInfos.Length < 1)
        {
            FDebug.LogError("there is no FPVPMapExportInfo in map!");
            return;
        }
        if (mapInfos.Length >= 2)
        {
            FDebug.LogError("There is more than one FPVPMapExportInfo in sence, count=" + mapInfos.Length);
        }
        mapWidth = mapInfos[0].MapWidth;
        mapHeight = mapInfos[0].MapHeight;
        ZoomRate = mapInfos[0].ZoomRate;
        mapCenterPosition = mapInfos[0].MiniMapCenterPosition;
        mapLeftBottomPosition = mapInfos[0].MiniMapCenterPosition - new Vector3(mapWidth / 2, 0,mapHeight /2);
        // 加载小地图
        LoadMiniMapTexture(mapInfos[0].MiniMapTexurePath);

        if (miniMapTexure != null)
        {
            // The texture is scaled by the same ZoomRate that multiplies the offset in
            // UpdatePosition, keeping the two aligned.
            miniMapTexure.transform.localScale = new Vector3(ZoomRate,ZoomRate,ZoomRate);
        }

        IsHasBomb = mapInfos[0].IsHasBomb;
        // On maps without a bomb the arrow stays hidden, because UpdatePosition only touches it
        // when IsHasBomb is set.
        if (mapInfos[0].IsHasBomb)
        {
            normalBombIcon.SetActive(true);
            arrowObject.SetActive(true);
        }
        else
        {
            normalBombIcon.SetActive(false);
            arrowObject.SetActive(false);
        }
    }

    void LoadMiniMapTexture(string miniMapPath)
    {
        if (miniMapPath == string.Empty)
        {
            return;
        }

        // The asset is read straight after Load; a missing asset clears the texture and logs the
        // path.
        FLoadReq req = FResourceMgr.CreateLoadReq(miniMapPath);
        FResourceMgr.Instance.Load(req);
        if(req != null && req.asset != null)
        {
            miniMapTexure.mainTexture = req.asset as Texture;
        }
        else
        {
            miniMapTexure.mainTexture = null;
            FDebug.LogError("load texture=" + miniMapPath + " failed");
        }
    }
    /// <summary>
    ///  退出销毁时注销事件
    /// </summary>
    void OnDestroy()
    {
        DetachEvent();
    }

    /// <summary>
    /// 每帧更新
    /// </summary>
    void Update ()
    {
        // 大于由距离值换算出的时间值之后，才进行更新
        if (!FPVPManger.DISABLE_RADAR_MAP_OPTIMIZE && Time.time < _nextRefreshTime)
            return;

        FController playerController = FPlayerController.Instance;
        if (playerController != null && mapPart != null)
        {
            // The two results are kept in separate variables so both methods always run; joining
            // the calls with || would skip UpdateRotation whenever the position changed.
            bool result1 = UpdatePosition(playerController);
            bool result2 = UpdateRotation(playerController);
            if (result1 || result2)
            {
                // The timer only advances after a real redraw, so when nothing changed the checks
                // repeat next frame.
                _nextRefreshTime = Time.time + _refreshTime;
            }
        }

    }
    /// <summary>
    /// 位置更新
    /// </summary>
    /// <param name="playerController"></param>
    bool UpdatePosition(FController playerController)
    {
        // 若几乎不变，则不更新
        if (Utility.IsSameVector3(playerController.transform.position, lastPlayerPosition, _minRefreshDistance))
            return false;

        // 必须在下面的方法调用前调用
        lastPlayerPosition = playerController.transform.position;

        Vector3 disVector = playerController.transform.position - mapCenterPosition;

        // 计算大地图的偏移
        disVector.y = 0;
        Vector3 offsetPos = Vector3.zero;
        // The texture moves opposite to the player so the marker stays put; world z maps to
        // texture y. With mapWidth 80 and ZoomRate 1, a player 10 units east of the centre gives x
        // = -10 / 80 * 1024 = -128.
        offsetPos.x = -disVector.x / mapWidth * MINI_MAP_WIDTH * ZoomRate;
        offsetPos.y = -disVector.z / mapHeight * MINI_MAP_HEIGHT * ZoomRate;
        miniMapTexure.transform.localPosition = offsetPos;

        // Unit direction of the texture offset, which points opposite the player's displacement
        // from mapCenterPosition.
        Vector3 pos = miniMapTexure.transform.localPosition.normalized;


        if (IsHasBomb == true)
        {
            
            
            // The arrow hides only while the offset lies within 130 on x and 90 on y: an offset of
            // -128, 0 hides it, while -200, 0 shows it at -70, 0 with dis 70.
            if (Mathf.Abs(miniMapTexure.transform.localPosition.x) < 130f)
            {
                if (Mathf.Abs(miniMapTexure.transform.localPosition.y) < 90f)
                {
                    arrowObject.SetActive(false);
                }
                else
                {
                    arrowObject.SetActive(true);
                }
            }
            else
            {
                arrowObject.SetActive(true);
            }

            arrowObject.transform.localPosition = pos * dis;
        }
        return true;
    }

    /// <summary>
    /// 角度更新
    /// </summary>
    /// <param name="playerController"></param>
    bool UpdateRotation(FController playerController)
    {
        // Without a pawn the marker keeps its last rotation.
        if (playerController.MyPawn == null)
            return false;

        // 得到当前玩家方位
        Vector3 facedir = playerController.MyPawn.transform.eulerAngles;
        // 如果变化不大，则不更新
        if (Mathf.Abs(lastFaceDir.y - facedir.y) < _minRefreshAngle) return false;
        // 记录玩家上次的角度
        lastFaceDir = facedir;
        // 调整玩家方位
        Vector3 EulerAngle = new Vector3(0, 0, -facedir.y);
        // The marker turns about z by the negated world yaw, so a yaw of 90 gives a local z of
        // -90.
        playerPart.transform.localEulerAngles = EulerAngle;
        return true;
    }
    void UpdatePlayerPosition()
    {

    }

    //IEventListener
    public bool OnFireEvent(uint key, object param1, object param2)
    {
        // The icon shown depends on whether the local player's team equals BombTeamNum; every
        // branch of this method returns false.
        if (key == FEventDefine.PVP_EVENT_BOMB_ACTIVE)
        {

            normalBombIcon.SetActive(false);
            if (FPlayerController.Instance.teamNum == FPVPManger.Instance.BombTeamNum)
            {
                ourBombIcon.SetActive(true);
            }
            else
            {
                enemyIcon.SetActive(true);
            }
            
            return false;
        }
        else if (key == FEventDefine.PVP_EVENT_BOMB_KILLED)
        {
            // Restores the neutral bomb icon and hides both team icons.
            normalBombIcon.SetActive(true);
            enemyIcon.SetActive(false);
            ourBombIcon.SetActive(false);
            return false;
        }

        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        // Every event key gets the same priority.
        return -1;
    }

    public void AttachEvent()
    {
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.PVP_EVENT_BOMB_ACTIVE);
        FGameRoot.rootEventDispatcher.AttachListenerNow(this, FEventDefine.PVP_EVENT_BOMB_KILLED);
    }

    public void DetachEvent()
    {
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.PVP_EVENT_BOMB_ACTIVE);
        FGameRoot.rootEventDispatcher.DetachListenerNow(this, FEventDefine.PVP_EVENT_BOMB_KILLED);
    }
}
