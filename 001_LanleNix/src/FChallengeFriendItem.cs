using UnityEngine;

/// <summary>
/// Holds the avatar textures, VIP labels and click listener of one friend entry; parallel arrays
/// are expected to be filled in the inspector.
/// </summary>
public class FChallengeFriendItem : MonoBehaviour 
{
	/// <summary>
	/// 好友头像
	/// </summary>
	public UITexture[] friend;
	/// <summary>
	/// 好友vip等级文字
	/// </summary>
	public UILabel[] friendVip;

	[TooltipAttribute("好友项UI事件监听")]
	public UIEventListener friendItemEvent; 

	void Start () 
	{

	}
}
