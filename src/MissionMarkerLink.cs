using UnityEngine;

/// <summary>
/// A mission's place in the world: the 3D mission select shows its button here, and the mission's
/// nav grid and bounds cover spawnRadius around it.
/// </summary>
public class MissionMarkerLink : MonoBehaviour {
	public GameManager.MissionKeys missionKey;
	public float spawnRadius = 50;
}
