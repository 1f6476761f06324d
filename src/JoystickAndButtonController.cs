/*
 * Feeds on-screen touch controls into VirtualInput on every fixed step. The joystick drives the
 * horizontal and vertical axes, and each assigned button drives its matching virtual button.
 * Enabling or disabling the component zeroes all of these axes and buttons, so no input stays held
 * over from an earlier state.
 */
using UnityEngine;

public class JoystickAndButtonController : MonoBehaviour {

	public TouchJoystick joystick;
	public UIButton fireButton;
	public UIButton fireButton2;
	
	public UIButton jumpButton;
	public UIButton gasButton;
	public UIButton breakButton;
	public UIButton steerLeft;
	public UIButton steerRight;
	
	
	/// <summary>
	/// The joystick is used without a null check, so it must be assigned; an unassigned button is
	/// skipped, and its virtual button keeps whatever value it last had.
	/// </summary>
	void FixedUpdate() {
	
		VirtualInput.SetAxis(VirtualInput.Axis.Horizontal, joystick.axis.x);
		VirtualInput.SetAxis(VirtualInput.Axis.Vertical, joystick.axis.y);
		if (fireButton!=null)
		VirtualInput.SetButton(VirtualInput.Button.Fire, fireButton.state == UIButtonColor.State.Pressed);
		if (fireButton2!=null)
		VirtualInput.SetButton(VirtualInput.Button.FireAlt, fireButton2.state == UIButtonColor.State.Pressed);
		if (jumpButton!=null)
		VirtualInput.SetButton(VirtualInput.Button.Jump, jumpButton.state == UIButtonColor.State.Pressed);
		if (gasButton!=null)
		VirtualInput.SetButton(VirtualInput.Button.Gas, gasButton.gameObject.activeSelf && gasButton.state == UIButtonColor.State.Pressed);
		if (breakButton!=null)
		VirtualInput.SetButton(VirtualInput.Button.Break, breakButton.gameObject.activeSelf && breakButton.state == UIButtonColor.State.Pressed);
		if (steerLeft!=null)
		VirtualInput.SetButton(VirtualInput.Button.SteerLeft, steerLeft.gameObject.activeSelf && steerLeft.state == UIButtonColor.State.Pressed);
		if (steerRight!=null)
		VirtualInput.SetButton(VirtualInput.Button.SteerRight, steerRight.gameObject.activeSelf && steerRight.state == UIButtonColor.State.Pressed);
	}
	
	void OnEnable() {
		ResetAll();
	}
	
	void OnDisable() {
		ResetAll();
	}
	
	void ResetAll() {
	 VirtualInput.SetAxis(VirtualInput.Axis.Horizontal, 0);
	 VirtualInput.SetAxis(VirtualInput.Axis.Vertical, 0);
	 VirtualInput.SetButton(VirtualInput.Button.Fire, false);
	 VirtualInput.SetButton(VirtualInput.Button.FireAlt, false);
	 VirtualInput.SetButton(VirtualInput.Button.Jump, false);
	 VirtualInput.SetButton(VirtualInput.Button.Gas, false);
	 VirtualInput.SetButton(VirtualInput.Button.Break, false);
	 VirtualInput.SetButton(VirtualInput.Button.SteerLeft, false);
	 VirtualInput.SetButton(VirtualInput.Button.SteerRight, false);
	}
}
