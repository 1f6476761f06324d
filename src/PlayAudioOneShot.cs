/*
 * Plays one random clip from clips at Start, or, when a ScoringObject is on the same object, on
 * each onObjectActivated event instead.
 */
using UnityEngine;


public class PlayAudioOneShot : MonoBehaviour {
	public AudioClip[] clips;
	public bool playOnAwake = true;
	
	void OnEnable(){
		ScoringObject p = GetComponent<ScoringObject> ();
		
		if (p != null) {
			// OnEnable runs before Start, so this stops the Start playback.
			playOnAwake = false;
			p.onObjectActivated += HandleonObjectActivated;
		}
	}
	
	void Start(){
		if (playOnAwake){
			PlayOneShot();
		}
	}
	
	void OnDisable(){
		ScoringObject p = GetComponent<ScoringObject> ();
		
		if (p != null) {
			p.onObjectActivated -= HandleonObjectActivated;
		}
	}
	
	void HandleonObjectActivated (ScoringObject self)
	{
		PlayOneShot ();
	}
	
	void PlayOneShot() 
	{
		// The integer Random.Range excludes its upper bound, so three clips give an index from 0
		// to 2.
		if (audio != null && clips.Length > 0)
			audio.PlayOneShot(clips[Random.Range(0, clips.Length)]);

	}

}
