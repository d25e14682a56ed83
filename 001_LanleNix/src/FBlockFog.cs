/*
 * Runs a countdown before the fog block ends. Once StartCountDownLogic arms it, each frame takes
 * the time left from match time and shows a popup whenever the whole second changes. When time
 * runs out, it deactivates its own GameObject.
 */
using UnityEngine;

public class FBlockFog : MonoBehaviour {
	public GameObject fogObject=null;
	private	int lastSecond=-100;
	private bool isCountDowning=false;
	private float	countDownRestTime=3;
	public float delayStartTime=3f;

	void Awake()
	{
		if(fogObject!=null)
		{
			fogObject.SetActive(true);
		}
		FMatchMapMgr.Instance.blockFog=this;
		this.countDownRestTime=this.delayStartTime;
		this.lastSecond=-100;
	}

	void OnAwake()
	{
		FDebug.LogError(this+" OnAwake!!");
	}
	
	void Update()
	{
		if(!isCountDowning)
			return;
		if(FMatchTimerMgr.Instance.GetGameTime()<0.1f)
			return;
		
		if(countDownRestTime<=0)
		{
			isCountDowning=false;
			if(this.gameObject.activeSelf)
				this.gameObject.SetActive(false);
			return;
		}
		// The restTime given to StartCountDownLogic only feeds the first <=0 check. From here on
		// the rest is delayStartTime minus game time: for example 3 - 1.4 = 1.6, shown as second
		// 1. The starting lastSecond of -100 makes the first pass always show a popup.
		countDownRestTime=this.delayStartTime-FMatchTimerMgr.Instance.GetGameTime();
		int	nowSecond=(int)countDownRestTime;
		if(nowSecond!=lastSecond)
		{
			this.lastSecond=nowSecond;
			if(FPopMsgMgr.Instance!=null)
			{
				FPopMsgMgr.Instance.ClearAll();
				FPopMsgMgr.Instance.Show(600,string.Format(FTableMgr.Instance.GetPopMsgStr(238),nowSecond),null);
			}
		}

	}
	
	public void StartCountDownLogic(float restTime)
	{
		this.countDownRestTime=restTime;
		isCountDowning=true;
	}
	
}
