/*
 * Shared cutscene types: event delegates for cutscenes and shots, enums classifying items, tracks,
 * playback, start and revert modes, and small interfaces for actor tracks and for internal
 * optimize, bake and revert hooks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CinemaDirector {
	public delegate void CutsceneHandler(object sender, CutsceneEventArgs e);

	/// <summary>
	/// Item kinds are numbered consecutively from zero.
	/// </summary>
	public enum CutsceneItemGenre {
		ActorItem = 0,
		AudioClipItem = 1,
		CameraShot = 2,
		CurveClipItem = 3,
		GlobalItem = 4,
		MecanimItem = 5,
		MultiActorCurveClipItem = 6,
	}

	public interface IActorTrack {
		Transform Actor { get; }
	}

	public interface IMultiActorTrack {
		List<Transform> Actors { get; }
	}

	internal interface IOptimizable {
		bool CanOptimize { get; set; }
		void Optimize();
	}

	public enum PlaybackMode {
		Disabled = 0,
		Runtime = 1,
		EditMode = 2,
		/// <summary>
		/// Value 3 equals Runtime | EditMode numerically, though the enum has no Flags attribute.
		/// </summary>
		RuntimeAndEdit = 3,
	}

	public enum PropertyTypeInfo {
		Color = 0,
		Double = 1,
		Float = 2,
		Int = 3,
		Long = 4,
		None = 5,
		Quaternion = 6,
		Vector2 = 7,
		Vector3 = 8,
		Vector4 = 9,
	}

	public enum RevertMode {
		Revert = 0,
		Finalize = 1,
	}

	public delegate void ShotBeginsEventHandler(object sender, ShotEventArgs e);

	public delegate void ShotEndsEventHandler(object sender, ShotEventArgs e);

	public enum StartMethod {
		OnStart = 0,
		OnTrigger = 1,
		None = 2,
	}

	public enum TimelineTrackGenre {
		GlobalTrack = 0,
		ActorTrack = 1,
		MultiActorTrack = 2,
		CharacterTrack = 3,
	}
}

namespace CinemaDirector.Helpers {
	internal interface IBakeable {
		void Bake();
	}

	/// <summary>
	/// Keeps separate revert modes for editor and runtime; CacheState returns an array of
	/// RevertInfo entries.
	/// </summary>
	internal interface IRevertable {
		RevertMode EditorRevertMode { get; set; }
		RevertMode RuntimeRevertMode { get; set; }
		RevertInfo[] CacheState();
	}
}
