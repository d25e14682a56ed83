/*
 * Extends FPawn only with three Inspector fields; its Start, Update and InitProperties overrides
 * just call the base versions.
 */
using UnityEngine;


using protocol;


[AddComponentMenu("TDS/Pawns/SnowFoxPawn")]
public class FSnowFoxPawn : FPawn
{
    //诅咒技能需要
    public int partnerResId; //诅咒者ResID
    public float skillPower;
    public float demageValue;

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }

    public override void InitProperties()
    {
        base.InitProperties();
    }
}
