using System.Collections;
using UnityEngine;

/// <summary>
/// Extension methods for trail renderers.
/// Provides the ability to reset a trail renderer.
/// </summary>
public static class TrailRendererExtensions {
	/// <summary>
	/// Resets a TrailRenderer by setting its time to zero and restoring it after the next fixed update.
	/// </summary>
	/// <param name='trail'>
	/// The TrailRenderer
	/// </param>
	public static void Reset (this TrailRenderer trail, MonoBehaviour instance) {
		// Needs a MonoBehaviour because the extension class is static and cannot run coroutines
		// itself.
		instance.StartCoroutine(ResetTrail(trail));
	}
	
	static IEnumerator ResetTrail(TrailRenderer trail) {
		float trailTime = trail.time;
		// A zero time clears the existing trail points, so a teleported object leaves no streak
		// behind it.
		trail.time = 0;
		// Restores the time only after the physics step, once the new position has been applied.
		yield return new WaitForFixedUpdate();
		trail.time = trailTime;		
	}
}
