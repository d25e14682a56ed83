/*
 * Holds the HUD widgets assigned in the Unity inspector and, in Start, registers itself with the
 * player's HUD as obleRoUIRoot so other code can reach these widgets through it. It also manages
 * the optional charge slider: Start hides the slider and sets it to 0, and the two setters show it
 * and move it.
 */
using UnityEngine;

/// <summary>
/// 游戏主界面控制器
/// </summary>
public class FGameUICtrl : MonoBehaviour
{
    /// <summary>
    /// 主面板
    /// </summary>
    public UIPanel GameMainPanel;
    public FTeamateMenu TeammateMenu;
    public FPlayerHPBar PlayerHPBar; // 玩家血条
    public FScoreMenu ScoreMenu; // 记分菜单
    public UIImageButton ButtonPause; // 暂停菜单
    public FUICountdownMenu CountdownMenu; // 计时器菜单
    public GameObject PanelGameTime; // 时间菜单
    public FMutiKillMenu MutiKillMenu; // 连杀菜单
    public UIImageButton ButtonNextBunker; // 下一个掩体按钮
    public UIImageButton ButtonPrevBunker; // 上一个按钮
    public UIImageButton ButtonSnipAiming; // 狙击按钮
    public UIImageButton ButtonFire; // 开火
    public UIImageButton ButtonCrouchDown; // 下蹲
    public UIImageButton ButtonSwitchWeapon; // 换枪
    public FAmmoDisplay LabelAmmoDisaplay; // 弹药显示
    public FDamageDirection DamageDirection;
    public GameObject PanelWeaponInfo;
    public GameObject PanelPlayerInfo;
    public FStageTransitionMask stageTransitionMask;

    public UIImageButton ButtonFreeUp;
    public UIImageButton ButtonFreeLeft;
    public GameObject ButtonFreeDirection;

    public GameObject btnSwitchWeapon_IPad;

    public GameObject PreLoadBackground;

    /// <summary>
    /// 蓄力进度条
    /// </summary>
    public UISlider chargeSlider; 

    private void Start()
    {
        // If no player controller exists yet, registration is skipped and obleRoUIRoot is not
        // touched.
        if (null != FPlayerController.Instance)
        {
            FPlayerController.Instance.myHUD.obleRoUIRoot = this;
        }

        // The charge bar starts hidden and empty until a caller shows it and sets a value.
        SetChargeSliderShow(false);
        SetChargeSliderValue(0);
    }

    public void SetChargeSliderShow(bool bShow)
    {
        // With no slider assigned, both setters return without doing anything instead of throwing.
        if (chargeSlider == null)
            return;

        chargeSlider.gameObject.SetActive(bShow);
    }

    public void SetChargeSliderValue(float sValue)
    {
        if (chargeSlider == null)
            return;

        chargeSlider.value = sValue;
    }
}
