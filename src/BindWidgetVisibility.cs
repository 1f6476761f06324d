/*
 * Enables or disables every UIWidget on this object and its children from a boolean property. The
 * property is polled each frame, but the widgets change only when its value changes.
 */
using UnityEngine;
using System;
using Object = UnityEngine.Object;

///<summary>
///Bind the widget visibility with a property value
///</summary>
[RequireComponent(typeof(UIWidget))]
public class BindWidgetVisibility : MonoBehaviour {
	
	public PropertyReference source;	
	
	private UIWidget[] widgets;
	
	public bool inverseValue;
	
	private bool lastValue;
	
	void Start ()
	{
		widgets = GetComponentsInChildren<UIWidget>();
		// Seeding with the negated value makes the first check see a change, so the initial state
		// is always applied.
		lastValue = !(bool)source.Get();
		
		UpdateVisibility();
	}
	
	void Update ()
	{		
		UpdateVisibility();
	}
	
	void UpdateVisibility()
	{
		bool value = (bool)source.Get();
		if(lastValue != value)
		{
			Array.ForEach(widgets, delegate(UIWidget widget) 
			{
				widget.enabled = !(value == inverseValue); 
			});			
			
			lastValue = value;
		}		
	}
}
