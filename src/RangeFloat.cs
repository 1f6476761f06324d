/*
 * Serializable min/max pair that maps clamped inputs onto the range or picks a random value within
 * it.
 */
using UnityEngine;

[System.Serializable]
///<summary>
///Range object
///</summary>
public class RangeFloat{
	
	public float min;
	public float max;
	
	public RangeFloat(float min, float max) { this.min = min; this.max = max; }
	
	public override string ToString ()
	{
		return "(" + min.ToString("F2") + " -> " + max.ToString("F2") + ")";
	}
	
	public float Sample(float value)
	{
		value = (value < -1f) ? -1f : (value > 1f) ? 1f : value;
		// Maps -1 to min, 0 to the midpoint and 1 to max; for a range of 10 to 20, an input of 0.5
		// gives 10 + 5 × 1.5 = 17.5.
		return (min + ((max - min) / 2f) * (1f + value));
	}
	
	public float Sample01(float value)
	{
		value = (value < 0f) ? 0f : (value > 1f) ? 1f : value;
		return (((max - min) * value) + min);
	}
	
	public float randomValue
	{
		get { return Random.Range(min, max); }
	}
}
