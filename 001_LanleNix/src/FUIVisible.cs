/*
 * Shows or hides its own GameObject by toggling its active state.
 */
using UnityEngine;

public class FUIVisible : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
