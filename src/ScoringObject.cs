using UnityEngine;
using System;

/// <summary>
/// Something the player scores by: touched by the player, acted on (ScoringObjectActivator and the
/// other activators), or destroyed (a DestroyableObject on the same object). Each activation tells
/// the GameManager, which adds the score, then raises onObjectActivated.
/// </summary>
public class ScoringObject : MonoBehaviour {
	public delegate void ScoringObjectDelegate(ScoringObject self);
	public event ScoringObjectDelegate onObjectActivated;

	public ScoringObjectType objectType;
	public int score;

	/// <summary>
	/// A Player-tagged trigger or collision activates it, unless activateByPlayerAction hands the
	/// activation to another component (detector, gameplay state activator).
	/// </summary>
	public bool activateOnTouch = true;
	public bool activateByPlayerAction;

	/// <summary>
	/// With the filter on, touches by objects with one of these tags activate it instead of the
	/// player's.
	/// </summary>
	public bool useTagFilter;
	public string[] tags = new string[0];

	/// <summary>
	/// After a one-time activation `activated` stays set and the object can't be activated again;
	/// other objects can be activated again and again.
	/// </summary>
	public bool oneTimeActivation = true;
	public bool activated;
	public bool destroyOnActivate;

	DestroyableObject destroyable;

	public Vector3 position {
		get { return transform.position; }
	}

	void OnEnable () {
		// An object removed on activation that comes back is a new spawn from the pool (XP balls).
		if (destroyOnActivate) activated = false;

		destroyable = GetComponent<DestroyableObject>();
		if (destroyable != null) destroyable.onObjectDestroyed += HandleonObjectDestroyed;
	}

	void OnDisable () {
		if (destroyable != null) destroyable.onObjectDestroyed -= HandleonObjectDestroyed;
	}

	void HandleonObjectDestroyed (DestroyableObject obj, GameObject source) {
		ActivateScoringObject(source, position);
	}

	public bool ProcessTagFilter (string tag) {
		return Array.IndexOf(tags, tag) >= 0;
	}

	void OnTriggerEnter (Collider other) {
		Touch(other.gameObject);
	}

	void OnCollisionEnter (Collision collision) {
		if (collision.relativeVelocity.magnitude > Config.MinCollisionPowerForSound && GameRoot.instance != null)
			GameRoot.Sound.GenerateSoundForCollider(collider, collision.contacts.Length > 0 ? collision.contacts[0].point : position);

		Touch(collision.gameObject);
	}

	/// <summary>
	/// A disabled scoring object (an XP ball before its pickup time) ignores touches.
	/// </summary>
	void Touch (GameObject other) {
		if (!enabled || !activateOnTouch || activateByPlayerAction) return;
		if (useTagFilter ? ProcessTagFilter(other.tag) : other.tag == Config.PlayerTag)
			ActivateScoringObject(other, position);
	}

	public void ActivateScoringObject (GameObject activator, Vector3 position) {
		if (activated) return;
		activated = oneTimeActivation;

		Debug.Log("ScoringObject > " + name + " (" + objectType + ") activated by " + (activator != null ? activator.name : "nothing") + " at " + position);

		if (GameRoot.instance != null) GameRoot.Game.HitScoringObject(this);

		if (onObjectActivated != null) onObjectActivated(this);

		if (destroyOnActivate) Despawn();
	}

	/// <summary>
	/// What the game's spawn pool made (XP balls from GameManager.GenerateXPDrop) sits under the pool
	/// and goes back to it; everything else placed or instantiated is destroyed.
	/// </summary>
	void Despawn () {
		PathologicalGames.SpawnPool pool = GameRoot.instance != null ? GameRoot.Game.defaultSpawnPool : null;
		if (pool != null && transform.parent == pool.transform)
			pool.Despawn(transform);
		else
			Destroy(gameObject);
	}
}
