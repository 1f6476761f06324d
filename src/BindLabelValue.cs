/*
 * Reads a property through a PropertyReference every frame and writes it into the sibling UILabel
 * with a composite format string; a null value clears the label.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

///<summary>
///Binds a object property, updates a label whenever it changes
///</summary>
[RequireComponent(typeof(UILabel))]
public class BindLabelValue : MonoBehaviour {
	
	public PropertyReference source;	
	
	private UILabel label;
	
	public string textFormat = "{0}";
	
	void Start ()
	{		
		label = GetComponent<UILabel>();
		
		// An empty format reuses the label's authored text as the format string, so if that text
		// has no {0} the bound value never appears.
		if(textFormat == string.Empty)
			textFormat = label.text;
		
		UpdateText();
	}
	
	void Update ()
	{		
		UpdateText();
	}
	
	void UpdateText()
	{
		object text = source.Get();
		if(text != null) {
			label.text = string.Format(textFormat, text);
		}
		else {
			label.text = string.Empty;
		}
	}
}
