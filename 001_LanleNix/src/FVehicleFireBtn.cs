/*
 * Counts down a fire button's cooldown each frame and fills its sprite from empty to full as the
 * cooldown ends.
 */
using UnityEngine;

public class FVehicleFireBtn : MonoBehaviour
{
    public UISprite spriteCoolDown;
    public float coolDownRestTime = 0;
    public float coolDown = 5f;

	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (coolDownRestTime > 0)
        {
            coolDownRestTime -= Time.deltaTime;
            if (coolDownRestTime < 0)
                coolDownRestTime = 0;
            // With coolDown 5 and 2 s left, the fill is 1 - 2/5 = 0.6.
            spriteCoolDown.fillAmount = 1 - coolDownRestTime / coolDown;
        }
	}

    public void SetCoolDown(float cdTime)
    {
        // Near-zero times are ignored, which also keeps the fill division away from zero.
        if (cdTime < 0.001f)
            return;
        coolDown = cdTime;
        coolDownRestTime = cdTime;
    }
}
