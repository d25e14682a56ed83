/*
 * Click handler whose OnClick calls MSDK.Instance.loginWX.
 */
using UnityEngine;

public class WXbuttonClick : MonoBehaviour {

    void Start () {
        
	}

    private void OnClick()
    {

		MSDK.Instance.loginWX();

    }
}
