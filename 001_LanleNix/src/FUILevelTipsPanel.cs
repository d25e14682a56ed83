using UnityEngine;

/// <summary>
/// The in-level tips banner: shows one message for a given time. Designer text is translated
/// first; text already translated is passed with needTranslate false.
/// </summary>
public class FUILevelTipsPanel : MonoBehaviour
{
    public UILabel tipsLabel;

    private float hideTime = 0f;
    private bool isInShow = false;

    public bool IsInShow { get { return isInShow; } }

    public void PlayShow(string text, float showTime, bool needTranslate = true)
    {
        if (needTranslate && FTableMgr.Instance != null)
        {
            text = FTableMgr.Instance.TryGetTranslation(text);
        }
        if (tipsLabel != null)
        {
            tipsLabel.text = text;
        }
        gameObject.SetActive(true);
        isInShow = true;
        hideTime = Time.time + showTime;
    }

    void Update()
    {
        if (isInShow && Time.time >= hideTime)
        {
            isInShow = false;
            gameObject.SetActive(false);
        }
    }
}
