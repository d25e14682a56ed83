/*
 * Displays the current kill streak with a countdown bar and a milestone sprite. SetMultiKill shows
 * the panel and refills lastTime to the game manager's streak interval. Update drains lastTime
 * each frame, moving the slider from 1 to 0, and hides the panel when it reaches zero.
 */
using UnityEngine;

public class FMultiKillInfo : MonoBehaviour {

	public float lastTime;

	public UILabel killNumLabel;
	public UISprite performanceSprite;

	public string[] strSpriteName;
    public UISlider cdSlider;

    public int tipsInterval = 4;
	
	void Start ()
    {
        if (FPlayerController.Instance != null && FPlayerController.Instance.myHUD != null)
        {
            FPlayerController.Instance.myHUD.multiKillInfo = this;
        }

        this.gameObject.SetActive(false);
	}
	
	void Update ()
    {
        if(gameObject.activeSelf && lastTime > 0)
        {
            lastTime -= Time.deltaTime;
            cdSlider.value = lastTime / FGameManager.Instance.mutiKillInterval;
        }
        // Update runs only while the object is active, so this hide takes effect on the frame
        // lastTime reaches zero.
        if(lastTime <= 0)
        {
            lastTime = 0;
            this.gameObject.SetActive(false);
        }
	}

	//停止连斩冷却
	public void StopMultiKill()
	{
        lastTime = 0;
		this.gameObject.SetActive(false);
	}

    //设置连斩数
	public void SetMultiKill(int killNum)
    {
        cdSlider.value = 1;
		this.gameObject.SetActive (true);
		killNumLabel.text = killNum.ToString ();
		lastTime = FGameManager.Instance.mutiKillInterval;

        performanceSprite.gameObject.SetActive(true);
		//五连斩
		if(killNum == 5)
		{
			performanceSprite.spriteName = strSpriteName[0];
			return;
		}
		//七连斩
		else if(killNum == 7)
		{
			performanceSprite.spriteName = strSpriteName[1];
			return;
		}
		//十连斩
		else if(killNum == 10)
		{
			performanceSprite.spriteName = strSpriteName[2];
			return;
		}
		//十四连斩
		else if(killNum == 14)
		{
			performanceSprite.spriteName = strSpriteName[3];
			return;
        }
        else
        {
            // Past 14 kills, the top sprite repeats every tipsInterval kills; with the default of
            // 4 that is 18, 22, 26 and so on. Other counts hide the sprite. strSpriteName needs at
            // least four entries.
            int offset = killNum - 14;
            if(offset > 0 && offset % tipsInterval == 0)
            {
                 performanceSprite.spriteName = strSpriteName[3];
                 return;
            }
        }
        performanceSprite.gameObject.SetActive(false);
	}
}
