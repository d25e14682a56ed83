using UnityEngine;
using com.tencent.tplay.comm;

namespace com.tencent.tplay.ui
{
    /// <summary>
    /// The join button of a news entry: a click sends the entry's link to observers of
    /// "OnTplayOpenUrl", as a tapped link in the text does (SetClick).
    /// </summary>
    class ButtonJoin : MonoBehaviour
    {
        private string strUrl = string.Empty;

        public void setUrl(string url)
        {
            strUrl = url == null ? string.Empty : url;
        }

        void OnClick()
        {
            if (!string.IsNullOrEmpty(strUrl))
            {
                NotificationCenter.DefaultCenter().PostNotification(this, "OnTplayOpenUrl", strUrl);
            }
        }
    }
}
