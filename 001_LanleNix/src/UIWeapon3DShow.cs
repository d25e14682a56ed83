using protocol;
using UnityEngine;

/// <summary>
/// The 3D weapon on the weapon upgrade screen: the weapon's model (its skin's when it wears one)
/// under modelRoot, the camera that draws it, and the glow played when the weapon levels up.
/// Showing another weapon replaces the model; the same weapon and skin keep the one loaded.
/// </summary>
public class UIWeapon3DShow : MonoBehaviour
{
    public Transform modelRoot;
    public GameObject showCamera;
    public GameObject upEffect;

    private GameObject model;
    private int modelResID;
    private int modelAvatarID;

    void Awake()
    {
        FFrontEndHUD.Instance.weapon3DShow = this;
        if (upEffect != null)
        {
            upEffect.SetActive(false);
        }
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance != null && FFrontEndHUD.Instance._weapon3DShow == this)
        {
            FFrontEndHUD.Instance.weapon3DShow = null;
        }
    }

    /// <summary>Loads the weapon's model; false when there is no weapon or its model does not load.</summary>
    public bool SetWeapon3DShow(WeaponDetail_TssSdt detail, int type)
    {
        if (detail == null || detail.iResId == 0)
        {
            ClearModel();
            return false;
        }
        if (model != null && modelResID == detail.iResId && modelAvatarID == detail.iSkinAvatarId)
        {
            return true;
        }
        ClearModel();
        string path = FWeaponUtil.Instance.GetWeaponAdjustAttachmentPath(detail.iResId, detail.iSkinAvatarId, EGraphicLevel.HIGH);
        if (string.IsNullOrEmpty(path))
        {
            return false;
        }
        FLoadReq req = FResourceMgr.CreateLoadReq(path, ELoadResType.Default, null, null);
        FResourceMgr.Instance.Load(req, false);
        if (req == null || req.asset == null)
        {
            return false;
        }
        model = Instantiate(req.asset) as GameObject;
        if (model == null)
        {
            return false;
        }
        model.transform.parent = (modelRoot != null) ? modelRoot : transform;
        model.transform.localPosition = Vector3.zero;
        model.transform.localRotation = Quaternion.identity;
        modelResID = detail.iResId;
        modelAvatarID = detail.iSkinAvatarId;
        return true;
    }

    public void SetWeapon3DVisible(bool visible)
    {
        if (modelRoot != null)
        {
            modelRoot.gameObject.SetActive(visible);
        }
        if (showCamera != null)
        {
            showCamera.SetActive(visible);
        }
        if (!visible && upEffect != null)
        {
            upEffect.SetActive(false);
        }
    }

    public void ShowWeaponUpEffect(bool play)
    {
        if (upEffect != null)
        {
            // Turned off first so that playing again restarts it.
            upEffect.SetActive(false);
            upEffect.SetActive(play);
        }
    }

    private void ClearModel()
    {
        if (model != null)
        {
            Destroy(model);
        }
        model = null;
        modelResID = 0;
        modelAvatarID = 0;
    }
}
