/*
 * Activates the ScoringObject on this GameObject once enough colliders that pass its tag filter
 * are inside the trigger at once, with the player as source. Enter and exit apply the same filter,
 * so the count stays balanced, and OnEnable resets it to zero.
 */
using UnityEngine;

[RequireComponent(typeof(ScoringObject))]
public class ScoringObjectDetector: MonoBehaviour {
	public int objectCount = 1;
	private ScoringObject scoring;
	private int currentCount;

	void OnEnable () {
		currentCount = 0;
	}

	void Start () {
		scoring = GetComponent<ScoringObject>();
		scoring.activateOnTouch = false;
		scoring.activateByPlayerAction = true;
	}

	void OnTriggerEnter (Collider other) {
		if (!scoring.useTagFilter || scoring.useTagFilter && scoring.ProcessTagFilter(other.tag)) {
			currentCount++;

			if (currentCount >= objectCount && !scoring.activated)
			{
				Debug.Log("ScoringObjectDetector > Activate scoring object detector");
				scoring.ActivateScoringObject(GameRoot.Player.gameObject, scoring.position);
				enabled = false;
			}
		}
	}

	void OnTriggerExit (Collider other) {
		if (!scoring.useTagFilter || scoring.useTagFilter && scoring.ProcessTagFilter(other.tag)) {
			currentCount--;
		}
	}

	void OnDrawGizmos () {
		Vector3 position = transform.position;

		// Draws one cube per required object in a row going left, red for those already counted;
		// for example, objectCount 3 with currentCount 1 gives one red and two gray cubes.
		for (int i = 0; i < objectCount; i++) {
			if (i < currentCount) {
				Gizmos.color = Color.red;
			} else {
				Gizmos.color = Color.gray;
			}

			Gizmos.DrawCube(position, Vector3.one * 0.5f);
			position += Vector3.left * 0.6f;
		}

	}
}
