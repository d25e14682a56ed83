/*
 * Displays one comparison row: a property name, a current value, an upgraded value and an up or
 * down indicator. The name and value setters skip unchanged values. PropertyUpValue compares
 * against the stored PropertyValue to decide whether the indicator and up label are shown.
 * SetIndicatorType chooses the indicator's sprite and visibility separately.
 */
using UnityEngine;

public class UIWeaponUpItemRender : MonoBehaviour
{
	public UILabel labelPropertyName;
	public UILabel labelPropertyValue;
	public UISprite indicator;
	public UILabel labelPropertyUpValue;

	private string propertyName = null;
	private string propertyValue = null;
	private string propertyUpValue = string.Empty;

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
			
			// Because this compares against the stored PropertyValue, PropertyValue must be set
			// first. An empty or identical up value hides the indicator and clears the label, but
			// the raw value is still stored.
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
	#endregion

	// flag > 0 show green up indicator, flag = 0 hide indicator, flag < 0 show red down indicator
	public void SetIndicatorType( int flag )
	{
		if( indicator == null )
		{
			return ;
		}

		if( flag > 0 )
		{
			indicator.spriteName = "weapon_greenup";
		}
		else if( flag < 0 )
		{
			indicator.spriteName = "weapon_reddown";
		}
		
		// Flag 0 hides the indicator and keeps its previous sprite. Both this method and
		// PropertyUpValue toggle the indicator, so whichever is called last decides its
		// visibility.
		if( flag == 0 )
		{
			indicator.gameObject.SetActive( false );
		}
		else
		{
			indicator.gameObject.SetActive( true );
		}
	}
}
