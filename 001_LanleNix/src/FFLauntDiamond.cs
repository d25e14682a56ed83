/*
 * Shows a diamond reward popup whose icon tweens replay from the start each time it opens. The
 * count and the OK button appear only after 1.5 seconds. The popup registers itself on
 * FFrontEndHUD in Awake and starts hidden. On OK it hides itself and calls Update on the game
 * root's popUIMgr.
 */
using UnityEngine;

public class FFLauntDiamond : MonoBehaviour {
    public UIWidget itemIcon;
    public UILabel itemNum;

    public GameObject btnOK;

	private UITweener[] tweens;
    void Awake()
    {
        FFrontEndHUD.Instance.FlauntDiamond = this;

		// Tweens under the icon stay off until Show resets and enables them.
		tweens = itemIcon.GetComponentsInChildren<UITweener>();
		if(tweens != null)
		{
			for(int i = 0;i < tweens.Length; i++)
			{
				tweens[i].enabled = false;
			}
		}

        UIEventListener.Get(btnOK).onClick = OnBtnOKClick;

        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        if (FFrontEndHUD.Instance)
        {
            FFrontEndHUD.Instance.FlauntDiamond = null;
        }
    }

    public void SetData(int num)
    {
        // The count gets an x prefix; for example, 3 becomes x3.
        itemNum.text = "x" + num;
    }

    public void Show()
    {
        gameObject.SetActive(true);

		if(tweens != null)
		{
	        for(int i = 0;i < tweens.Length;i++)
			{
				tweens[i].ResetToBeginning();
	            tweens[i].enabled = true;
			}
		}

        itemNum.gameObject.SetActive(false);
        btnOK.SetActive(false);
        // TweenOver runs after the 1.5 s delay to show the hidden count and button.
        Invoke("TweenOver", 1.5f);
    }

    void TweenOver()
    {
        itemNum.gameObject.SetActive(true);
        btnOK.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void OnBtnOKClick(GameObject btn)
    {
        Hide();
        FGameRoot.Instance.popUIMgr.Update();
    }
}
