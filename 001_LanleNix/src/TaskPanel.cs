/*
 * Serializable groups of UI references for an achievement entry and a per-role damage row.
 */
using System;
using UnityEngine;

[Serializable]
public class Achievement
{
    public UISprite star;
    public UILabel name;
}

/// <summary>
/// 角色伤害控件
/// </summary>
[Serializable]
public class RoleDamage
{
    public GameObject go;

    public UITexture icon;
    public UILabel name;
    public UILabel damage;

    public UISlider damageSlider;
}
