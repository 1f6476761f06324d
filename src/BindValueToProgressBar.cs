using UnityEngine;
using System;
using Object = UnityEngine.Object;

///<summary>
///Binds a float property to a progressbar.
///</summary>
[RequireComponent(typeof(UISlider))]
public class BindValueToProgressBar : MonoBehaviour {
	
	public PropertyReference source;
	
	private UISlider slider;
	
	void Start ()
	{		
		slider = GetComponent<UISlider>();
	}
	
	void Update ()
	{		
		// The property has to yield a boxed float. NGUI sliders expect a value in 0..1.
		slider.value = (float)source.Get();
	}
}
