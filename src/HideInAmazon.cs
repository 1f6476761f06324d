/*
 * Deactivates its object whenever it is enabled with show set, and leaves it active otherwise.
 */
using UnityEngine;

public class HideInAmazon : MonoBehaviour {

	public bool show;

	void OnEnable () {
		this.gameObject.SetActive(!show);
	}
}
