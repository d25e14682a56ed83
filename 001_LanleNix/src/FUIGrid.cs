/*
 * Stacks the active children in one column at x 0, putting the first cell at the top of the
 * attached UIWidget and each next one cellHeight lower.
 */
using UnityEngine;

public class FUIGrid : MonoBehaviour {
	
	public float cellWidth;
	public float cellHeight;
	
	private UIWidget widget;
	
	void Awake()
	{
		if(widget == null)
		{
			widget = this.gameObject.GetComponent<UIWidget>();
			
			if(widget == null)
			{
				FDebug.LogError("can not find UIWidget");
			}
		}
	}
	
	public void Reposition ()
	{
		if(widget == null)
			return ;
		
		// Example: widget 300 high with cells 100 high gives y values 100, 0 and -100.
		float height = (widget.height - cellHeight)*0.5f;
		
		int count = 0;
		for(int i=0; i<transform.childCount; ++i)
		{
			
			Transform t = transform.GetChild(i);
			if (t != null && t.gameObject.activeSelf)
			{
				t.localPosition = new Vector3(0,height-cellHeight*count);
				count ++ ;
			}
		}
	}	
}
