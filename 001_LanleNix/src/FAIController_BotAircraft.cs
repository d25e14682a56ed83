/// <summary>
/// Bot aircraft with a fixed enemy type, which faces its target only while shooting and stops all
/// its skills when it dies.
/// </summary>
public class FAIController_BotAircraft : FAIController_Aircraft
{
    [UnityEngine.HideInInspector()]
    public override AircraftEnemyType enemyType
    {
        get
        {
            return AircraftEnemyType.MERCENARY_AND_PLAYER;
        }
    }
    public override void UpdateRotation()
    {
        if (this.MyState == FAIController.EAIState.AIState_Shooting)
        {
            if (this.enemyTarget == null)
            {
                return;
            }
            this.transform.LookAt(new UnityEngine.Vector3(this.enemyTarget.transform.position.x, this.transform.position.y, this.enemyTarget.transform.position.z));
        }
    }
    public override void OnDied(UnityEngine.GameObject sender)
    {
        // Death notices about other objects are ignored.
        if (sender != base.gameObject)
        {
            return;
        }
        base.OnDied(sender);
        this.StopAllSkill(false);
    }
}
