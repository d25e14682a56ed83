/*
 * Posts a tab-switch notification carrying iNewsType as text when NGUI reports a click; CNews
 * parses it into TAB_CURE.
 */
using UnityEngine;
using com.tencent.tplay.comm;

namespace com.tencent.tplay.ui
{
    class CTopButton : MonoBehaviour
    {
        public int iNewsType = 0;

        void Start()
        {

        }

        void OnClick()
        {
            NotificationCenter.DefaultCenter().PostNotification(this, "OnTplayNewsTabSwitch", iNewsType.ToString());
        }
    }
}
