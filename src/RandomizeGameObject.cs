/*
 * On each enable, activates one entry of gameObjects chosen at random.
 */
using UnityEngine;

public class RandomizeGameObject : MonoBehaviour {

	public GameObject[] gameObjects;

	void OnEnable (){

		GameObject g = gameObjects [ Random.Range(0, gameObjects.Length) ];
		g.SetActive (true);

	}
	
}
