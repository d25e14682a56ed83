/*
 * At start, desiredTag is applied to this object and, recursively, to every descendant; a null or
 * empty tag leaves all tags unchanged.
 */
using UnityEngine;

public class FSetChildrenTag : MonoBehaviour
{
    public string desiredTag;

    private void Start()
    {
        if (string.IsNullOrEmpty(desiredTag)) return;
        gameObject.tag = desiredTag;

        for (int i = 0; i < transform.childCount; i++)
        {
            SetTag(transform.GetChild(i));
        }
    }

    private void SetTag(Transform t)
    {
        t.tag = desiredTag;
        for (int i = 0; i < t.childCount; i++)
        {
            SetTag(t.GetChild(i));
        }
    }
}
