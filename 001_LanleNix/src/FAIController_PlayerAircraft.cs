/*
 * An aircraft controller whose enemyType is fixed at BOT_EXCLUDE_AIRCRAFT.
 */
using UnityEngine;

public class FAIController_PlayerAircraft : FAIController_Aircraft
{
    [HideInInspector]
    public override AircraftEnemyType enemyType
    {
        get
        {
            return AircraftEnemyType.BOT_EXCLUDE_AIRCRAFT;
        }
    }
}
