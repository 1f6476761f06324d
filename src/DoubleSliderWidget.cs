/*
 * Animates two UISliders from their current values to min/max and cur/max with a single iTween
 * value tween from 0 to 1. The label is refreshed as the current bar moves.
 */
using UnityEngine;


///<summary>
///Double progressbar widget
///</summary>
public class DoubleSliderWidget : MonoBehaviour {
	
	public UISlider minSlider;
	public UISlider curSlider;
	public UILabel valueLabel;
	
	private float maxValue;
	private float minValue;
	
	private float minFrom;
	private float minTo;
	
	private float curFrom;
	private float curTo;
	
	private float labelScaleFactor;
	
	public string labelFormat = "N0";
	
	public void SetValue (float min, float cur, float max, float labelScale)
	{
		iTween.Stop(this.gameObject);
		
		maxValue = max;
		
		minValue = min;
		minFrom = minSlider.value; 
		minTo = min / max;
		
		curFrom = curSlider.value;
		curTo = cur / max;
				
		// The label is scaled so a full bar reads labelScale. With max 200, cur 50 and labelScale
		// 100, the bar ends at 0.25 and the factor is 0.5. The label's first argument ends at 200
		// × 0.25 × 0.5 = 12.5 and its second is 100.
		labelScaleFactor = labelScale / max;
		
		iTween.ValueTo(this.gameObject,iTween.Hash("from",0,"to",1f,
													"onupdate","OnSliderUpdate"));		
	}
	
	void OnSliderUpdate (float value)
	{
		minSlider.value = minFrom + (minTo - minFrom) * value;
		curSlider.value = curFrom + (curTo - curFrom) * value;
		
		valueLabel.text = string.Format(labelFormat, (maxValue * curSlider.value * labelScaleFactor), 
												(maxValue * labelScaleFactor));
	}
}
