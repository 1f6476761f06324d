/*
 * Maps a touch joystick and attack and run buttons to VirtualInput: holding run multiplies both
 * axes by runPower, and attack sends Fire on its first pressed step, then FireAlt each time it has
 * been held for superAttackTime.
 */
using UnityEngine;

public class JoystickDinoController : MonoBehaviour {

	public TouchJoystick joystick;
	public UIButton attackButton;
	public UIButton runButton;
	
	public float runPower = 1.5f;
	
	public float superAttackTime = 1f;
	private float attackHoldTime = 0;
	
	
	void FixedUpdate() {
		
		bool running = (runButton.gameObject.activeSelf && runButton.state == UIButtonColor.State.Pressed);
		
		VirtualInput.SetAxis(VirtualInput.Axis.Horizontal, joystick.axis.x*(running ? runPower : 1f));
		VirtualInput.SetAxis(VirtualInput.Axis.Vertical, joystick.axis.y*(running ? runPower : 1f));
		VirtualInput.SetButton(VirtualInput.Button.Fire, false);
		VirtualInput.SetButton(VirtualInput.Button.FireAlt, false);
		
		bool attackButtonPressed = (attackButton.gameObject.activeSelf && attackButton.state == UIButtonColor.State.Pressed);
		
		// Fire and FireAlt are cleared above on every step, so both act as one-step pulses; a
		// release resets the timer, so the next press sends Fire again.
		if (attackHoldTime>0) {
			attackHoldTime+=Time.fixedDeltaTime;
			if (attackButtonPressed && attackHoldTime >= superAttackTime) {
				attackHoldTime = Time.fixedDeltaTime;
				VirtualInput.SetButton(VirtualInput.Button.FireAlt, true);
				
			}
			if (!attackButtonPressed) attackHoldTime = 0;
			
		}
		else {
			if (attackButtonPressed) {
				attackHoldTime = Time.fixedDeltaTime;
				VirtualInput.SetButton(VirtualInput.Button.Fire, true);
			}
		}
		
		
		
	}
	
}
