/*
 * Click handler for a share button: OnClick calls shareStuctMessage, whose body is empty.
 * sharePhoto requests a Shot.png screenshot and logs its path under persistentDataPath on Android
 * and dataPath elsewhere.
 */
using UnityEngine;

public class ShareButtonClick : MonoBehaviour {

    void Start () {
        
	}

    private void OnClick()
    {
        shareStuctMessage();
    }

    private void sharePhoto()
    {
        Application.CaptureScreenshot("Shot.png");
        string photoPath;
        if (Application.platform == RuntimePlatform.Android)
	    {
		    photoPath = Application.persistentDataPath;
	    }
	    else
	    {
		    photoPath = Application.dataPath;
	    }

        string photo = photoPath + "/Shot.png";
        Debug.Log("sharePhoto, photoPath=" + photo);
    }

    private void shareStuctMessage()
    {
        
    }
}
