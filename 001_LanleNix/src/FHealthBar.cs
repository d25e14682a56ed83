/*
 * Shows a pooled enemy health bar for a pawn that is not human-controlled, parented under a shared
 * EnemyBlood node of the HUD's main game panel. Init finds or creates that node, retrying every
 * second until the HUD chain exists, and only then sets _isInited. Each public call that needs the
 * node either runs at once or starts a coroutine that waits frame by frame for _isInited and then
 * runs the private twin. Calls that act on m_Blood do nothing until SpwanBloodBar has spawned the
 * bar.
 */
using UnityEngine;
using System.Collections;

public class FHealthBar : MonoBehaviour
{
    public FUIBlood m_Blood;
    private FPawn OwnerPawn;

    private GameObject m_BloodObj;
    private GameObject m_EnemyIconPrefab;

    /// <summary>
    /// Set only at the end of a successful Init. The Wait coroutines poll it once per frame.
    /// </summary>
    private bool _isInited = false;

    //血条头顶的距离范围
    public float m_minDis = 0.1f;
    public float m_maxDis = 0.7f;

    public bool IsShowNameAndLevel = true;

    private Transform _bloodParent;

	void Start ()
    {
        Init();
	}
	
    void OnDestroy()
    {
        // The bar is destroyed after a short delay rather than returned to the pool. If
        // DeSpwanBloodBar already ran, m_Blood is null and nothing is destroyed.
        if (m_Blood != null)
        {
            Destroy(m_Blood.gameObject, 0.01f);
        }

        OwnerPawn = null;
    }

    private void _SpwanBloodBar()
    {
        if (null != m_BloodObj)
            return;

        // The prefab is loaded once per component. The PVP check is read only on this first load,
        // so a later mode change keeps the cached prefab.
        if (m_EnemyIconPrefab == null)
        {
            string resname = (FGlobalMiscData.Instance.IsPVPMode() ? "HealthBarEnemyIcon_PVP" : "HealthBarEnemyIcon");
            FLoadReq req = FResourceMgr.CreateLoadReq(FDefaultValues.Instance.GetString(resname), ELoadResType.UI_InGame);
            FResourceMgr.Instance.Load(req);
            if (req == null || req.asset == null)
            {
                FDebug.LogError("Load EnemyIcon failed!");
                return;
            }
            
            m_EnemyIconPrefab = (GameObject)req.asset;
        }

        m_BloodObj = FPoolUtils.Spawn(m_EnemyIconPrefab, EPoolType.Default);

        if (m_BloodObj)
        {
            // The local transform is reset after reparenting so the bar sits exactly at
            // _bloodParent's origin, unrotated and at unit scale.
            m_BloodObj.transform.parent = _bloodParent;
            m_BloodObj.transform.localPosition = Vector3.zero;
            m_BloodObj.transform.localEulerAngles = Vector3.zero;
            m_BloodObj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);

            m_Blood = m_BloodObj.GetComponent<FUIBlood>();
            if (m_Blood)
            {
                // Bot owners get the bar without an owner here. SetOwnerPawn can still assign one
                // later.
                if (!(OwnerPawn is FBotPawn))
                {
                    //配置一下
                    m_Blood.SetOwner(OwnerPawn, this);
                }
            }
            else { FDebug.LogError("GetComponent<FUIBlood>() failed! m_BloodObj=" + m_BloodObj); }
        }
    }

    IEnumerator WaitSpwanBloodBar()
    {
        while (!_isInited)
            yield return new WaitForEndOfFrame();
        _SpwanBloodBar();
    }

    /// <summary>
    /// A second call before Init finishes starts another coroutine, but the m_BloodObj check in
    /// _SpwanBloodBar makes it return without spawning twice.
    /// </summary>
    public void SpwanBloodBar()
    {
        if (null != m_BloodObj)
            return;

        if (!_isInited)
        {
            StartCoroutine(WaitSpwanBloodBar());
        }
        else
        {
            _SpwanBloodBar();
        }
    }

    public void DeSpwanBloodBar()
    {
        // Clearing both references lets a later SpwanBloodBar spawn a fresh bar.
        if (null != m_BloodObj)
        {
            FPoolUtils.Despawn(m_BloodObj, EPoolType.Default);
            m_Blood = null;
            m_BloodObj = null;
        }
    }

    void Init()
    {
        // Init exits early once a bar exists, which also stops any further Invoke retries.
        if (m_Blood != null)
        {
            return;
        }
        // If the owner is human-controlled, the method returns below without setting _isInited, so
        // any Wait coroutine keeps polling and no parent is assigned.
        if (OwnerPawn == null)
        {
            OwnerPawn = GetComponent<FPawn>();
        }
        //如果是人操作的就不显示血条
        if (OwnerPawn.IsHummanControlled())
            return;
        if (FPlayerController.Instance == null || 
            FPlayerController.Instance.myHUD == null || 
            FPlayerController.Instance.myHUD.obleRoUIRoot == null ||
            FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel == null)
        {
            // Retries by method name one second later, so renaming Init breaks this call without a
            // compile error.
            Invoke("Init", 1.0f);
            return;
        }
        Transform obleRoUI = FPlayerController.Instance.myHUD.obleRoUIRoot.GameMainPanel.transform;
        // All health bars share one EnemyBlood child: the first Init to get here creates it and
        // later ones reuse it.
        Transform t = obleRoUI.FindChild("EnemyBlood");
        GameObject go = null;
        if (null == t)
        {
            go = new GameObject("EnemyBlood");
            go.transform.parent = obleRoUI;
            go.transform.localPosition = Vector3.zero;
            go.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            go = t.gameObject;
        }
        _bloodParent = go.transform;

        _isInited = true;
    }

    IEnumerator WaitCreateAndSetOwnerPawn(FPawn ownerPawn)
    {
        while (!_isInited)
            yield return new WaitForEndOfFrame();

        _SetOwnerPawn(ownerPawn);
    }

    private void _SetOwnerPawn(FPawn ownerPawn)
    {
        // Has effect only once a bar is spawned. An owner passed earlier is dropped, not stored.
        if (m_Blood != null)
        {
            m_Blood.SetOwner(ownerPawn, this);
        }
    }

    public void SetOwnerPawn(FPawn ownerPawn)
    {
        if (!_isInited)
        {
            StartCoroutine(WaitCreateAndSetOwnerPawn(ownerPawn));
        }
        else
        {
            _SetOwnerPawn(ownerPawn);
        }
    }

    IEnumerator WaitCreateAndRefreshLevel()
    {
        while (!_isInited)
            yield return new WaitForEndOfFrame();

        _RefreshLevel();
    }

    void _RefreshLevel()
    {
        if (null != m_Blood)
        {
            m_Blood.RefreshLevel();
        }
    }

    public void RefreshLevel()
    {
        if (!_isInited)
        {
            StartCoroutine(WaitCreateAndRefreshLevel());
        }
        else
        {
            _RefreshLevel();
        }
    }
    
    IEnumerator WaitCreateAndRefreshName()
    {
        while (!_isInited)
            yield return new WaitForEndOfFrame();
        _RefreshName();
    }

    void _RefreshName()
    {
        if (null != m_Blood)
        {
            m_Blood.RefreshName();
            m_Blood.RefreshTitle();
        }
    }

    public void RefreshName()
    {
        if (!_isInited)
        {
            StartCoroutine(WaitCreateAndRefreshName());
        }
        else
        {
            _RefreshName();
        }
    }

    IEnumerator WaitCreateAndSetEnemyBloodVisible(bool bVisible)
    {
        while (!_isInited)
            yield return new WaitForEndOfFrame();
        _SetEnemyBloodVisible(bVisible);
    }

    void _SetEnemyBloodVisible(bool bVisible)
    {
        if (null != m_Blood)
        {
            m_Blood.SetVisiable(bVisible);
        }
    }

    public void SetEnemyBloodVisible(bool bVisible)
    {
        if (!_isInited)
        {
            StartCoroutine(WaitCreateAndSetEnemyBloodVisible(bVisible));
        }
        else
        {
            _SetEnemyBloodVisible(bVisible);
        }
    }

    IEnumerator WaitCreateAndSetHpRatio(float ratio)
    {
        while (!_isInited)
            yield return new WaitForEndOfFrame();
        _SetHPRatio(ratio);
    }

    void _SetHPRatio(float ratio)
    {
        if (null != m_Blood)
        {
            m_Blood.SetHpRatio(ratio);
        }
    }

    public void SetHpRatio(float ratio)
    {
        if (!_isInited)
        {
            StartCoroutine(WaitCreateAndSetHpRatio(ratio));
        }
        else
        {
            _SetHPRatio(ratio);
        }
    }

    public void ShowKillerIcon(bool isShow)
    {
        // Unlike the other setters, this does not wait for Init, so a call made before the bar
        // exists is dropped.
        if (null != m_Blood)
        {
            m_Blood.ShowKillerIcon(isShow);
        }
    }
}
