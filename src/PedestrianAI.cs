/*
 * Drives a pedestrian through a small state machine of idle, wander, afraid, panic and death. Each
 * Do method sets pattern, plays that state's animation and sound through PlayStateAnimation, and
 * then either clears the AstarAI path or requests one to a random point snapped to the linked
 * graph. Update reads pattern each frame to decide transitions: idle may start wandering at
 * random, a finished path returns to idle, and idle or wandering pedestrians near the player
 * switch to panic or afraid. Destruction, reported by DestroyableObject, switches to death and
 * deactivates the object.
 */
using System;
using Pathfinding;
using UnityEngine;
using Random = UnityEngine.Random;

[RequireComponent(typeof(AstarAI), typeof(Animation), typeof(AudioSource))]
public class PedestrianAI : MonoBehaviour
{

	AstarAI astarAi;
	/// <summary>
	/// Searched by pattern in PlayStateAnimation; the first entry matching a state wins, and a
	/// state with no entry stops the animation.
	/// </summary>
	public StateAnimation[] animations;
	public int graphIndex;
	NavGraph linkedGraph;

	public float wanderRange = 50;
	public float wanderChance = 0.01f;
	public float animationFading = 0.1f;
	public float wanderSpeed = 10;
	public float runSpeed = 20;
	
	public float playerSenseDistance = 10;


	[Serializable]
	public class StateAnimation
	{
		public PedestrianAI.BehaviourPattern pattern;
		
		public AnimationClip[] clips;
		public AudioClip[] sounds;
		public bool loopSound;
		public float speed = 1;
	}

	public enum BehaviourPattern
	{
		Idle,
		Wander,
		Afraid,
		Panic,
		Death,
	}
	
	public BehaviourPattern pattern { get; private set; }

	DestroyableObject destroyable;

	// Use this for initialization
	void Start ()
	{
		astarAi = GetComponent<AstarAI>();

		if (linkedGraph == null) {
			// An out-of-range index disables the pedestrian and returns before any state is
			// entered.
			if (graphIndex < 0 || graphIndex >= AstarPath.active.graphs.Length) {
				gameObject.SetActive(false);
				Debug.LogError("CarAI > can't find nav graph #" + graphIndex);
				return;
			}
			linkedGraph = AstarPath.active.graphs[graphIndex];
		}

		DoIdle();
	}

	void OnEnable ()
	{
		destroyable = GetComponent<DestroyableObject>();
		if (destroyable != null) {
			destroyable.onObjectDestroyed += HandleonObjectDestroyed;
			destroyable.Resurrect();
		}

		// On the first enable this runs before Start, while astarAi is still null, so DoIdle does
		// nothing and Start enters idle instead.
		DoIdle();
	}

	void HandleonObjectDestroyed (DestroyableObject obj, GameObject source)
	{
		DoDeath();
	}

	void OnDisable ()
	{
		if (destroyable != null) {
			destroyable.onObjectDestroyed -= HandleonObjectDestroyed;
		}
	}

	Vector3 GetNearestNodePosition (Vector3 targetPosition)
	{
		return linkedGraph.GetNearest(targetPosition, NNConstraint.Default).clampedPosition;
	}

	/// <summary>
	/// Plays the state animation based on the current Pattern.
	/// </summary>
	void PlayStateAnimation (BehaviourPattern newPattern, float speedIncrease = 0)
	{
		StateAnimation stateAnimation = null;
		
		if (animations.Length == 0) {
			animation.Stop();
			return;
		}
		
		// Leaves stateAnimation null unless some entry matches newPattern, and the check below
		// turns that into a stopped animation.
		for (int i = 0; i < animations.Length; i++) {
			stateAnimation = animations[i];
			
			if (stateAnimation.pattern == newPattern) {
				break;
			}
			
			//null states so we know if something went wrong
			stateAnimation = null;
		}
		
		if (stateAnimation == null) {
			animation.Stop();
			return;
		}
		
		AnimationClip clip = stateAnimation.clips[Random.Range(0, stateAnimation.clips.Length)];
		
		animation.CrossFade(clip.name, animationFading);
		// speedIncrease is added to the entry's base speed; the callers here pass none, so the
		// entry speed is used as is.
		animation[clip.name].speed = stateAnimation.speed + speedIncrease;

		//play a sound if available
		if (stateAnimation.sounds.Length > 0) {
			if (stateAnimation.loopSound) {
				AudioClip loopClip = stateAnimation.sounds[0];
				// A looped clip is only started when it differs from the current one and nothing
				// is playing, so re-entering a state does not restart it.
				if (audio.clip != loopClip && !audio.isPlaying) {
					audio.clip = loopClip;
					audio.loop = true;
					audio.Play();
				}
			} else {
				AudioSource.PlayClipAtPoint(stateAnimation.sounds[Random.Range(0, stateAnimation.sounds.Length)], transform.position);
			}
		} else { //No sounds, shut up the looped ones if any playing
			audio.Stop();
			audio.clip = null;
		}
	}
	
	void DoIdle ()
	{
		
		if (astarAi != null) {
			pattern = BehaviourPattern.Idle;
			
			PlayStateAnimation(BehaviourPattern.Idle);
			
			astarAi.ClearPath();
		}
		
	}
	
	void DoWander ()
	{
		
		Vector3 targetPosition = GetRandomWalkPoint();
		
		pattern = BehaviourPattern.Wander;
		
		PlayStateAnimation(BehaviourPattern.Wander);
		
		astarAi.CalculatePathToTarget(targetPosition);

		astarAi.speed = wanderSpeed;
	}

	void DoPanic ()
	{
		Vector3 targetPosition = GetRandomWalkPoint();
		pattern = BehaviourPattern.Panic;
		
		PlayStateAnimation(BehaviourPattern.Panic);
		
		astarAi.CalculatePathToTarget(targetPosition);

		astarAi.speed = runSpeed;
	}
	
	void DoAfraid ()
	{
		pattern = BehaviourPattern.Afraid;
		
		PlayStateAnimation(BehaviourPattern.Afraid);
		
		astarAi.ClearPath();
	}

	Vector3 GetRandomWalkPoint ()
	{
		
		float randomDegree = Random.Range(0, 360);
		
		// Assign new position
		Vector3 targetPos = transform.position + new Vector3(Mathf.Cos(randomDegree) * wanderRange, 0, Mathf.Sin(randomDegree) * wanderRange);
		
		targetPos = GetNearestNodePosition(targetPos);
		return targetPos;
		
	}


	/// <summary>
	/// Do the death state.
	/// </summary>
	void DoDeath()
	{
		// Death state is what we want :)
		pattern = BehaviourPattern.Death;
		
		animation.Stop();
		
		astarAi.ClearPath();

		//off
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Manage decisions + state now.
	/// </summary>
	void Update ()
	{

		switch (pattern) {
			case BehaviourPattern.Idle:
				//randomize idle states for hides
				if (UnityEngine.Random.value < wanderChance) {
					DoWander();
				}
				
				//sense player
				PlayerDangerCheck();
				break;
			case BehaviourPattern.Wander:
				if (astarAi.pathfindComplete) {
					DoIdle();
				}
				
				//sense player
				PlayerDangerCheck();
				break;
			case BehaviourPattern.Panic:
				// Panic does not sense the player, so a panicking pedestrian keeps running until
				// its path ends.
				if (astarAi.pathfindComplete) {
					DoIdle();
				}
				break;
			case BehaviourPattern.Afraid:
				// Afraid has no path; it lasts until its animation stops playing.
				if (!animation.isPlaying) {
					DoIdle();
				}
				break;
		}

	}

	void PlayerDangerCheck ()
	{
		if (GameRoot.instance != null) {
			//check if close to player
			if ((transform.position - GameRoot.Player.position).sqrMagnitude <= playerSenseDistance * playerSenseDistance) {
				//Random between panic and afraid
				if (UnityEngine.Random.value < 0.5F) {
					DoPanic();
				} else {
					DoAfraid();
				}
				
			}
		}
		
	}
}
