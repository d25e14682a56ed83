/*
 * Forwards a click to the role panel, asking it to show this button's index.
 */
using UnityEngine;

public class FUIPVPRoleButton : MonoBehaviour {
	
	public int index;
	public FUIPVPRolePanel rolePanel;
	public UILabel NameLabel;
	void Start () {
	
	}
	
	public void ClickButton()
	{
		rolePanel.ShowInddex(index);	
	}
}
