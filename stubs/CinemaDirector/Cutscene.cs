// Stand-in for the Cinema Director library: a cutscene whose Play runs its running time up to its duration.
using System;
using UnityEngine;

namespace CinemaDirector {
	public class Cutscene : MonoBehaviour {
		public enum CutsceneState { Inactive, Playing }

		[SerializeField] float duration = 30f;
		public float Duration { get { return duration; } set { duration = value; } }
		public float RunningTime { get; set; }
		public CutsceneState State { get; private set; }

		public void Play() { State = CutsceneState.Playing; }

		/// <summary>Advances on scaled time while playing; stops once RunningTime reaches Duration.</summary>
		void Update() {
			if (State != CutsceneState.Playing) return;
			RunningTime = Mathf.Min(RunningTime + Time.deltaTime, Duration);
			if (RunningTime >= Duration) State = CutsceneState.Inactive;
		}
	}

	public class CutsceneEventArgs : EventArgs {}

	public class ShotEventArgs : EventArgs {}
}

namespace CinemaDirector.Helpers {
	public class RevertInfo {}
}
