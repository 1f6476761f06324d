// Stand-in for the Cinema Director library: a cutscene whose Play runs its running time up to its duration.
using System;
using UnityEngine;

namespace CinemaDirector {
	public class Cutscene : MonoBehaviour {
		[SerializeField] float duration = 30f;
		bool playing;
		public float Duration { get { return duration; } set { duration = value; } }
		public float RunningTime { get; set; }

		public void Play() { playing = true; }

		/// <summary>Advances on scaled time while playing; stops once RunningTime reaches Duration.</summary>
		void Update() {
			if (!playing) return;
			RunningTime = Mathf.Min(RunningTime + Time.deltaTime, Duration);
			if (RunningTime >= Duration) playing = false;
		}
	}

	public class CutsceneEventArgs : EventArgs {}

	public class ShotEventArgs : EventArgs {}
}

namespace CinemaDirector.Helpers {
	public class RevertInfo {}
}
