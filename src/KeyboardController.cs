/*
 * Translates keyboard and mouse input into VirtualInput each fixed step, scaling the movement axes
 * by walkSpeed, or by runSpeed while either Shift key is held. The gas, brake and steering buttons
 * come from the signs of the vertical and horizontal axes. The look axes come either from the
 * absolute cursor position or from mouse movement.
 */
using UnityEngine;

public class KeyboardController : MonoBehaviour {

public bool absoluteMouseLook;

public float walkSpeed = 1f;
public float runSpeed = 1.5f;

	void FixedUpdate () {
	
        bool run = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);

        var h = Input.GetAxis("Horizontal");
        var v = Input.GetAxis("Vertical");
			
		// While controls are locked, only the movement axes are zeroed; buttons and look axes keep
		// their last values.
		if (GameRoot.instance!=null && GameRoot.Game.controlsLocked) {
			VirtualInput.SetAxis(VirtualInput.Axis.Horizontal, 0);
			VirtualInput.SetAxis(VirtualInput.Axis.Vertical, 0);
			return;	
		}
		
        VirtualInput.SetAxis(VirtualInput.Axis.Horizontal, (run ? runSpeed : walkSpeed) * h);
        VirtualInput.SetAxis(VirtualInput.Axis.Vertical, (run ? runSpeed : walkSpeed) * v);
		
        VirtualInput.SetButton(VirtualInput.Button.Fire, Input.GetButton("Fire1"));
		VirtualInput.SetButton(VirtualInput.Button.FireAlt, Input.GetButton("Fire2"));
        VirtualInput.SetButton(VirtualInput.Button.Jump, Input.GetButton("Jump"));
        VirtualInput.SetButton(VirtualInput.Button.Run, run);
        VirtualInput.SetButton(VirtualInput.Button.Gas, v > 0);
        VirtualInput.SetButton(VirtualInput.Button.Break, v < 0);
        VirtualInput.SetButton(VirtualInput.Button.SteerLeft, h < 0);
        VirtualInput.SetButton(VirtualInput.Button.SteerRight, h > 0);
	
		if (absoluteMouseLook) {
        // Maps the cursor to about -1..1 with 0 at screen centre: on an 800-wide screen, x 600
        // gives (600-400)/800*2 = 0.5.
        VirtualInput.SetAxis(VirtualInput.Axis.LookHorizontal, ((Input.mousePosition.x - Screen.width / 2) / Screen.width) * 2f);
        VirtualInput.SetAxis(VirtualInput.Axis.LookVertical, ((Input.mousePosition.y - Screen.height / 2) / Screen.height) * 2f);
		}
		else {
		VirtualInput.SetAxis(VirtualInput.Axis.LookHorizontal, Input.GetAxis("Mouse X"));
        VirtualInput.SetAxis(VirtualInput.Axis.LookVertical, Input.GetAxis("Mouse Y"));
		}

	
	}

}
