using UnityEngine;

/// <summary>
/// Sits on a chat label: a click on a [url=...] part of its text hands that url, with the chat
/// line the label shows (if any), to ParseUrl.
/// </summary>
public class FLabelClick : MonoBehaviour
{
    public delegate void ParseUrlFunc(string url, FChatInfo chat = null);

    public ParseUrlFunc ParseUrl;

    void OnClick()
    {
        UILabel label = GetComponent<UILabel>();
        if (label == null || ParseUrl == null)
        {
            return;
        }
        string url = label.GetUrlAtPosition(UICamera.lastHit.point);
        if (string.IsNullOrEmpty(url))
        {
            return;
        }
        FChatItem item = GetComponentInParent<FChatItem>();
        ParseUrl(url, item != null ? item.info : null);
    }
}
