/*
 * Serializable pairing of a weapon prefab, a skill flag and a hidden weapon.
 */
using UnityEngine;
using System;

[Serializable]
public class FWeaponKeyBinder
{
    public FWeapon weaponPrefab;
    public bool bSkillWeapon;

    [HideInInspector]
    public FWeapon gun;
}
