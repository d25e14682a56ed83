/*
 * Launches a burst of coins. Fly starts the coin sound after the given delay, then creates CoinNum
 * copies of the coinFlyGo template under this object. It resets each copy's local transform and
 * passes the same start, end and delay to the copy's FCoinFly Init and Fly.
 */
using UnityEngine;

public class FCoinFlyMgr : MonoBehaviour
{
	public GameObject	coinFlyGo;
	public AudioSource 	coinAudio;
	private int CoinNum = 40;
	private int AudioTime = 3;
	
	private const float Audio_Play_Delay = 0f;
	
	private void Awake(){
		
	}
	
	public void Fly(Vector3 fromPos,Vector3 toPos,float delay){
        if (coinAudio)
        {
            coinAudio.PlayDelayed(delay);
		}
		coinFlyGo.transform.localPosition = fromPos;
		for(int i=0;i<CoinNum;i++){
			GameObject go = Object.Instantiate(coinFlyGo);
			go.transform.parent = gameObject.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localRotation = new Quaternion(0,0,0,0);
			go.transform.localPosition = Vector3.zero;
			FCoinFly fcoinFly = go.GetComponent<FCoinFly>();
			fcoinFly.Init(fromPos,toPos);
			fcoinFly.Fly(delay);
		}
	}
	
}
