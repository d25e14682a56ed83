/*
 * Shows a 3D character model on a UI screen, with the model under SceneNode. The node is "hidden"
 * by moving it to outCameraPosition rather than deactivating it, and "shown" by moving it back to
 * the position captured in Start. ShowCharacter first requires the main role's weapon record. It
 * then loads the avatar prefab and its material only when no model exists or the avatar ID
 * changed, equips the weapon, and shifts the character camera according to a UI pivot. Start
 * registers this instance with the front-end HUD and OnDestroy unregisters it. Start must run
 * before any show call, because ShowSenceNode restores the position Start saved.
 */
using UnityEngine;
using protocol;
using tdrStruct;

public class FShowCharacterController : MonoBehaviour
{
    /// <summary>
    /// UpdatePosition tests only for Right; every other value, including the moving variants, takes
    /// the left pivot.
    /// </summary>
    public enum MoveType
    {
        Left,       // 靠左
        Right,      // 靠右
        LeftToRight,// 从左到右
        RightToLeft,// 从右到左
        InLeft,     // 往左移动一段距离
        InRight     // 往右移动一段距离
    }

    /// <summary>
    /// Cast to int to index CP_Pivot, so CP_Pivot needs a left entry at index 0 and a right entry
    /// at index 1.
    /// </summary>
    public enum Pivot
    {
        Left,   // 靠左
        Right,  // 靠右
    }


    [Tooltip("角色展示使用的摄像机")]
    public Camera CharacterCamera;

    [Tooltip("背景使用的摄像机")]
    public Camera BgCamera;

    [Tooltip("界面的摄像机")]
    public Camera uiCamera;

    

    [Tooltip("3D模型自适应UI的适应点")]
    public Transform[] CP_Pivot;

    [Tooltip("3D模型的父节点")]
    public Transform SceneNode;

    protected UIPlaySound soundPlayer;

    /// <summary>
    /// Parking position used by HideSenceNode; the node stays active and is only moved here.
    /// </summary>
    private Vector3 outCameraPosition = new Vector3(0, 100, 0);

    private FUIShowCharacter mUICharacter;

    /// <summary>
    /// Avatar ID of the loaded model. ShowCharacter compares it to decide whether to reload, and
    /// LoadCharactorMat reads it for the low-level material lookup.
    /// </summary>
    protected int targetAvatarID;


    public int TargetAvatarID
    {
        get
        {
            return targetAvatarID;
        }
        set
        {
            targetAvatarID = value;
        }
    }
    private Vector3 senceNodeOriginalPosition;
    /// <summary>
    /// Records SceneNode's starting position before hiding it, so ShowSenceNode can later put it
    /// back exactly there.
    /// </summary>
    private void Start()
    {
        FFrontEndHUD.Instance.uiShowCharacterCtrl = this;

        if (SceneNode != null)
        {
            senceNodeOriginalPosition = SceneNode.transform.position;
            HideSenceNode();
        }
        // May be null when no UIPlaySound child exists; OnPlayAvatatEquipSound checks it before
        // playing.
        soundPlayer = this.gameObject.GetComponentInChildren<UIPlaySound>();

      
    }

    private void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null)
        {
            FFrontEndHUD.Instance.uiShowCharacterCtrl = null;
        }
    }

    /// <summary>
    /// Loads no model: it only shows the node, re-equips whatever model is already loaded, and
    /// moves the camera. Without a loaded model only the node and camera change.
    /// </summary>
    public void ShowFriendCharacter(int roleResID, int weaponResID, int weaponAvatarResID, MoveType move = MoveType.Right)
    {
        if (SceneNode == null)
        {
            return;
        }

        ShowSenceNode();

        if(mUICharacter)
        {
            mUICharacter.EquipWeapon(weaponResID, weaponAvatarResID);
        }

        // 设置角色的位置
        UpdatePosition(move);
    }

    /// <summary>
    /// 显示角色
    /// </summary>
    /// <param name="move">移动方向</param>
    public void ShowCharacter(MoveType move=MoveType.Left,int avatarID=0)
    {
        // Zero means "not given" and is mapped to the default avatar before any lookup.
        if(avatarID==0)
        {
            avatarID = FGlobalPlayerData.DEFAULT_AVATAR_ID;
        }
        if (SceneNode == null)
        {
            return;
        }

        // The weapon record is needed even when the model is reused. If it is missing, the method
        // returns before ShowSenceNode, so a hidden node stays hidden.
        PlayListDetail mainRolePlayerDetail = StorageModule.Instance.GetPlayerWeaponTakenInfo(StorageModule.Instance.GetMainRoleGID());
        if (mainRolePlayerDetail == null)
        {
            FDebug.LogError("[FShowCharacterController]:ShowCharacter mainRole PlayListDetail is null. GID = " + StorageModule.Instance.GetMainRoleGID());
            return;
        }

        ShowSenceNode();

        // A repeated call with the same ID skips loading and only re-equips the weapon and
        // repositions. The ID is stored before the lookup because LoadCharactorMat reads
        // targetAvatarID.
        if (mUICharacter == null || TargetAvatarID != avatarID)
        {
            TargetAvatarID = avatarID;
            AvatarResDeail resCfg = FRoleManager.Instance.GetRoleUIAvatarResCfg(avatarID, false, EGraphicLevel.INVALID);

            if (resCfg == null)
            {
                return;
            }

            // Order matters: LoadCharactorMat returns at once unless LoadCharactorMode has set
            // mUICharacter.
            LoadCharactorMode(resCfg);
            LoadCharactorMat(resCfg);

        }

        if(mUICharacter)
        {
            //装备武器
            WeaponDetail_TssSdt weaponResCfg = FWeaponUtil.Instance.GetWeaponDetail(mainRolePlayerDetail.iMainHandID);
            // When the main-hand weapon has no config, EquipWeapon(0, 0) is called instead.
            if (weaponResCfg != null)
            {
                mUICharacter.EquipWeapon(weaponResCfg.iResId, weaponResCfg.iSkinAvatarId);
            }
            else
            {
                mUICharacter.EquipWeapon(0, 0);
            }

        }
        

        // 设置角色的位置
        UpdatePosition(move);
    }

    // 加载角色模型
    protected void LoadCharactorMode(AvatarResDeail avatarDertail)
    {
        if (avatarDertail == null)
        {
            return;
        }

        // The previous model is destroyed before the new load. If the load below fails,
        // mUICharacter stays null and later steps are skipped.
        if (mUICharacter != null)
        {
            Destroy(mUICharacter.gameObject);
            mUICharacter = null;
            FGameRoot.UnloadUnusedAssets();
        }

        FLoadReq req = FResourceMgr.CreateLoadReq(FTableMgr.BytesToString(ref avatarDertail.szPrefabPath), ELoadResType.Default);
        FResourceMgr.Instance.Load(req);
        

        // The asset is read right after Load returns; a null request or asset leaves no model.
        if (req == null || req.asset == null)
        {
            return;
        }

        GameObject cmpObject = Instantiate(req.asset) as GameObject;
        if (cmpObject == null)
        {
            return;
        }

        // Null if the prefab has no FUIShowCharacter; the equip and material steps then do
        // nothing.
        mUICharacter = cmpObject.GetComponent<FUIShowCharacter>();

        // Position is assigned after parenting, so the model sits at the world origin rather than
        // at SceneNode's position, turned 180 degrees about Y.
        cmpObject.transform.parent = SceneNode;
        cmpObject.transform.position = Vector3.zero;
        cmpObject.transform.localEulerAngles = new Vector3(0, 180, 0);


    }

    // 加载角色材质
    protected void LoadCharactorMat(AvatarResDeail avatarDertail)
    {
        if (mUICharacter == null)
        {
            return;
        }
        string matlPath = string.Empty;
        // The device name is compared exactly against a fixed list. A match uses the LOW
        // graphic-level config of targetAvatarID, and an empty path if that config is missing. Any
        // other device uses the material path of the config passed in.
        string gpuInfo = SystemInfo.graphicsDeviceName;
        //PowerVR SGX 531 | Immersion.16
        //PowerVR SGX 531ultra | Imagination PowerVR SGX531 | Imagination PowerVR SGX531ultra
        //PowerVR SGX 540
        //HiSilicon K3V2
        if (gpuInfo == "Immersion.16" || gpuInfo == "PowerVR SGX 531" || gpuInfo == "Imagination PowerVR SGX531" || gpuInfo == "Imagination PowerVR SGX531ultra" || gpuInfo == "PowerVR SGX 540" || gpuInfo == "HiSilicon K3V2")
        {
            AvatarResDeail avatarCfg = FRoleManager.Instance.GetRoleUIAvatarResCfg(targetAvatarID, false, EGraphicLevel.LOW);
            if (avatarCfg != null)
            {
                matlPath = FTableMgr.BytesToString(ref avatarCfg.szMatPath);
            }
            else
            {
                matlPath = string.Empty;
            }
        }
        else
        {
            matlPath = FTableMgr.BytesToString(ref avatarDertail.szMatPath);
        }

        FLoadReq req = FResourceMgr.CreateLoadReq(matlPath, ELoadResType.Default);
        FResourceMgr.Instance.Load(req);

        if (req == null || req.asset == null)
        {
            return;
        }

        // Only the first SkinnedMeshRenderer found under the model gets the loaded material.
        SkinnedMeshRenderer cmp = mUICharacter.gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        if (cmp != null)
        {
            cmp.material = req.asset as Material;
        }      
    }

    /// <summary>
    /// 显示3D摄像机
    /// </summary>
    public void Show3DCamera()
    {
        if (null != CharacterCamera)
        {
            CharacterCamera.gameObject.SetActive(true);
        }

        if (null != BgCamera)
        {
            BgCamera.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 隐藏3D摄像机
    /// </summary>
    public void Hide3DCamera()
    {
        if (null != CharacterCamera)
        {
            CharacterCamera.gameObject.SetActive(false);
        }

        if (null != BgCamera)
        {
            BgCamera.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 隐藏角色
    /// </summary>
    public void HideCharacter()
    {
        HideSenceNode();
    }

    /// <summary>
    /// The pivot's world position is projected to screen space through the UI camera. It is then
    /// unprojected by the character camera at depth equal to the camera's negated z, so a camera at
    /// z = -10 uses depth 10. The camera's x then moves by minus that point's x: a point at x = 1.5
    /// moves the camera 1.5 units toward negative x.
    /// </summary>
    private void UpdatePosition(MoveType move)
    {
       
        Vector3 target = Vector3.zero;

        if (move==MoveType.Right)
        {        
            target = uiCamera.WorldToScreenPoint(CP_Pivot[(int)Pivot.Right].position);
            
            float cam_z = CharacterCamera.transform.position.z * -1;
            target = CharacterCamera.ScreenToWorldPoint(new Vector3(target.x, target.y, cam_z));     
        }
        else
        {
            target = uiCamera.WorldToScreenPoint(CP_Pivot[(int)Pivot.Left].position);
            float cam_z = CharacterCamera.transform.position.z * -1;
            target = CharacterCamera.ScreenToWorldPoint(new Vector3(target.x, target.y, cam_z));
        }
       
        if (CharacterCamera)
        {
            Vector3 cam_pos = CharacterCamera.transform.position;
            CharacterCamera.transform.position = new Vector3(cam_pos.x - target.x, cam_pos.y, cam_pos.z);
        }
    }

    /// <summary>
    /// Loads the equip sound named in the local avatar record and plays it. Nothing happens if the
    /// record, the clip or soundPlayer is missing.
    /// </summary>
    public void OnPlayAvatatEquipSound(int avatarID)
    {
        ResAvatarType avatarDetail = StorageModule.Instance.GetLocalAvatarInfo(avatarID);
        if (avatarDetail == null)
        {
            return;
        }

        string audioPath = FTableMgr.BytesToString(ref avatarDetail.stAvatorDesc.szEqiupSound);
        FLoadReq req = FResourceMgr.CreateLoadReq(audioPath, ELoadResType.Default);
        FResourceMgr.Instance.Load(req);

        if (req !=null && req.asset!=null && soundPlayer)
        {
            soundPlayer.audioClip = req.asset as AudioClip;
            soundPlayer.Play();
        }
    }

    /// <summary>
    /// 显示场景节点
    /// </summary>
    private void ShowSenceNode()
    {
        if(SceneNode!=null)
        {
            // Only the position changes; the node's active state is never touched here.
            SceneNode.transform.position = senceNodeOriginalPosition;
        }
    }

    /// <summary>
    /// 隐藏场景节点
    /// </summary>
    private void HideSenceNode()
    {
        if (SceneNode != null)
        {
            SceneNode.transform.position = outCameraPosition;
        }
    }
}
