// Stand-in for the EasyTouch joystick asset (global EasyJoystick, MovingJoystick): the joystick's
// events and their argument. Written for this project from its callers; not the asset's code.
using UnityEngine;

public class MovingJoystick
{
    public string joystickName;
    public Vector2 joystickAxis;
}

public class EasyJoystick : MonoBehaviour
{
    public delegate void JoystickMoveStartHandler(MovingJoystick move);
    public delegate void JoystickMoveHandler(MovingJoystick move);
    public delegate void JoystickMoveEndHandler(MovingJoystick move);
    public delegate void JoystickTouchStartHandler(MovingJoystick move);
    public delegate void JoystickTapHandler(MovingJoystick move);
    public delegate void JoystickDoubleTapHandler(MovingJoystick move);
    public delegate void JoystickTouchUpHandler(MovingJoystick move);
}
