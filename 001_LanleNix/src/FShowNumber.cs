/*
 * Counts a UILabel up from minNum to maxNum. Awake finds the label on goLabel and blanks it. Once
 * startDelay seconds of RealTime have passed, each Update shows minNum plus showSpeed per later
 * second, and stops for good at maxNum.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class FShowNumber : MonoBehaviour
{
    public GameObject goLabel;
    public int minNum;
    public int maxNum;
    public int showSpeed = 4;
    public float startDelay;

    StringBuilder txt = new StringBuilder(64);
    bool showEnd = false;
    int curNum = 0;
    float curTime = 0;
    UILabel uiLabel = null;

	void Awake ()
    {
        if (goLabel == null)
            return;

        if(uiLabel == null)
            uiLabel = goLabel.transform.GetComponent<UILabel>();

        if (uiLabel == null)
            return;

        uiLabel.text = string.Empty;
	}

    void Update()
    {
        if (uiLabel == null)
            return;

        if (showEnd)
            return;

        curTime += RealTime.deltaTime;

        if (curTime < startDelay)
            return;

        // For example, minNum 10, showSpeed 4 and 2.7 s past the delay give (int)20.8 = 20,
        // because the cast truncates.
        curNum = (int)(minNum + showSpeed * (curTime - startDelay));

        if (curNum > maxNum)
        {
            curNum = maxNum;
            showEnd = true;
        }

        txt.Remove(0, txt.Length);
        txt.AppendFormat("{0}", curNum);
        uiLabel.text = txt.ToString();
    }
}
