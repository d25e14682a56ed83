/*
 * On click, asks this object's UILabel for a link under the last UICamera hit point and posts it
 * as OnTplayOpenUrl when one is found; otherwise it only logs.
 */
using UnityEngine;
using com.tencent.tplay.comm;


namespace com.tencent.tplay.ui
{
    class SetClick : MonoBehaviour
    {
        void OnClick()
        {
            UILabel mLabel = GetComponent<UILabel>();
            if(null!=mLabel)
            {
                string modifiedUrl = mLabel.GetUrlAtPosition(UICamera.lastHit.point);
                if (!string.IsNullOrEmpty(modifiedUrl))
                {
                    Logger.d("is Url");
                    NotificationCenter.DefaultCenter().PostNotification(this, "OnTplayOpenUrl", modifiedUrl);
                }
                else
                {
                    Logger.d("not url");
                }
            }           
        }
    }
}
