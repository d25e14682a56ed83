/*
 * Inspector data component that holds a map name and a challenge-map flag; it has no behaviour of
 * its own.
 */
using UnityEngine;

public class FPVEMapInfo : MonoBehaviour
{
    public string MapName;

	public bool isChlgMap; // 如果是挑战模式地图：true。否则false。

    void Start()
    {
    }
}
