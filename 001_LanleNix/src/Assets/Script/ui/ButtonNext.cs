/*
 * Sends showNextNews up the parent chain on click; a missing receiver is ignored.
 */
using UnityEngine;

namespace Assets.Script.ui
{
    class ButtonNext : MonoBehaviour
    {
        void Start()
        {
        }

        void OnClick()
        {
            gameObject.SendMessageUpwards("showNextNews", string.Empty, SendMessageOptions.DontRequireReceiver);
        }
    }
}
