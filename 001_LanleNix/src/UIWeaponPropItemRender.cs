/*
 * Displays one property row: a name, a current value, an upgraded value with an indicator, and a
 * foreground and background slider. Each setter stores its value and then pushes it to its widget
 * only if that widget is assigned. The name, value and foreground-sprite setters return early when
 * the value is unchanged.
 */
using UnityEngine;

public class UIWeaponPropItemRender : MonoBehaviour
{
	public UISlider slider;
	public UISlider sliderBG;

	public UILabel labelPropertyName;
	public UILabel labelPropertyValue;
	public UISprite indicator;
	public UILabel labelPropertyUpValue;

	private string propertyName = null;
	private string propertyValue = null;
	private string propertyUpValue = string.Empty;

	private float sliderValue = 0f;
	private float sliderBGValue = 0f;
	private string sliderFGValue = string.Empty;

	// Use this for initialization
	void Start() 
	{
		
	}

	#region "property"

	public string PropertyName
	{
		get { return propertyName; }
		set
		{
			if( propertyName == value )
			{
				return;
			}

			propertyName = value;
			if( labelPropertyName )
			{
				labelPropertyName.text = propertyName;
			}

		}
	}

	public string PropertyValue
	{
		get { return propertyValue; }
		set
		{
			if( propertyValue == value )
			{
				return;
			}
			
			propertyValue = value;
			if( labelPropertyValue )
			{
				labelPropertyValue.text = propertyValue;
			}
		}
	}

	public string PropertyUpValue
	{
		get { return propertyUpValue; }
		set
		{
			string strTemp = string.Empty;

			// The up label and indicator appear only when the up value is non-empty and differs
			// from PropertyValue, so PropertyValue should be set first. The raw value is stored
			// even when the label is left empty.
			if( value == string.Empty || value == propertyValue )
			{
				if( indicator )
					indicator.transform.gameObject.SetActive( false );
			}
			else
			{
				if( indicator )
					indicator.transform.gameObject.SetActive( true );
				strTemp = value;
			}

			propertyUpValue = value;
			if( labelPropertyUpValue )
			{
				labelPropertyUpValue.text = strTemp;
			}
		}
	}

	public float SliderValue
	{
		get { return sliderValue; }
		set
		{
			sliderValue = value;
			if( slider )
			{
				// Only the upper end is clamped. For example, 1.4 is stored but the slider shows
				// 1.
				slider.value = Mathf.Min( sliderValue, 1f );
			}
		}
	}

	public float SliderBGValue
	{
		get { return sliderBGValue; }
		set
		{
			sliderBGValue = value;
			if( sliderBG )
			{
				sliderBG.value = Mathf.Min( sliderBGValue, 1f );
			}
		}
	}

	public string SliderFGValue
	{
		get { return sliderFGValue; }
		set 
		{ 
			// The name is stored even when no slider is assigned. It is applied only if the
			// slider's foreground widget is a UISprite.
			if( sliderFGValue == value )
				return ;

			sliderFGValue = value;
			if( slider == null )
				return ;

			UISprite sprFG = slider.foregroundWidget as UISprite;
			if( sprFG )
			{
				sprFG.spriteName = value;
			}
		}
	}
	
	#endregion


}
