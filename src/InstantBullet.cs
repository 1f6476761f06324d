using UnityEngine;

/// <summary>
/// Has no state and no logic, so adding it to an object changes nothing at runtime.
/// </summary>
public class InstantBullet : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
