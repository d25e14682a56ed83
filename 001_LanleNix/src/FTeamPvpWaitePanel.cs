/// <summary>
/// 组队pvp等待界面
/// </summary>
using UnityEngine;


/// <summary>
/// The team PVP click call back.
/// </summary>
public delegate void TeamPvpClickCallBack();

public class FTeamPvpWaitePanel : MonoBehaviour {

	public TeamPvpClickCallBack callBackFunc;
	
	public UILabel tipsconent;
	void Start () {
	
	}
	
	public void OnClickbtn()
	{
		// A click with no callback assigned does nothing instead of throwing.
		if (callBackFunc != null)
		{
			callBackFunc();
		}
	}
}
