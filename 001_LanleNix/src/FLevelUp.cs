/*
 * Level-up panel on the front-end HUD that compares values before and after a level gain. Awake
 * registers it, wires the continue button, fills the row names from table strings and hides it.
 * SetData fills the rows, Show opens the panel with the continue button locked for two seconds,
 * and the button hides it and calls the pop-up manager's Update.
 */
using System;
using UnityEngine;

[Serializable]
public class FLevelUpProtery
{
	public UILabel name;
	public UILabel lastValue;
	public UILabel curValue;
}
public class FLevelUp : MonoBehaviour
{
	public GameObject btnContinue;
	public UILabel labLastLv;
	public UILabel labCurLv;
	private int[] proteryName = new int[]
	{
		115,
		116,
		153
	};
	public FLevelUpProtery[] protery;
	private void Awake()
	{
		if (FFrontEndHUD.Instance == null)
		{
			return;
		}
		FFrontEndHUD.Instance.levelUpPanel = this;
		UIEventListener.Get(this.btnContinue).onClick = new UIEventListener.VoidDelegate(this.OnBtnContinueClick);
		int rowCount = Mathf.Min(this.protery.Length, this.proteryName.Length);
		for (int i = 0; i < rowCount; i++)
		{
			this.protery[i].name.text = FTableMgr.Instance.GetPopMsgStr(this.proteryName[i]);
		}
		this.Hide();
	}
	private void OnDestroy()
	{
		if (FFrontEndHUD.Instance != null)
		{
			FFrontEndHUD.Instance.levelUpPanel = null;
		}
	}
	public void Show()
	{
		base.gameObject.SetActive(true);
		this.btnContinue.collider.enabled = false;
		// Invoke finds EnableBtnContinue by name, so renaming that method leaves the button
		// locked.
		base.Invoke("EnableBtnContinue", 2f);
	}
	private void EnableBtnContinue()
	{
		this.btnContinue.collider.enabled = true;
	}
	public void Hide()
	{
		base.gameObject.SetActive(false);
	}
	public void SetData(FRoleLvBaseInfo lastLvInfo, FRoleLvBaseInfo curLvInfo)
	{
		if (lastLvInfo == null || curLvInfo == null)
		{
			return;
		}
		this.labLastLv.text = lastLvInfo.lv.ToString();
		this.labCurLv.text = curLvInfo.lv.ToString();
		// Needs at least three rows; the third row shows the level again.
		this.protery[0].lastValue.text = lastLvInfo.hp.ToString();
		this.protery[0].curValue.text = curLvInfo.hp.ToString();
		this.protery[1].lastValue.text = lastLvInfo.power.ToString();
		this.protery[1].curValue.text = curLvInfo.power.ToString();
		this.protery[2].lastValue.text = lastLvInfo.lv.ToString();
		this.protery[2].curValue.text = curLvInfo.lv.ToString();
	}
	private void OnBtnContinueClick(GameObject btn)
	{
		this.Hide();
		FGameRoot.Instance.popUIMgr.Update();
	}
}
