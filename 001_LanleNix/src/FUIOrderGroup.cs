/*
 * Serializable list of UITweener references that can be set as a group in the inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class FUIOrderGroup
{
    public UITweener[] tweens;
}
