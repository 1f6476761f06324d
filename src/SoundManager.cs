/*
 * Plays background music on this object's AudioSource, either one looping track or a playlist
 * advanced by a self-restarting coroutine, along with one-shot effects for collisions, scoring
 * hits and level-ups. Awake reads the Music preference, subscribes to preference changes and game
 * events, and stops music when it is off. Collision sounds are limited by distance to the player,
 * by a per-frame count that Update resets, and by a minimal gap between time-limited sounds.
 * StopMusic halts the playlist as well as the track, because it stops every coroutine on this
 * component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The audio property used for music refers to this required AudioSource.
/// </summary>
[RequireComponent (typeof (AudioSource))]
public class SoundManager : MonoBehaviour {

	public bool randomMusic = true;
	public float minSoundTimeout = 0.1f; //minimal time between sounds in seconds
	public float musicVolume = 1f;
	public MaterialSound[] soundBinding;
	public AudioClip defaultCollisionSound;
	int soundsThisFrame; //how many sounds has been played in current frame
	

	/// <summary>
	/// muteMusic forces this false only in Awake; a later Music preference change overwrites it
	/// from the stored value.
	/// </summary>
	private bool isMusicOn;
	public AudioClip[] musicClips;

  public bool musicAutoPlay;

	/// <summary>
	/// Index of the track the parameterless PlayMusic plays next.
	/// </summary>
	int currentMusicTrack = 0;
	/// <summary>
	/// Time.time of the last sound PlaySoundLimited let through.
	/// </summary>
	float lastSoundTime=0;

	public bool muteMusic;

	public ScoringObjectSounds[] scoringObjectBinding;

	void Awake()
	{
		// Read with default true before subscribing, so storing that default for a first run does
		// not call this component's handler.
		isMusicOn = PlayerPrefsExt.GetBool(PlayerPrefsExt.PrefKeys.Music,true);
		if(muteMusic){
			isMusicOn=false;
		}
		Debug.Log ("SoundManager > music is "+isMusicOn);
		PlayerPrefsExt.onPrefChanged+=HandleonPrefChanged;
		UpdateMusicState();
	  if(musicAutoPlay){PlayMusic();}

		// GameRoot.Game must already exist when Awake runs.
		GameRoot.Game.onHitScoringObject+=HandleonHitScoringObject;
		GameRoot.Game.onPlayerLevelChanged+=HandleonPlayerLevelChanged;
		
	}

	public AudioClip levelupSound;
	/// <summary>
	/// PlayOneShot plays alongside the current music clip without replacing it.
	/// </summary>
	void HandleonPlayerLevelChanged ()
	{
		if(levelupSound!=null){
			audio.PlayOneShot(levelupSound);
		}
	}

	/// <summary>
	/// Handles the onHitScoringObject event.
	/// </summary>
	/// <param name="objectRef">Object ref.</param>
	/// <param name="score">Score.</param>
	void HandleonHitScoringObject (ScoringObject objectRef, int score)
	{
		foreach(ScoringObjectSounds osounds in scoringObjectBinding){
			if(osounds.scoringObject == objectRef.objectType){
				AudioClip[] clips = osounds.sounds;
				if(clips.Length==0){
					return;
				}
				AudioSource.PlayClipAtPoint(clips[Random.Range(0,clips.Length)],GameRoot.Player.position);
				break;
			}
		}
	}

	/// <summary>
	/// Handles the onPrefChanged event.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="newValue">New value.</param>
	void HandleonPrefChanged (PlayerPrefsExt.PrefKeys key, string newValue)
	{
		if(key==PlayerPrefsExt.PrefKeys.Music){
			isMusicOn = bool.Parse(newValue);
			UpdateMusicState();
		}
	}

	/// <summary>
	/// The count therefore covers the sounds played between two Update calls.
	/// </summary>
	void Update(){
		soundsThisFrame = 0;
	}


	/// <summary>
	/// Updates the state of the music.
	/// </summary>
	void UpdateMusicState (){
		if(!isMusicOn)
		{
			StopMusic();
		}
	}

	/// <summary>
	/// Re-applies the off state after each scene load.
	/// </summary>
	void OnLevelWasLoaded(int level){
		UpdateMusicState();
	}

	/// <summary>
	/// Gets the sound for material.
	/// </summary>
	/// <returns>The sound for material.</returns>
	/// <param name="material">Material.</param>
	public AudioClip GetSoundForMaterial(PhysicMaterial material){
		int len = soundBinding.Length;
		for (int i = 0; i < len; i++) {

			MaterialSound ms = soundBinding[i];
			if(material.name.Contains(ms.material.name) && ms.sounds.Length > 0){
				return ms.sounds[Random.Range(0,ms.sounds.Length)];
			}
		}
		return defaultCollisionSound;
	}


	/// <summary>
	/// Generates the sound for collider.
	/// </summary>
	/// <param name="collider">Collider.</param>
	/// <param name="contactPoint">Contact point.</param>
	public void GenerateSoundForCollider(Collider collider,Vector3 contactPoint,bool force=false)
	{
    // Compares squared distances, so the configured limit must be a squared value.
    if ((GameRoot.Player.position - contactPoint).sqrMagnitude > Config.MaxSoundDistanceSq){return;}
		// The per-frame cap applies even when force is set.
		if(soundsThisFrame>=Config.MaxSoundsPerFrame){
			return;
		}
		AudioClip s;
		if(collider.sharedMaterial==null){
			s = defaultCollisionSound;
		}else{
			s = GetSoundForMaterial(collider.sharedMaterial);
		}
		if(s!=null){
			Debug.Log ("SoundManager > Generate sound for "+collider.sharedMaterial+", sound: "+s +" at "+contactPoint);
			// force skips only the time gap; the frame counter still increments even if
			// PlaySoundLimited drops the sound.
			if(force){
				AudioSource.PlayClipAtPoint(s,contactPoint);
			}else
			{
				PlaySoundLimited(s,contactPoint);
			}
			soundsThisFrame++;
		}
	}

  /// <summary>
  /// Switchs the switch state.
  /// </summary>
  public void SwitchMusicState(){
    // SetBool persists the new value and raises onPrefChanged, which reaches HandleonPrefChanged,
    // so switching off stops music immediately.
    isMusicOn = !isMusicOn;

		PlayerPrefsExt.SetBool(PlayerPrefsExt.PrefKeys.Music,isMusicOn);
  }

  public bool isMusicEnabled{
	  get{return isMusicOn;}
  }

	/// <summary>
	/// Plays the music.
	/// </summary>
	public void PlayMusic(){
		StopMusic();
		if(musicClips.Length==0){
			return;
		}

    if(!isMusicOn){
      return;
    }

		AudioClip track = musicClips[currentMusicTrack];
		currentMusicTrack++;
		if(currentMusicTrack>=musicClips.Length){
			currentMusicTrack=0;
		}
		PlayMusicTrack(track);
	}

	/// <summary>
	/// Plays the music.
	/// </summary>
	/// <param name="trackIndex">Track index.</param>
	public void PlayMusic(int trackIndex){
		StopMusic();
		if(musicClips.Length==0){
			return;
		}
    
    if(!isMusicOn){
      return;
    }
		
		if(trackIndex >= musicClips.Length){
			Debug.LogWarning ("SoundManager > track with index "+trackIndex+" not found");
			return;
		}
		
		AudioClip track = musicClips [trackIndex];
		currentMusicTrack = trackIndex;
		PlayMusicTrack(track);
	}

	/// <summary>
	/// Plays the music track.
	/// </summary>
	/// <param name="track">Track.</param>
	public void PlayMusicTrack(AudioClip track){
		Debug.Log ("Sound > play music "+track);

		if(audio.clip == track){
			return;
		}

		audio.Stop();
		audio.clip = track;
		audio.loop = true;
		audio.volume = musicVolume;
		audio.Play();
	}

	/// <summary>
	/// Plaies the sound limited.
	/// Limits sounds from playing to much often
	/// </summary>
	/// <param name="clip">Clip.</param>
	/// <param name="position">Position.</param>
	public void PlaySoundLimited(AudioClip clip,Vector3 position){
		if(Time.time > lastSoundTime+minSoundTimeout){
			AudioSource.PlayClipAtPoint(clip,position);
			lastSoundTime=Time.time;
		}
	}

	/// <summary>
	/// Stops the music.
	/// </summary>
	public void StopMusic(){
		// Clearing the clip lets a later PlayMusicTrack with the same clip start it again.
		audio.Stop();
		audio.clip=null;
		StopAllCoroutines();
	}

	/// <summary>
	/// Serializable so the binding arrays can be edited in the inspector.
	/// </summary>
	[System.Serializable]
	public class MaterialSound{
		public PhysicMaterial material;
		public AudioClip[] sounds;
	}

	[System.Serializable]
	public class ScoringObjectSounds{
		public ScoringObjectType scoringObject;
		public AudioClip[] sounds;
	}


	/// <summary>
	/// The current playlist and the index of its next entry, shared with the coroutine.
	/// </summary>
	AudioClip[] musicTrackProgression;
	int currentMusicProgression = 0;
	
	/// <summary>
	/// Replaces the playlist, stops any running chain and starts again at entry 0 with no delay.
	/// </summary>
	public void PlayMusicProgression(params AudioClip[] clips)
	{
		if(clips.Length==0){
			return;
		}
		
		if(!isMusicOn){
			return;
		}
		
		musicTrackProgression = clips;
		currentMusicProgression=0;
		StopAllCoroutines();
		StartCoroutine(PlayNextTrackInProgression(0));
	}

	/// <summary>
	/// Builds a playlist of (ambientRepeat+1)*totalMusicClips entries in which every slot with
	/// index divisible by ambientRepeat+1 takes a random, not yet used clip from
	/// musicClips[ambientIndex+1 .. ambientIndex+totalMusicClips], and all other slots take the
	/// ambient clip. For ambientRepeat 3 and 2 clips, slots 0 and 4 are music and the other six are
	/// ambient.
	/// </summary>
	public void PlayDinoProgression(int ambientIndex,int totalMusicClips,int ambientRepeat=3)
	{
		if (ambientRepeat < 1) {
			return;
		}

		AudioClip[] progression = new AudioClip[(ambientRepeat+1)*totalMusicClips];
		AudioClip[] musicData = new AudioClip[totalMusicClips];
		// Throws if musicClips holds fewer than totalMusicClips entries after ambientIndex.
		System.Array.Copy(musicClips, ambientIndex + 1, musicData, 0, totalMusicClips);
		List<AudioClip> playQueue = new List<AudioClip>(musicData);
		for (int i = 0; i < (ambientRepeat+1)*totalMusicClips; i++) {
			if(i%(ambientRepeat+1)==0){
				int randomIndex = Random.Range(0,playQueue.Count);
				progression[i]=playQueue[randomIndex];
				playQueue.RemoveAt(randomIndex);
			}else{
				progression[i]=musicClips[ambientIndex];
			}
		}
		
		PlayMusicProgression(progression);
	}
	

	/// <summary>
	/// Waits, plays the current entry once without looping, then starts a new copy of itself
	/// delayed by the clip length, so the chain runs until StopAllCoroutines. WaitForSeconds uses
	/// scaled time, so a zero time scale holds back the next track.
	/// </summary>
	IEnumerator PlayNextTrackInProgression(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		// The wrap is checked before indexing because the index reaches Length after the last
		// entry plays.
		if(currentMusicProgression==musicTrackProgression.Length){
			currentMusicProgression = 0;
		}
		
		AudioClip track = musicTrackProgression[currentMusicProgression];
		
		audio.Stop();
		audio.loop = false;
		audio.volume = musicVolume;
		audio.clip = track;
		audio.Stop();
		audio.Play();
		
		Debug.Log ("SoundManager > play next track in progression #"+currentMusicProgression+": "+track.name);
		
		currentMusicProgression++;
		
		StartCoroutine(PlayNextTrackInProgression(track.length));
	}
}
