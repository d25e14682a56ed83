using UnityEngine;

public class QQButtonClick : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// NGUI sends OnClick to a collider-backed widget; login starts without any extra setup here.
	/// </summary>
	void OnClick () {
		//MSDK初始化在游戏一打开时就自动初始化了。
		MSDK.Instance.loginQQ();
	}
}
