/*
 * Holds an inspector-set integer prefab type id on its GameObject.
 */
using UnityEngine;

public class FPrefabHelper : MonoBehaviour
{
    public int prefabTypeId = 0;

    // Use this for initialization
    void Start()
    {

    }

    public void ReplacePrefab(Object newPrefab)
    {
    }
}
