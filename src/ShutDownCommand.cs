/*
 * On execution, logs a message and removes seven managers from the AppFacade singleton in a fixed
 * order, Lua first and Game last. The Network, ObjectPool and Button keys are not removed.
 */
using UnityEngine;
using LuaFramework;

public class ShutDownCommand : ControllerCommand
{
	public override void Execute (IMessage message)
	{
        Debug.Log("Unity Call ShutDown Command");

        AppFacade.Instance.RemoveManager(ManagerName.Lua);
        AppFacade.Instance.RemoveManager(ManagerName.Panel);
        AppFacade.Instance.RemoveManager(ManagerName.Sound);
        AppFacade.Instance.RemoveManager(ManagerName.Timer);
        AppFacade.Instance.RemoveManager(ManagerName.Resource);
        AppFacade.Instance.RemoveManager(ManagerName.Thread);
        AppFacade.Instance.RemoveManager(ManagerName.Game);
    }
}
