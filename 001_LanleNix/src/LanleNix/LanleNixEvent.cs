/*
 * Three enums of integer codes: special attack points, throw types and animation property types.
 */
using UnityEngine;


public enum eSpecialAttackPoint
{
    //注意修改这个之后要修改 mapeditor中 battleMap对应的东西
    None = 0,
    Call = 1,
    Follow = 2,
    Seat0 = 3,
    /// <summary>
    /// Implicit values follow Seat0, so Seat1 is 4 and Seat12 is 15.
    /// </summary>
    Seat1,
    Seat2,
    Seat3,
    Seat4,
    Seat5,
    Seat6,
    Seat7,
    Seat8,
    Seat9,
    Seat10,
    Seat11,
    Seat12,
}

namespace LanleNix
{
    public enum ThrowType
    {
        ThrowType_Missile,
        ThrowType_Grenade,
        ThrowType_HighDamage,
        ThrowType_Move,
        ThrowType_Fire,
    }

    public enum AnimPropertyType
    {
        PROPERTY_TYPE_BOOL,
        PROPERTY_TYPE_INT
    }
}
