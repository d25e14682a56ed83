/*
 * Handles a click on a label. It looks up a URL at the click point and posts
 * "OnTplayPopNewsOpenUrl" with it.
 */
using UnityEngine;
using com.tencent.tplay.comm;
using Logger = com.tencent.tplay.comm.Logger;
namespace com.tencent.tplay.ui
{
	internal class PopNewsClick : MonoBehaviour
	{
		void OnClick()
		{

				UILabel lb_target= GetComponent<UILabel>();
				if(lb_target != null){
				
					// UICamera.lastHit.point is the world-space point where the click ray hit.
					string uri_get =   lb_target.GetUrlAtPosition(UICamera.lastHit.point);
					if( !string.IsNullOrEmpty(uri_get))
					{
						
						Logger.d( "is Url");
						
						NotificationCenter.DefaultCenter().PostNotification(this, "OnTplayPopNewsOpenUrl",uri_get);
						
						
					}
					else
					{
						Logger.d( "not url");
					}
			}
		}
		
		
	}
}
