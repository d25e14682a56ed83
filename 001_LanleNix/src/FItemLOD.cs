/*
 * Each time the object is enabled, reapplies the effect quality setting to its whole hierarchy.
 */
using UnityEngine;

public class FItemLOD : MonoBehaviour {
    void OnEnable() {
        FSystemSetting.SetEffectQualityRecursively(gameObject);
    }
}
