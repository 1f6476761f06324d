using UnityEngine;
using System;
using Object = UnityEngine.Object;

///<summary>
///Binds a Player preference to the label. 
///</summary>
[RequireComponent(typeof(UILabel))]
public class BindPrefInt : MonoBehaviour {
	
	public PlayerPrefsExt.PrefKeys bindedKey;
	
	private UILabel label;
	
	public string textFormat;
	
	void Start ()
	{		
		label = GetComponent<UILabel>();
		
		// An empty format reuses the label's own text as the format, which should contain {0}.
		if(textFormat == string.Empty)
			textFormat = label.text;
				
		// Updates on change events only, not every frame; OnDestroy unsubscribes.
		PlayerPrefsExt.onPrefChanged += HandleonPrefChanged;				
		UpdateText();
	}
	
	void OnDestroy ()
	{
		PlayerPrefsExt.onPrefChanged -= HandleonPrefChanged;
	}
	
	void HandleonPrefChanged (PlayerPrefsExt.PrefKeys key, string newValue)
	{
		if(key == bindedKey)
		{
			UpdateText();
		}		
	}
	
	void UpdateText()
	{
		// Falls back to 0 when the key has no stored value.
		label.text = string.Format(textFormat, PlayerPrefsExt.GetInt(bindedKey, 0));		
	}
}
