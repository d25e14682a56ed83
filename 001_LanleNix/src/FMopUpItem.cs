/*
 * Holds one result entry's labels and item slots and, after a half-second real-time delay, hides
 * its effect object once the entry's widget moves partly outside the clipping panel; on disable it
 * clears the item icon textures.
 */
using UnityEngine;

public class FMopUpItem : MonoBehaviour
{
	public enum ItemType
	{
		Voice,
		Result,
		Finish,
	}

	public ItemType type;
	public UILabel title;
	public UILabel gold;
	public UILabel exp;
	public FUIItem[] items;
	public UIWidget widget;
	public UIPanel svPanel;

    public GameObject effect;
    /// <summary>
    /// Counts down from 0.5 seconds of real time, and the out-of-view check only runs once it drops
    /// below zero.
    /// </summary>
    private float delayUpdateEffect;

	// Use this for initialization
	void Awake ()
	{
        delayUpdateEffect = 0.5f;
	    if (effect)
	    {
            effect.SetActive(true);
	    }
	}
	
	void Update()
	{
        if (effect == null || widget == null || svPanel == null)
	    {
	        return;
	    }

        if (delayUpdateEffect < 0 && effect.activeSelf)
	    {
            Vector3[] selfArray = widget.worldCorners;
            Vector3[] parentArray = svPanel.worldCorners;

	        // In NGUI's worldCorners, index 0 is bottom-left and index 2 is top-right, so this
	        // fires when the widget's bottom is below the panel's bottom or its top is above the
	        // panel's top.
	        if (selfArray[0].y < parentArray[0].y ||
	            selfArray[2].y > parentArray[2].y)
	        {
	            // Nothing in this class turns the effect back on after this point.
	            effect.SetActive(false);
	        }
	    }

	    if (delayUpdateEffect>0)
	    {
            delayUpdateEffect -= RealTime.deltaTime;
	    }
	}

	void OnDisable()
	{
		if (items!=null)
		{
			for (int i=0;i<items.Length;++i)
			{
				// Each slot is used directly, so every element of items must be assigned.
				if (items[i].itemIcon!=null)
				{
					items[i].itemIcon.mainTexture = null;
				}
			}
		}
	}
}
