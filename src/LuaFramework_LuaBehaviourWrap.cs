/// <summary>
/// Exposes LuaFramework.LuaBehaviour to Lua, so that a panel's module registers the handlers of its
/// buttons, long presses and toggles, usually from its Awake.
/// </summary>
public class LuaFramework_LuaBehaviourWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Registers the class with MonoBehaviour as its base, so MonoBehaviour's wrap must already
		// be registered, which is the order LuaBinder uses.
		L.BeginClass(typeof(LuaFramework.LuaBehaviour), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("AddClick", AddClick);
		L.RegFunction("AddLongPress", AddLongPress);
		L.RegFunction("AddToggleClick", AddToggleClick);
		L.RegFunction("RemoveClick", RemoveClick);
		L.RegFunction("ClearClick", ClearClick);
		L.RegFunction("ClearLongPress", ClearLongPress);
		// Lets Lua print the object through the tolua helper.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}
	/// <summary>
	/// The behaviour, the object and the Lua function that every Add function takes first.
	/// </summary>
	private static LuaFramework.LuaBehaviour CheckHandler(System.IntPtr L, out UnityEngine.GameObject go, out LuaInterface.LuaFunction func)
	{
		// Reads the Lua stack: slot 1 is the behaviour itself (the self of a colon call), slot 2
		// the object and slot 3 the function. A value of the wrong type fails the check.
		LuaFramework.LuaBehaviour behaviour = (LuaFramework.LuaBehaviour)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaFramework.LuaBehaviour));
		go = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
		func = LuaInterface.ToLua.CheckLuaFunction(L, 3);
		return behaviour;
	}
	/// <summary>
	/// The attribute lets this method be handed to native Lua as a callback, which ahead-of-time
	/// compiled platforms require.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddClick(System.IntPtr L)
	{
		try
		{
			// 3 is (go, func); 4 adds the use string reported to the activity.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			UnityEngine.GameObject go;
			LuaInterface.LuaFunction func;
			// The stack count includes self, so 3 means there is no extra string and 4 means there
			// is one.
			if (count == 3)
			{
				CheckHandler(L, out go, out func).AddClick(go, func);
				// Returns 0 because nothing is pushed back to Lua.
				return 0;
			}
			if (count == 4)
			{
				CheckHandler(L, out go, out func).AddClick(go, func, LuaInterface.ToLua.CheckString(L, 4));
				return 0;
			}
			// Any other count raises a Lua error that names the method.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.LuaBehaviour.AddClick");
		}
		catch (System.Exception ex)
		{
			// Any C# exception is turned into a Lua error instead of passing into native code.
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddLongPress(System.IntPtr L)
	{
		try
		{
			// Takes the same two forms as AddClick: 3 stack values without the string, 4 with it.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			UnityEngine.GameObject go;
			LuaInterface.LuaFunction func;
			if (count == 3)
			{
				CheckHandler(L, out go, out func).AddLongPress(go, func);
				return 0;
			}
			if (count == 4)
			{
				CheckHandler(L, out go, out func).AddLongPress(go, func, LuaInterface.ToLua.CheckString(L, 4));
				return 0;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: LuaFramework.LuaBehaviour.AddLongPress");
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddToggleClick(System.IntPtr L)
	{
		try
		{
			// Accepts exactly self, the object and the function.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.GameObject go;
			LuaInterface.LuaFunction func;
			CheckHandler(L, out go, out func).AddToggleClick(go, func);
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RemoveClick(System.IntPtr L)
	{
		try
		{
			// Takes only self and the object; removing a click needs no function.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			LuaFramework.LuaBehaviour behaviour = (LuaFramework.LuaBehaviour)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaFramework.LuaBehaviour));
			UnityEngine.GameObject go = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			behaviour.RemoveClick(go);
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ClearClick(System.IntPtr L)
	{
		try
		{
			// Self is the only argument.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaFramework.LuaBehaviour behaviour = (LuaFramework.LuaBehaviour)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaFramework.LuaBehaviour));
			behaviour.ClearClick();
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ClearLongPress(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			LuaFramework.LuaBehaviour behaviour = (LuaFramework.LuaBehaviour)LuaInterface.ToLua.CheckObject(L, 1, typeof(LuaFramework.LuaBehaviour));
			behaviour.ClearLongPress();
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
}
