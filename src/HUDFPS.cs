using UnityEngine;

public class HUDFPS : MonoBehaviour
{
	public float updateInterval = 0.5F;
	 
	float accum = 0; // FPS accumulated over the interval
	int frames = 0; // Frames drawn over the interval
	float timeleft; // Left time for current interval
	 
	// Use this for initialization
	void Start()
	{
		timeleft = updateInterval;
	}
	 
	// Update is called once per frame
	void Update()
	{
		timeleft -= Time.deltaTime;
		// Sums instantaneous fps scaled by timeScale; a paused frame (no time passes) adds 0.
		accum += Time.deltaTime > 0 ? Time.timeScale/Time.deltaTime : 0;
		++frames;
		 
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// This is the mean of per-frame fps values, not total frames divided by elapsed time.
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			DebugHUD.Log("FPS", format);
			
			// Resets to the full interval, so any overshoot below zero is discarded.
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
	 
}
