using UnityEngine;

/// <summary>
/// The team PVE banner telling that a teammate died; each message shows for showTime seconds.
/// </summary>
public class FUIMultPVEPlayerDiedTips : MonoBehaviour
{
    public UILabel tipsLabel;
    public float showTime = 4f;

    public void PlayShow(string text)
    {
        if (tipsLabel != null)
        {
            tipsLabel.text = text;
        }
        gameObject.SetActive(true);
        CancelInvoke("Hide");
        Invoke("Hide", showTime);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }
}
