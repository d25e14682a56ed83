/*
 * Shows a cutscene boss name banner when a show-name event arrives, and hides the whole panel on a
 * hide-name event. Only the banner at the event's index is left active. Its text and background
 * children restart their scale tweens and load new textures when paths are given. The panel starts
 * hidden, but it registers its listeners in Awake before hiding and removes them in OnDestroy.
 */
using UnityEngine;

public class FCutScenePanel : MonoBehaviour, IEventListener
{
    public GameObject[] BossNameList;

    public uint[] listenKeyList = new uint[2]
    {
			TeamPVEDefs.TeamPVE_CutScene_ShowBossName,
			TeamPVEDefs.TeamPVE_CutScene_HideBossName
    };

    private void Awake()
    {
        AttachEvent();
        base.gameObject.SetActive(false);
    }

    private void Start()
    {
    }

    private void OnEnable()
    {
    }

    private void OnDestroy()
    {
        DetachEvent();
    }

    public bool OnFireEvent(uint key, object param1, object param2)
    {
        if (key == TeamPVEDefs.TeamPVE_CutScene_ShowBossName)
        {
            // Uses a direct cast; a null param1 is skipped.
            FCutSceneShowNameEvent fCutSceneShowNameEvent = (FCutSceneShowNameEvent)param1;
            if (fCutSceneShowNameEvent != null)
            {
                ShowBossName(fCutSceneShowNameEvent.effcetIndex, fCutSceneShowNameEvent.nametexPath, fCutSceneShowNameEvent.namebgPath);
            }
        }
        if (key == TeamPVEDefs.TeamPVE_CutScene_HideBossName)
        {
            HideBossName();
        }
        return false;
    }

    public int GetListenerPriority(uint eventKey)
    {
        return -1;
    }

    public void AttachEvent()
    {
        for (int i = 0; i < listenKeyList.Length; i++)
        {
            FGameRoot.rootEventDispatcher.AttachListenerNow(this, listenKeyList[i]);
        }
    }

    public void DetachEvent()
    {
        for (int i = 0; i < listenKeyList.Length; i++)
        {
            FGameRoot.rootEventDispatcher.DetachListenerNow(this, listenKeyList[i]);
        }
    }

    public void ShowBossName(int index, string path, string bgpath)
    {
        // An out-of-range index does nothing and leaves the panel in its current state.
        if (index >= 0 && index < BossNameList.Length)
        {
            base.gameObject.SetActive(true);
            // Hides every banner first so that only the indexed one shows.
            for (int i = 0; i < BossNameList.Length; i++)
            {
                BossNameList[i].SetActive(false);
            }
            BossNameList[index].SetActive(true);
            Transform child = BossNameList[index].transform.FindChild("Texture_txt");
            if (child != null)
            {
                TweenScale txtTween = child.GetComponent<TweenScale>();
                if (txtTween != null)
                {
                    txtTween.ResetToBeginning();
                    txtTween.enabled = true;
                }
            }
            UITexture uITexture = null;
            if (child != null)
            {
                uITexture = child.GetComponent<UITexture>();
            }
            // A null or empty path keeps the texture already on the widget.
            if (path != null && path != string.Empty && uITexture != null)
            {
                FUICommon.LoadUITexture(path, uITexture);
            }
            child = BossNameList[index].transform.FindChild("Texture_bg");
            if (child != null)
            {
                TweenScale bgTween = child.GetComponent<TweenScale>();
                if (bgTween != null)
                {
                    bgTween.ResetToBeginning();
                    bgTween.enabled = true;
                }
            }
            uITexture = (child != null) ? child.GetComponent<UITexture>() : null;
            if (bgpath != null && bgpath != string.Empty && uITexture != null)
            {
                FUICommon.LoadUITexture(bgpath, uITexture);
            }
        }
    }

    /// <summary>
    /// Deactivates the panel itself; the banners keep their active flags until the next
    /// ShowBossName resets them.
    /// </summary>
    public void HideBossName()
    {
        base.gameObject.SetActive(false);
    }
}
