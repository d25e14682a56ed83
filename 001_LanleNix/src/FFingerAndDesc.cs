using UnityEngine;

/// <summary>
/// A pointing finger with a line of help beside it. Its prefab holds one child per
/// FingerAndDescType, named after it; Show turns on that child and hides the others.
/// </summary>
public class FFingerAndDesc : MonoBehaviour
{
    public void Show(FingerAndDescType type)
    {
        gameObject.SetActive(true);
        string name = type.ToString();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform child = transform.GetChild(i);
            child.gameObject.SetActive(child.name == name);
        }
    }
}
