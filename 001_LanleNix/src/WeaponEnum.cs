/*
 * Two enums. The award type starts at 1, so 0 names no member.
 */
using UnityEngine;


public enum WeaponDecomposeType
{
    DecomposeTypeLearn,
    DecomposeTypeDecompose,
    DecomposeTypeNull,
}

public enum XiaoHaoAwardType
{
    Diamond = 1,
    Gold = 2,
    Score = 3,
}
