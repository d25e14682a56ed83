/*
 * Shows an item's effect object only while the item's widget lies strictly inside its scroll
 * view's panel along the scroll direction, comparing world corners every frame. Start caches the
 * widget and the scroll view taken from the UIDragScrollView on the same object; if the effect or
 * any of these is missing, nothing happens.
 */
using UnityEngine;

/// <summary>
/// scrollview 格子脚本
/// </summary>
public class FScrollViewItem : MonoBehaviour 
{
    [Tooltip("拖入特效节点")]
	public GameObject effect;                                                   //格子特效

	UIWidget mWidget;

	UIScrollView mScrollView;

	void Start() 
    {
		mWidget = GetComponent<UIWidget> ();

		UIDragScrollView mDragScrollView = GetComponent<UIDragScrollView> ();
		if(mDragScrollView != null){
			mScrollView = mDragScrollView.scrollView;
		}
	}
	
	void Update() 
    {
		UpdateEffect ();
	}

	//特效显示控制
	void UpdateEffect(){
		if (effect == null || mWidget == null || mScrollView == null) {
			return;
		}

		Vector3[] t_Corners = mWidget.worldCorners;
		Vector3[] t_ScrollViewCorners = mScrollView.panel.worldCorners;

		if (mScrollView.movement == UIScrollView.Movement.Vertical) {
			// Corner 0 is bottom-left and corner 2 is top-right, so the whole item must sit
			// between the panel's edges; touching an edge counts as outside.
			if (t_Corners [0].y > t_ScrollViewCorners [0].y && t_Corners [2].y < t_ScrollViewCorners [2].y) {
				if(effect.activeSelf == false){
					effect.SetActive (true);
				}
			}
			else {
				if(effect.activeSelf){
					effect.SetActive (false);
				}
			}
		}

		if (mScrollView.movement == UIScrollView.Movement.Horizontal) {
			if (t_Corners [0].x > t_ScrollViewCorners [0].x && t_Corners [2].x < t_ScrollViewCorners [2].x) {
				if(effect.activeSelf == false){
					effect.SetActive (true);
				}
			} 
			else {
				if(effect.activeSelf){
					effect.SetActive (false);
				}
			}
		}
	}
}
