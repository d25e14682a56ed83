/*
 * Drives one teammate's resource and health display from the pawn passed to InitData. InitData
 * subscribes to that pawn's health event, picks the starting HP-bar or death layout, loads an icon
 * and shows the object. After that, health changes arrive through OnPawnHealthChanged, and
 * UpdateRes is called from outside with each new resource total. UpdateRes briefly shows the gain
 * before showing the new total.
 */
using System.Collections;
using UnityEngine;

public class FInGameGetResTeammateInfo : MonoBehaviour
{
    public UITexture TextureIcon;
    public UILabel CurTotalResLabel;
    public GameObject AddResLayout;
    public UILabel AddResLabel;
    public UISlider HpSlider;
    public GameObject HPBar;
    public GameObject DeathLayout;
    public FPawn Pawn { get; private set; }
    public int CurRes { get; private set; }
    public float AddScoreShowTime = 0.4f;

    /// <summary>
    /// Handle of the running AddScore coroutine, or null when none is running; UpdateRes uses it to
    /// cancel an earlier animation.
    /// </summary>
    private Coroutine _addScoreCoroutine;

    /// <summary>
    /// Records which of HPBar or DeathLayout is showing, so the health handler only swaps layouts
    /// when health crosses zero.
    /// </summary>
    private bool _inDeathState;
    private bool _isPlayer;
    
    private void OnDestroy()
    {
        if (null != Pawn)
        {
            // Removes the handler so the pawn stops calling into this destroyed component.
            Pawn.OnHealthChanged -= OnPawnHealthChanged;
            Pawn = null;
        }
    }

    public void InitData(FPawn pawn)
    {
        Pawn = pawn;
        Pawn.OnHealthChanged += OnPawnHealthChanged;

        _isPlayer = pawn == FPlayerController.Instance.MyPawn;

        // Health at or below zero counts as dead from the start; a living pawn leaves the HP bar
        // as it is until the first health change.
        _inDeathState = Pawn.Health <= 0;

        if (_inDeathState)
        {
            HPBar.SetActive(false);
            DeathLayout.SetActive(true);
        }

        // The icon is loaded only when score data exists for the pawn's ID: the local player's own
        // icon, otherwise the icon for the role ID.
        PlayerScoreData playerData = FPVPManger.Instance.FindScoreData(pawn.GetID());
        if (playerData != null)
        {
            if (_isPlayer)
            {
                MSDKUserMgr.Instance.GetSelfIcon(ref TextureIcon);             
            }
            else
            {
                MSDKUserMgr.Instance.GetUserIcon(playerData.roleId.ToString(), ref TextureIcon);                
            }
        }

        gameObject.SetActive(true);
    }

    public void UpdateRes(int curRes, int preRes)
    {
        CurRes = curRes;

        // Shows the old total first. Example: UpdateRes(150, 120) shows 120 and "30", then 150
        // after AddScoreShowTime.
        CurTotalResLabel.text = preRes.ToString();

        // Stopping the earlier coroutine drops its pending label write; the new coroutine writes
        // the final value itself.
        if (null != _addScoreCoroutine)
        {
            StopCoroutine(_addScoreCoroutine);
        }

        _addScoreCoroutine = StartCoroutine(AddScore(curRes, preRes));
    }

    IEnumerator AddScore(int curRes, int preRes)
    {
        AddResLabel.text = (curRes - preRes).ToString();
        AddResLayout.SetActive(true);
        yield return new WaitForSeconds(AddScoreShowTime);
        CurTotalResLabel.text = curRes.ToString();
        AddResLayout.SetActive(false);

        _addScoreCoroutine = null;
    }

    void OnPawnHealthChanged(int health)
    {
        if (_inDeathState)
        {
            // Leaves death only on a health value above zero, restoring the bar filled to the new
            // health.
            if (health > 0)
            {
                // Fill is a 0–1 ratio, e.g. health 30 of maxHealth 120 gives 0.25.
                HpSlider.value = health / (float)Pawn.maxHealth;

                HPBar.SetActive(true);
                DeathLayout.SetActive(false);

                _inDeathState = false;
            }
        }
        else
        {
            if (health <= 0)
            {
                HPBar.SetActive(false);
                DeathLayout.SetActive(true);

                _inDeathState = true;
            }
            else
            {
                HpSlider.value = health / (float)Pawn.maxHealth;
            }
        }
    }
}
