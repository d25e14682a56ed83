/*
 * Shows exactly one of eight state objects for a button, switching them in response to NGUI
 * UIEventListener select, press and hover events. SetActiveTrue hides whatever object curState
 * last recorded and shows the requested one. Awake first hides every state object so that this
 * one-at-a-time rule holds from the start. The isSelected flag chooses between the plain set (up,
 * over, down) and the select set (selectUp, selectOver, selectDown). Releasing a press or ending a
 * hover always returns to the up object of the current set.
 */
using UnityEngine;

public class FSelectButton : MonoBehaviour {

	public GameObject up;
	public GameObject over;
	public GameObject down;
	public GameObject disable;
	
	public GameObject selectUp;
	public GameObject selectOver;
	public GameObject selectDown;
	public GameObject selectDisable;
	
	[HideInInspector]
	public bool selectEnabled;
	
	/// <summary>
	/// Backing flag for selected, reset to false in Awake; press and hover handlers read it to
	/// choose which set of state objects to show.
	/// </summary>
	bool isSelected;
	[HideInInspector]
	public bool selected {
		get {
			return isSelected;
		}
		set {
			isSelected = value;
			if (isSelected) {
				SetActiveTrue(selectUp);
			}
			else {
				SetActiveTrue(up);
			}
		}
	}
	
	[HideInInspector]
	public string text = string.Empty;
	[HideInInspector]
	public bool isEnabled = true;
	
	/// <summary>
	/// The state object shown last, possibly null; SetActiveTrue hides it before showing the next,
	/// so it must always match what is actually visible.
	/// </summary>
	GameObject curState;
		
	void Awake () {
		isSelected = false;
		selectEnabled = false;
		
		// Handlers are added with += so other listeners on the same UIEventListener are kept, and
		// OnDestroy removes exactly these three.
		UIEventListener.Get(gameObject).onSelect += OnBtnSelect;
		UIEventListener.Get(gameObject).onPress += OnBtnPress;
		UIEventListener.Get(gameObject).onHover += OnBtnHover;
		
		// HideAll is needed because curState is still null here, so SetActiveTrue alone could not
		// hide state objects left active in the scene.
		HideAll();
		SetActiveTrue(up);
	}
	
	void OnDestroy () {
		UIEventListener.Get(gameObject).onSelect -= OnBtnSelect;
		UIEventListener.Get(gameObject).onPress -= OnBtnPress;
		UIEventListener.Get(gameObject).onHover -= OnBtnHover;
	}
	
	void OnBtnSelect (GameObject btn, bool select) {
		// While selectEnabled is false, select events are ignored and isSelected only changes
		// through the selected property.
		if (selectEnabled) {
			isSelected = select;
			
			if (isSelected) {
				SetActiveTrue(selectUp);
			}
			else {
				SetActiveTrue(up);
			}
		}
	}
	
	void OnBtnPress (GameObject btn, bool press) {
		if (press) {	
			if (isSelected) {
				SetActiveTrue(selectDown);
			}
			else {
				SetActiveTrue(down);			
			}	
		}
		else {
			if (isSelected) {
				SetActiveTrue(selectUp);
			}
			else {
				SetActiveTrue(up);	
			}
		}
	}
	
	void OnBtnHover (GameObject btn,bool hover) {
		if (hover) {	
			if (isSelected) {
				SetActiveTrue(selectOver);
			}
			else {
				SetActiveTrue(over);			
			}	
		}
		else {
			if (isSelected) {
				SetActiveTrue(selectUp);
			}
			else {
				SetActiveTrue(up);	
			}
		}
	}
	
	/// <summary>
	/// Passing null hides the current object, shows nothing and sets curState to null, so the next
	/// call has nothing to hide.
	/// </summary>
	void SetActiveTrue (GameObject btn) {
		if (curState != null) {
			curState.SetActive(false);
		}
		
		if (btn != null) {
			btn.SetActive(true);
		}
		
		curState = btn;
	}
	
	void HideAll () {
		if (up != null) {
			up.SetActive(false);
		}
		if (over != null) {
			over.SetActive(false);
		}
		if (down != null) {
			down.SetActive(false);
		}
		if (disable != null) {
			disable.SetActive(false);
		}
		
		if (selectUp != null) {
			selectUp.SetActive(false);
		}
		if (selectOver != null) {
			selectOver.SetActive(false);
		}
		if (selectDown != null) {
			selectDown.SetActive(false);
		}
		if (selectDisable != null) {
			selectDisable.SetActive(false);
		}
	}

}
