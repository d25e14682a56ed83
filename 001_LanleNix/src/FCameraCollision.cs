/*
 * Keeps the camera from clipping into scene geometry by trying a row of candidate camera positions
 * and taking the first one that is clear. SetCameraPoints builds the candidates from the player
 * transform and the controller's current offsets. CollisionPosCheck walks them from m_startId
 * onward. For each candidate, SetCheckPoints places five points around the near clip plane, and
 * CheckCollision raycasts to each from the player. PlayerTransform and CameraController must be
 * assigned, and Start must have run to allocate the arrays and build the layer mask, before any
 * check.
 */
using UnityEngine;
using protocol;


public class FCameraCollision : MonoBehaviour {

    //摄像机的碰撞检测
    //简易版检测
    //用已知的几个点模拟一个长方体，判断改长方体是否与目标发生碰撞
    public int m_startId = 0;
    public string m_collisionLayer = "PvpScene";
    protected Transform m_playerTransform;
    protected Ray m_ray;
    /// <summary>
    /// Bit mask holding only the layer named by m_collisionLayer; built once in Start, so changing
    /// the name later has no effect.
    /// </summary>
    protected int m_mapLayerMask = 0;        //摄像机射线碰撞的物体层
    public int m_cameraPointsNum = 20;          //摄像机空间尝试的位置的个数
    public float m_rightOffset = 0.3f;          //X轴方向的偏移量
    public float m_upOffset = 0.2f;             //Y轴方向的偏移量
    public float m_moveForwardOffset = 0.8f;        //移动到前方的偏移量
    public float m_moveUpOffset = 0.5f;             //移动到上方的偏移量
    public float m_moveRightOffset = 0.5f;          //移动到右方的偏移量
    protected Vector3 m_currentPos = Vector3.zero;        //当前期望的摄像机位置
    protected Vector3 m_startPos = Vector3.zero;         //射线起点
    protected Vector3[] m_checkPoints;                    //碰撞检测点
    protected Vector3[] m_cameraPoints;              //可能的摄像机的位置
    protected float m_curDistanceOffset = 5.0f;          //距离
    protected bool m_isCollisioned = false;          //是否与物体发生碰撞
    protected FCameraController m_cameraController;

    // Use this for initialization
    void Start()
    {
        m_checkPoints = new Vector3[5];
        // Sized once from m_cameraPointsNum, so changing that field after Start must not exceed
        // this length.
        m_cameraPoints = new Vector3[m_cameraPointsNum];
        m_mapLayerMask = 1 << LayerMask.NameToLayer(m_collisionLayer);
    }

    //碰撞检测并调整摄像机位置
    private void CollisionPosCheck()
    {
        SetCameraPoints();
        // If m_startId is at or past m_cameraPointsNum, no candidate is tried and m_currentPos
        // keeps its previous value. If every candidate collides, the last one tried is still used.
        for (int i = m_startId; i < m_cameraPointsNum; i++)
        {
            // Reset for each candidate, so only the current candidate's five rays decide whether
            // the search stops.
            m_isCollisioned = false;
            m_currentPos = m_cameraPoints[i];
            SetCheckPoints();
            // All five points are tested even after a hit; a single hit is enough to reject the
            // candidate.
            for (int j = 0; j < m_checkPoints.Length; j++)
            {
                if (this.CheckCollision(m_checkPoints[j]))
                {
                    m_isCollisioned = true;
                }
            }

            if (!m_isCollisioned)
            {
                break;
            }
        }


        //更新摄像机位置,在有碰撞检测的情况下
        m_cameraController.transform.position = m_currentPos;
    }
    //碰撞检测
    private bool CheckCollision(Vector3 endPos)
    {
        // The ray starts at the player's position, so blockers between the player and the camera
        // count, not blockers around the camera.
        m_startPos = new Vector3(PlayerTransform.position.x, PlayerTransform.position.y, PlayerTransform.position.z);
        m_ray = new Ray(m_startPos, endPos - m_startPos);
        RaycastHit rayHit;

        //与自身距离
        float selfDis = Vector3.Distance(m_startPos, endPos);        //尝试位置与自身距离

        // The ray length equals the distance to the check point, so geometry beyond that point is
        // ignored.
        if (Physics.Raycast(m_ray, out rayHit, selfDis, m_mapLayerMask))        //检测到碰撞物体
        {

            // A hit on the player's own transform does not count as a blocking collision.
            if (rayHit.transform != m_playerTransform)         //且碰撞物体不是自身
            {
                return true;
            }
        }
        return false;

    }

    //设置摄像机期望的点的位置
    protected void SetCameraPoints()
    {
        Vector3 v3;
        // Steps are spread over m_cameraPointsNum - 1 intervals so the last point gets the full
        // offsets. With the defaults (20 points, 0.8 forward), each step moves about 0.042 closer.
        // Point 19 ends up 0.8 nearer, 0.5 higher and 0.5 further left than point 0.
        int index = m_cameraPointsNum - 1;
        float curForwardOffset = m_moveForwardOffset / index;
        float curUpOffset = m_moveUpOffset / index;
        float curRightOffset = m_moveRightOffset / index;
        for (int i = 0; i < m_cameraPointsNum; i++)
        {

            // Point 0 is the unobstructed framing from the controller's distance, vertical and
            // horizontal offsets. Each later index pulls the camera in and up and shifts it toward
            // the player's left.
            v3 = PlayerTransform.position;         //生成摄像机的路径
            v3 -= PlayerTransform.forward * (m_cameraController.CurDistanceOffset - i * curForwardOffset);
            v3 += PlayerTransform.up * (m_cameraController.CurVerticalOffset + i * curUpOffset);
            v3 += PlayerTransform.right * (m_cameraController.CurHorizontalOffset - i * curRightOffset);
            m_cameraPoints[i] = v3;
        }
    }
    //设置检测坐标点
    protected void SetCheckPoints()
    {
        // Check points use the camera's current orientation rather than the candidate's, and sit
        // one near-clip distance in front of the candidate position.
        Vector3 rayCheckPos = m_currentPos + m_cameraController.transform.forward * m_cameraController.camera.nearClipPlane;
        m_checkPoints[0] = rayCheckPos;        //检查摄像机前方
        // The four corners form a box 0.6 wide and 0.4 high at the defaults, approximating the
        // near plane's extent.
        m_checkPoints[1] = rayCheckPos + m_cameraController.transform.right * m_rightOffset + m_cameraController.transform.up * m_upOffset;
        m_checkPoints[2] = rayCheckPos + m_cameraController.transform.right * m_rightOffset - m_cameraController.transform.up * m_upOffset;
        m_checkPoints[3] = rayCheckPos - m_cameraController.transform.right * m_rightOffset + m_cameraController.transform.up * m_upOffset;
        m_checkPoints[4] = rayCheckPos - m_cameraController.transform.right * m_rightOffset - m_cameraController.transform.up * m_upOffset;
    }
    //设置摄像机的距离
    public float DistanceOffset
    {
        get { return m_curDistanceOffset; } set { m_curDistanceOffset = value; }
    }
    //设置角色Transform
    public Transform PlayerTransform
    {
        get { return m_playerTransform; } set { m_playerTransform = value; }
    }
    //设置摄像机
    public FCameraController CameraController
    {
        get { return m_cameraController; } set { m_cameraController = value; }
    }

}
