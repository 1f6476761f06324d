/*
 * Copies the two on-screen joysticks into VirtualInput each physics step. The left stick feeds the
 * movement axes and the right stick feeds the look axes, which other scripts read through
 * VirtualInput.
 */
using UnityEngine;

public class DoubleJoystickController : MonoBehaviour
{
    public TouchJoystick leftJoystick;
    public TouchJoystick rightJoystick;

    void FixedUpdate()
    {
        // directional equipment
        VirtualInput.SetAxis(VirtualInput.Axis.Horizontal, leftJoystick.axis.x);
        VirtualInput.SetAxis(VirtualInput.Axis.Vertical, leftJoystick.axis.y);

        // view rotate
        VirtualInput.SetAxis(VirtualInput.Axis.LookHorizontal, rightJoystick.axis.x);
        VirtualInput.SetAxis(VirtualInput.Axis.LookVertical, rightJoystick.axis.y);
    }
}
