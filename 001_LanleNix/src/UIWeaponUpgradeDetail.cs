/*
 * Shows weapon upgrade experience with two labels and two sliders, and animates the current
 * slider. SetExpInfo fills the labels and sliders and stores the current fill as the stop point;
 * SetPlayAnimation then arms Update, which sweeps the slider through full wraps before stopping
 * and calling the callback.
 */
using UnityEngine;

public class UIWeaponUpgradeDetail : MonoBehaviour
{
	public delegate void ANIMATE_CALLBACK(bool isConfirmed);

	public UILabel labelCurGetExp;

	public UILabel labelNeedGetExp;

	public UISlider curSlider;

	public UISlider upSlider;

	private float endValue = 0.5f;

	private bool bPlay;

	private int playTimes;

	public ANIMATE_CALLBACK callBack;

	protected bool isQualityUp;

	private void Awake()
	{
		if ((bool)labelCurGetExp)
		{
			labelCurGetExp.text = string.Empty;
		}
		if ((bool)labelNeedGetExp)
		{
			labelNeedGetExp.text = string.Empty;
		}
	}

	private void Update()
	{
		if (!bPlay || playTimes < 0)
		{
			return;
		}
		if (!curSlider)
		{
			return;
		}
		if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			playTimes = 1;
		}
		// At 2 per second, a full wrap from 0 to 1 takes half a second.
		curSlider.value += 2f * Time.deltaTime;
		// With times 3, the slider wraps twice, then makes a final run to endValue.
		if (playTimes > 1)
		{
			if (FMathTools.isEqualFloat(curSlider.value, 1f) || curSlider.value > 1f)
			{
				curSlider.value = 0f;
				playTimes--;
			}
		}
		else if (FMathTools.isEqualFloat(curSlider.value, endValue) || curSlider.value > endValue)
		{
			curSlider.value = endValue;
			if (callBack != null)
			{
				callBack(isQualityUp);
			}
			bPlay = false;
		}
	}

	public void SetPlayAnimation(int times, ANIMATE_CALLBACK fun, bool qualityUp)
	{
		bPlay = true;
		playTimes = times;
		callBack = fun;
		isQualityUp = qualityUp;
		if ((bool)upSlider)
		{
			upSlider.value = 0f;
		}
	}

	public void SetExpInfo(int curLevelExp, int nextLevelExp, int curExp, int getExp, int limitExp)
	{
		if ((bool)labelCurGetExp)
		{
			labelCurGetExp.text = getExp.ToString();
		}
		if ((bool)labelNeedGetExp)
		{
			labelNeedGetExp.text = limitExp.ToString();
		}
		float levelExpSpan = nextLevelExp - curLevelExp;
		if ((bool)curSlider)
		{
			// For a level span of 100 to 200 and curExp 150, this gives 0.5, capped at 1.
			curSlider.value = Mathf.Min((curExp - curLevelExp) / levelExpSpan, 1f);
			endValue = curSlider.value;
		}
		if ((bool)upSlider)
		{
			if (getExp == 0)
			{
				upSlider.value = 0f;
			}
			else
			{
				// Shows the projected fill once getExp is added.
				upSlider.value = Mathf.Min((curExp + getExp - curLevelExp) / levelExpSpan, 1f);
			}
		}
	}
}
