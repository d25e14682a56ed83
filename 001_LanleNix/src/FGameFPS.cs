/*
 * Holds the FPS and mark labels registered with the HUD. The object starts hidden and is activated
 * by whichever Show call arrives first.
 */
using UnityEngine;

public class FGameFPS : MonoBehaviour
{
    public UILabel FpslLabel;
    public UILabel MarkLabel;
    private bool _isFirstShow = true;
    
	// Use this for initialization
	void Start () 
	{
	    if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
	    {
	        FPlayerController.Instance.myHUD.fpsLabel = this;
	    }
	    gameObject.SetActive(false);
	}

    public void ShowFPS(string content)
    {
        // Activates only once; after that the labels are just updated.
        if (_isFirstShow)
        {
            gameObject.SetActive(true);
            _isFirstShow = false;
        }
        FpslLabel.text = content;
    }

    public void ShowMark(int mark)
    {
        if (_isFirstShow)
        {
            gameObject.SetActive(true);
            _isFirstShow = false;
        }
        MarkLabel.text = mark.ToString();
    }
}
