/*
 * Keeps its object active on enable only when show is set, and deactivates it otherwise.
 */
using UnityEngine;

public class HideInFree : MonoBehaviour {
	
	public bool show;
	
	void OnEnable () {
		this.gameObject.SetActive(show);
	}
}
