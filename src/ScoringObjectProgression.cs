/*
 * Turns repeated activations of the ScoringObject into staged progress. Each activation reveals
 * the next part and plays its clip. The activation after the last part completes the sequence: it
 * marks the scoring object as activated and one-time, hides the listed objects and raises
 * onProgressionComplete.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(ScoringObject))]
public class ScoringObjectProgression : MonoBehaviour {
	public ProgressionPart[] progressionParts;
	public Animation animationRoot;
	public GameObject[] hideOnComplete;
	
	public delegate void SimpleEventDelegate ();
	public event SimpleEventDelegate onProgressionComplete;

	/// <summary>
	/// Index of the last revealed part; -1 means none, and it is not reset when the component is
	/// re-enabled. With 3 parts, activations 1 to 3 reveal parts 0 to 2 and the 4th completes the
	/// sequence.
	/// </summary>
	private int progression = -1;
	
	void OnEnable () {
		ScoringObject scoring = GetComponent<ScoringObject>();
		scoring.onObjectActivated += HandleonObjectActivated;
	}

	void OnDisable () {
		ScoringObject scoring = GetComponent<ScoringObject>();
		scoring.onObjectActivated -= HandleonObjectActivated;
	}

	void HandleonObjectActivated (ScoringObject self) {
		progression++;

		if (progression < progressionParts.Length) {
			ProgressionPart p = progressionParts [progression];
			p.gameObject.SetActive(true);

			if (animationRoot != null && p.animation != null) {
				// The clip is played by its name, so animationRoot must hold a clip with that
				// name.
				animationRoot.Play(p.animation.name, PlayMode.StopAll);
			}
		} else {
			ScoringObject scoring = GetComponent<ScoringObject>();
			scoring.activated = true;
			scoring.oneTimeActivation = true;
			Array.ForEach(hideOnComplete, delegate(GameObject match) {
				match.SetActive(false);
            });

			if (onProgressionComplete != null) onProgressionComplete();
		}
	}

	[System.Serializable]
	public class ProgressionPart {
		public GameObject gameObject;
		public AnimationClip animation;
	}
}
