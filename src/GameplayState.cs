using UnityEngine;

/// <summary>
/// One of the player's gameplay states in the game scene (its controls and HUD parts live on this
/// object): GameState.ChangePlayerState leaves the old state and enters the new one.
/// </summary>
public class GameplayState : MonoBehaviour {

	public virtual void EnterState () {
		Debug.Log("GameplayState > enter " + name);
		gameObject.SetActive(true);
	}

	public virtual void LeaveState () {
		Debug.Log("GameplayState > leave " + name);
		gameObject.SetActive(false);
	}
}
