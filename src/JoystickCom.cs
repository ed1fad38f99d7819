/*
 * Forwards "MoveJoystick" events from EasyJoystick to every LanlerelInput found at Start, and sets
 * attack or jump flags on each one's _animal. The handlers are subscribed in OnEnable and removed
 * in OnDisable.
 */
using UnityEngine;
using LanlerelAnimations;
public class JoystickCom : MonoBehaviour
{
    public LanlerelInput[] inputs;

    void Start()
    {
        // The input list is fixed at Start, so inputs created later are not driven.
        inputs = FindObjectsOfType(typeof(LanlerelInput)) as LanlerelInput[];
    }


    void FixedUpdate()
    {
    }

    void OnEnable()
    {
        //Joystick 移动事件
        EasyJoystick.On_JoystickMove += OnJoystickMove;
        EasyJoystick.On_JoystickMoveEnd += OnJoystickMoveEnd;
    }

    //摇杆结束移动调用事件
    void OnJoystickMoveEnd(MovingJoystick move)
    {
        if (move.joystickName != "MoveJoystick") return;
        for (int i = 0; i < inputs.Length; i++)
        {
            // Sends zero axes when the stick is released so the inputs stop moving.
            inputs[i].UpdateInput(0, 0);
        }
    }

    //摇杆移动调用事件
    void OnJoystickMove(MovingJoystick move)
    {
        if (move.joystickName != "MoveJoystick") return;
        for (int i = 0; i < inputs.Length; i++)
        {
            inputs[i].UpdateInput(move.joystickAxis.x, move.joystickAxis.y);
        }
    }

    void OnDisable()
    {
        EasyJoystick.On_JoystickMove -= OnJoystickMove;
        EasyJoystick.On_JoystickMoveEnd -= OnJoystickMoveEnd;
    }

    public void Attack()
    {
        for (int i = 0; i < inputs.Length; i++)
        {
            inputs[i]._animal.Attack1 = true;
        }
    }

    public void Jump()
    {
        for (int i = 0; i < inputs.Length; i++)
        {
            inputs[i]._animal.Jump = true;
        }
    }
}
