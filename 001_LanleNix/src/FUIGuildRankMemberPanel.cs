/*
 * Shows or hides its own game object on request and has no other behavior.
 */
using UnityEngine;

public class FUIGuildRankMemberPanel : MonoBehaviour
{
    public FUIGuildRankMemberPanel()
    {
    }

    void Start()
    {
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
