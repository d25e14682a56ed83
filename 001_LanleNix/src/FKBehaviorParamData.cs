/*
 * Two enums with implicit values counting from 0, so inserting or reordering members renumbers
 * every later one.
 */
using System.Xml.Serialization;
using UnityEngine;

public enum fkBehaviorParamType
{
    None,
    Int,
    Float,
    Vector3,
    SelfUnit,
    TargetUnit,
    SelfPosition,
    TargetPosition,
    ParamFromMethodCall,
    FromParam1,
    FromParam2,
};

public enum fkBehaviorType
{
    None,
    MoveToPos,
    AttackMoveToPos,
    MoveToUnit,
    UseSkillByIndex,
    Evade,
    WalkShooting,
};
