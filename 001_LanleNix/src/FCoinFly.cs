/*
 * Animates one coin along an arc between two local positions. Init takes two TweenPosition
 * components from each of coinX and coinY and sets them up as two legs of 0.4 s each. coinX
 * carries the horizontal motion, first to the midpoint and then to the target. coinY rises above
 * the start and then falls to the target height. Fly schedules ShowGameObject, which starts the
 * tweens, and Update then merges coinX's x and coinY's y into this transform.
 */
using UnityEngine;

public class FCoinFly : MonoBehaviour
{
	private const int Delay_Offset = 1;
	private const float Anim_Dur = 0.4f;
    public const float Fly_Hig = 100f;
    public Transform coinX;
    public Transform coinY;
    private TweenPosition coinXTweenPos1;
    private TweenPosition coinXTweenPos2;
    private TweenPosition coinYTweenPos1;
    private TweenPosition coinYTweenPos2;
    private bool isFly = false;
	private float delay;
	private Vector3  fromPos;
	
	
	private void Awake(){
	}
	
	void OnDestroy ()
	{
		// A ShowGameObject call still pending from Fly would otherwise remain scheduled after the
		// object is gone.
		CancelInvoke("ShowGameObject");
	}
	
	
	public void Init (Vector3 fromPosition,Vector3 toPos){
		fromPos = fromPosition;
		isFly = false;
		gameObject.SetActive(false);
		gameObject.transform.localPosition = fromPos;
        // The first two TweenPosition components on each child are used in component order: index
        // 0 is the first leg and index 1 the second, which starts Anim_Dur later.
        TweenPosition[] tpy = coinY.transform.GetComponents<TweenPosition>();
        if (tpy != null && tpy.Length >= 2) {
            coinYTweenPos1 = tpy[0];
            coinYTweenPos2 = tpy[1];
        }
        TweenPosition[] tpx = coinX.transform.GetComponents<TweenPosition>();
        if (tpx != null && tpx.Length >= 2) {
            coinXTweenPos1 = tpx[0];
            coinXTweenPos2 = tpx[1];
        }
        coinXTweenPos1.transform.localPosition = fromPosition;
        coinXTweenPos2.transform.localPosition = fromPosition;
        coinXTweenPos1.transform.localPosition = fromPosition;
        coinYTweenPos2.transform.localPosition = fromPosition;
        //x 的运动
        coinXTweenPos1.from = new Vector3(fromPos.x, fromPos.y, 0);
        // Example: going from x 440 to x -440 gives a midpoint of 0, so leg one runs from 440 to 0
        // and leg two from 0 to -440.
        coinXTweenPos1.to = new Vector3(fromPos.x + (toPos.x - fromPos.x) / 2, 0, 0);
        coinXTweenPos1.delay = 0;
        coinXTweenPos1.duration = Anim_Dur;

        coinXTweenPos2.from = new Vector3(fromPos.x + (toPos.x - fromPos.x) / 2, 0.0f, 0f);
        coinXTweenPos2.to = new Vector3(toPos.x, 0, 0);
        coinXTweenPos2.delay = Anim_Dur;
        coinXTweenPos2.duration = Anim_Dur;
        //y的运动
        float offset = UnityEngine.Random.Range(-15, 15);
        coinYTweenPos1.from = new Vector3(0, fromPos.y, 0);
        coinYTweenPos1.to = new Vector3(0, fromPos.y + Fly_Hig + offset, 0);
        coinYTweenPos1.delay = 0;
        coinYTweenPos1.duration = Anim_Dur;

        coinYTweenPos2.from = new Vector3(0, fromPos.y + Fly_Hig + offset, 0);
        coinYTweenPos2.to = new Vector3(0, toPos.y, 0);
        coinYTweenPos2.delay = Anim_Dur;
        coinYTweenPos2.duration = Anim_Dur;
	}
	
	private void Update(){
        if (isFly) {
            // Only x is read from coinX and only y from coinY; z keeps its current value.
            transform.localPosition = new Vector3(coinX.localPosition.x, coinY.localPosition.y, transform.localPosition.z);
		}
	}
	
	public void Fly (float delay){
		// The random extra of 0 to 1.5 s spreads out coins that are launched together.
		Invoke ("ShowGameObject",Random.Range(0f,1.5f) + delay);
    }

    public void ShowGameObject() {
        gameObject.transform.localPosition = fromPos;

        if (coinXTweenPos1)
        {
            coinXTweenPos1.enabled = true;
        }
        if (coinXTweenPos2)
        {
            coinXTweenPos2.enabled = true;
        }
        if (coinYTweenPos1)
        {
            coinYTweenPos1.enabled = true;
        }
        if (coinYTweenPos2)
        {
            coinYTweenPos2.enabled = true;
        }

		isFly = true;
		gameObject.SetActive(true);

        // The 0.8 s covers the two Anim_Dur legs.
        Destroy(this.gameObject, 0.8f + delay); 
    }
}
