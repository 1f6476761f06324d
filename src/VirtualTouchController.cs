/*
 * Keeps a touch id and position for a left and a right touch.
 */
using UnityEngine;

public class VirtualTouchController : MonoBehaviour {

int leftTouchId;
int rightTouchId;

Vector2 leftTouchPos;
Vector2 rightTouchPos;

void FixedUpdate() {
	
	if (Input.touchCount > 0) {
		
		
	}
	
	
}
	
}
