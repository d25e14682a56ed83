/*
 * Serializable pair of scene objects, an item and its arrow, assigned together.
 */
using System;

using UnityEngine;

[Serializable]
public class LevelType {
    public GameObject item;
    public GameObject arrow;
}
