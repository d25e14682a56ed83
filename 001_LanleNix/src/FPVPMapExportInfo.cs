/*
 * Holds per-scene PVP map settings: map id, minimap size, texture path, centre and zoom, and bomb
 * options. On Awake, when the scene was not entered from the front end, it switches to PVP mode
 * itself. It then marks the player controller as started and copies the free-move flag. In PVP
 * mode it also logs an error when this scene's map id differs from the id FPVPManger holds.
 */
using UnityEngine;

public class FPVPMapExportInfo : MonoBehaviour
{
    public int PVPMapId = 1;

    [Tooltip("小地图图片对应实际场景的实际宽度")]
    public float MapWidth = 80.0f;

    [Tooltip("小地图图片对应实际场景的实际高度")]
    public float MapHeight = 70.0f;

    public string MiniMapTexurePath = "$(Resources)prefabs/UI/MiniMap/PVP_Snow_02_MiniMap";

    [Tooltip("地图中心坐标，用于校对小地图")]
    public Vector3 MiniMapCenterPosition;

    [Tooltip("小地图缩放比率")]
    public float ZoomRate = 1.0f;

    public bool isFreeMovePVP;

    public Vector3 bombPostion;

    public bool IsHasBomb;

	void Awake()
	{
		if (!FGlobalMiscData.Instance.bEnterFromFrontEnd)
		{
			FGlobalMiscData.Instance.gameMode = JalvoLiaMode.Pvp;
            FPlayerController controller = FPlayerController.Instance;
            if (null != controller)
            {
                controller.IsPVPGameStarted = true;
            }
            FGlobalMiscData.Instance.isFreeMoveMode = this.isFreeMovePVP;
		}
        // The mode is set first, so a scene opened directly also gets the map id check.
        if (FGlobalMiscData.Instance.IsPVPMode() && this.PVPMapId != FPVPManger.Instance.PVPMapId)
        {
            FDebug.LogError(this + "found cheat, FPVPManger.Instance.PVPMapId=" + FPVPManger.Instance.PVPMapId + ", PVPMapId=" + this.PVPMapId);
        }
	}

    /// <summary>
    /// Calls OnGameStarted on every FPVPMovableCollider found in the scene.
    /// </summary>
    private void TestStartMovableCollider()
    {
        FPVPMovableCollider[] objs = GameObject.FindObjectsOfType<FPVPMovableCollider>();
        if (null != objs)
        {
            for (int i = 0; i < objs.Length; ++i)
            {
                objs[i].OnGameStarted();
            }
        }
    }

}
