/*
 * Rocket that looks one physics step ahead to catch obstacles it would pass through before a
 * collision fires. Update casts along the velocity and skips its own collider, the Pickup and
 * Ceiling layers, and the Player layer in vehicle levels. On a hit it records the point, stores
 * the impact object in projImpactInfo and sets _isCrossObj. The next FixedUpdate moves the rocket
 * to that point and explodes it, and _alreadyCheckCross limits the cast to once per physics step.
 * OnCollide explodes directly only when no look-ahead hit is pending.
 */
using UnityEngine;
public class FProjectile_Rocket : FProjectile
{
    protected bool _isCrossObj;
    protected Vector3 _explodePosition;
    private static int _playerLayer = LayerMask.NameToLayer("Player");

    private bool _alreadyCheckCross;

    /// <summary>
    /// This is read once in Awake, not in Init, so a pooled rocket keeps the value from when it was
    /// created.
    /// </summary>
    private bool _isInVehicleLevel;

    protected override void Awake()
    {
        base.Awake();
        SetTargetType(3);

        _isCrossObj = false;
        _alreadyCheckCross = false;
        _isInVehicleLevel = FSectionMgr.Instance.IsInVehicleLevel();
    }

    protected override void Init()
    {
        base.Init();
        _isCrossObj = false;
        _explodePosition = Vector3.zero;
        _alreadyCheckCross = false;
    }

    protected override void Update()
    {
        base.Update();

        if (_alreadyCheckCross)
            return;

        // Without a rigidbody there is no velocity to cast along, so the rocket relies on
        // OnCollide alone.
        if (_isCrossObj || null == rigidbody)
            return;

        //提前射线检测是否有其他碰撞体会被本枚炮弹碰撞，但是目前碰撞没产生
        _alreadyCheckCross = true;
        // The ray covers one physics step: velocity 50 along forward with fixedDeltaTime 0.02
        // gives a 1-unit cast.
        Vector3 offset = rigidbody.velocity * Time.fixedDeltaTime;
        RaycastHit[] screenHits = Physics.RaycastAll(transform.position, rigidbody.velocity, offset.magnitude, (int)collideLayers);
        if (screenHits == null)
            return;

        for (int i = 0; i < screenHits.Length; i++)
        {
            RaycastHit hit = screenHits[i];
            //如果在载具关卡中，忽略角色的检测
            if (_isInVehicleLevel && hit.transform.gameObject.layer == _playerLayer)
            {
                continue;
            }

            Collider col = hit.collider;
            if (col == collider)
                continue;

            int layer = col.gameObject.layer;
            if (layer == PickupLayer
                || layer == CeilingLayer)
            {
                continue;
            }

            if (projImpactInfo != null)
            {
                //这里的操作是为了保存起炮弹检测到的视野遮挡的障碍物，因为在爆炸的时候需要用到
                projImpactInfo.impactOb = col.gameObject;
                projImpactInfo.impactPos = hit.point;
            }

            _isCrossObj = true;
            _explodePosition = hit.point;
            // Hits come in no set order, so the first hit accepted is not necessarily the nearest.
            break;
        }
    }

    protected override void FixedUpdate()
    {
        // This is reset each physics step so the next Update casts again, unless a hit is already
        // recorded.
        _alreadyCheckCross = false;
        if (!_isCrossObj)
            return;

        transform.position = _explodePosition;
        Explode();
    }

    protected override void OnCollide(Collision c)
    {
        FDamagePart damagePart = c.gameObject.GetComponent<FDamagePart>();
        // Hits on the owner's own damage parts are ignored.
        if (damagePart != null && damagePart.GetOwnerPawn() == ownerPawn)
            return;

        for (int i = 0; i < excludeColLayers.Length; i++)
        {
            if (c.gameObject.layer == LayerMask.NameToLayer(excludeColLayers[i]))
            {
                return;
            }
        }

        if (bDisableRigidBodyWhenCollide && c.gameObject.layer == LayerMask.NameToLayer("Floor"))
        {
            DisableRigidBody(false);
        }

        FAutoRotate ar = GetComponent<FAutoRotate>();
        if (ar != null)
        {
            ar.enabled = false;
        }

        // Only the first collision is timed; a value of zero or less counts as not yet set.
        if (this.firstCollideTime <= 0)
            this.firstCollideTime = Time.time;

        // When the look-ahead has already found a hit, the explosion is left to FixedUpdate at the
        // recorded point.
        if(!_isCrossObj)
            Explode();
    }

    protected override void OnDespawned()
    {
        _isCrossObj = false;
        if(projImpactInfo != null)
            projImpactInfo.Clear();
        base.OnDespawned();
    }

    protected override bool IsRocket()
    {
        return true;
    }

    protected override bool IsGrenade()
    {
        return false;
    }
}
