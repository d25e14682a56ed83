/*
 * Lazily builds a round indicator for its game object. AddUI loads the configured indicator prefab
 * and parents an instance under the HUD's UI root with an identity local transform. It then binds
 * the indicator to this object with a 3 s duration and hides it. Both the indicator property and
 * Update retry this until the player HUD and its UI root exist.
 */
using UnityEngine;

/// <summary>
/// 为对象挂载一个用于显示时间的指示器
/// </summary>
public class FRoundIndicatorOwner : MonoBehaviour
{
    /// <summary>
    /// RoundIndicator对象
    /// </summary>
    private FRoundIndicator _indicator = null;

    /// <summary>
    /// ui名称，fmap里面的ui名称
    /// </summary>
    public string uiName = "BombIndicator";

    /// <summary>
    /// 指示器对象
    /// </summary>
    [HideInInspector]
    public FRoundIndicator indicator
    {
        get
        {
            if (_indicator == null)
            {
                AddUI();
            }
            return _indicator;
        }
    }

    void Update()
    {
        // Reading indicator already tries AddUI, so creation keeps being retried every frame while
        // the HUD is not ready.
        if (indicator == null)
        {
            AddUI();
        }
    }

    void AddUI()
    {
        if (FPlayerController.Instance == null
            || FPlayerController.Instance.myHUD == null
            || FPlayerController.Instance.myHUD.obleRoUIRoot == null)
        {
            return;
        }
        FLoadReq req = FResourceMgr.CreateLoadReq(
            FDefaultValues.Instance.GetString("RoundIndicator"),
            ELoadResType.UI_InGame,
            null,
            null);
        if (req == null)
        {
            return;
        }

        FResourceMgr.Instance.Load(req, false);

        if (req.asset == null)
        {
            return;
        }

        GameObject ui = Instantiate(req.asset) as GameObject;
        if (ui == null)
        {
            return;
        }

        ui.name = uiName;
        ui.transform.parent = FPlayerController.Instance.myHUD.obleRoUIRoot.transform;

        ui.transform.localPosition = Vector3.zero;
        ui.transform.localEulerAngles = Vector3.zero;
        ui.transform.localScale = new Vector3(1, 1, 1);

        _indicator = ui.transform.GetComponent<FRoundIndicator>();
        if (_indicator == null)
        {
            return;
        }

        _indicator.SetOwner(gameObject);
        _indicator.duration = 3.0f;

        // Stays hidden until a caller runs Begin on it.
        _indicator.Hide();
    }
}
