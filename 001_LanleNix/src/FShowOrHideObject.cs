/*
 * Activates or deactivates entries of an inspector-set object list by index. Indices out of range
 * and null entries are ignored.
 */
using UnityEngine;

public class FShowOrHideObject : MonoBehaviour
{
    public GameObject[] objects;

    public void HideObject( int idx )
    {
        if (idx >= 0 && idx < objects.Length && objects[ idx ] != null )
        {
            objects[idx].SetActive(false);
        }
    }

    public void ShowObject(int idx)
    {
        if (idx >= 0 && idx < objects.Length && objects[idx] != null)
        {
            objects[idx].SetActive(true);
        }
    }
}
