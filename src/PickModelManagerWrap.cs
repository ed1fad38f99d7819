/// <summary>
/// Exposes PickModelManager to Lua. Register declares the class with object as its base and binds
/// each Lua name to a static callback. Every callback reads its arguments off the Lua stack, checks
/// their count and types, forwards them to the manager and pushes back any result. Each callback
/// returns the number of values it left on the stack: 1 when it hands a value back, 0 otherwise.
/// Instance methods take the manager itself as argument 1, so Lua calls them with colon syntax, and
/// exceptions thrown in C# are turned into Lua errors through toluaL_exception rather than
/// propagating out of the callback.
/// </summary>
public class PickModelManagerWrap
{
	public PickModelManagerWrap()
	{
	}
	public static void Register(LuaInterface.LuaState L)
	{
		// Every RegFunction and RegVar call must sit between BeginClass and EndClass so that it
		// attaches to this class's table.
		L.BeginClass(typeof(PickModelManager), typeof(object), null);
		L.RegFunction("AddPickObject", AddPickObject);
		L.RegFunction("FindPickObject", FindPickObject);
		L.RegFunction("RemovePickObject", RemovePickObject);
		L.RegFunction("Init", Init);
		L.RegFunction("Reset", Reset);
		L.RegFunction("DelayPickModel", DelayPickModel);
		L.RegFunction("TouchBegin", TouchBegin);
		L.RegFunction("MovePick", MovePick);
		L.RegFunction("RotPick", RotPick);
		L.RegFunction("ShowInfo", ShowInfo);
		L.RegFunction("HideInfo", HideInfo);
		// New maps to the parameterless constructor, and __tostring uses the library's generic
		// formatter.
		L.RegFunction("New", _CreatePickModelManager);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// The list has both a getter and a setter, so Lua can read it and also replace it;
		// Instance gets a null setter and is therefore read-only from Lua.
		L.RegVar("pickObjectList", get_pickObjectList, set_pickObjectList);
		L.RegVar("Instance", get_Instance, null);
		L.RegVar("CurrentPickObject", get_CurrentPickObject, set_CurrentPickObject);
		L.EndClass();
	}
	/// <summary>
	/// Accepts only a call with no arguments, such as PickModelManager.New(). Any argument,
	/// including a self passed by colon syntax, makes the count 1 and falls through to the Lua
	/// error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreatePickModelManager(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 0)
			{
				PickModelManager manager = new PickModelManager();
				LuaInterface.ToLua.PushObject(L, manager);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: PickModelManager.New");
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	/// <summary>
	/// Dispatches on argument count to one of two C# overloads: 3 values (manager, pick, id) or 4
	/// values (manager, pick, dipan, id). CheckTypes validates every position from 1 onward before
	/// any cast, and any other count or type mismatch ends in the Lua error below.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int AddPickObject(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(PickModelManager), typeof(UnityEngine.GameObject), typeof(int)))
			{
				PickModelManager manager = (PickModelManager)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.GameObject pick = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 2);
				// lua_tonumber yields a double and the cast truncates toward zero, so 12.9 arrives
				// as 12.
				int modelId = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				manager.AddPickObject(pick, modelId);
				return 0;
			}
			if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(PickModelManager), typeof(UnityEngine.GameObject), typeof(UnityEngine.GameObject), typeof(int)))
			{
				PickModelManager manager = (PickModelManager)LuaInterface.ToLua.ToObject(L, 1);
				UnityEngine.GameObject pick = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 2);
				UnityEngine.GameObject dipan = (UnityEngine.GameObject)LuaInterface.ToLua.ToObject(L, 3);
				int modelId = (int)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				manager.AddPickObject(pick, dipan, modelId);
				return 0;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: PickModelManager.AddPickObject");
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int FindPickObject(System.IntPtr L)
	{
		try
		{
			// Exactly two values are required, the manager and a GameObject. CheckObject and
			// CheckUnityObject raise a Lua error on a type mismatch rather than handing a wrong
			// object to the manager.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			PickModelManager manager = (PickModelManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(PickModelManager));
			UnityEngine.GameObject target = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			PickObject result = manager.FindPickObject(target);
			// Pushes whatever FindPickObject returned, so the callback always reports one result.
			LuaInterface.ToLua.PushObject(L, result);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RemovePickObject(System.IntPtr L)
	{
		try
		{
			// Same checks as the lookup, but nothing is pushed, so Lua receives no return value.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			PickModelManager manager = (PickModelManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(PickModelManager));
			UnityEngine.GameObject target = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			manager.RemovePickObject(target);
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Init(System.IntPtr L)
	{
		try
		{
			// Init, Reset, ShowInfo and HideInfo take only the manager itself, so a call with any
			// extra argument fails CheckArgsCount.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PickModelManager manager = (PickModelManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(PickModelManager));
			manager.Init();
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Reset(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PickModelManager manager = (PickModelManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(PickModelManager));
			manager.Reset();
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int DelayPickModel(System.IntPtr L)
	{
		try
		{
			// The four event-style callbacks share this shape and need exactly three values. The
			// sender goes through ToVarObject and so accepts any Lua value, while args must pass
			// CheckObject as System.EventArgs or the call errors.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			PickModelManager manager = (PickModelManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(PickModelManager));
			object sender = LuaInterface.ToLua.ToVarObject(L, 2);
			System.EventArgs args = (System.EventArgs)LuaInterface.ToLua.CheckObject(L, 3, typeof(System.EventArgs));
			manager.DelayPickModel(sender, args);
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int TouchBegin(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			PickModelManager manager = (PickModelManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(PickModelManager));
			object sender = LuaInterface.ToLua.ToVarObject(L, 2);
			System.EventArgs args = (System.EventArgs)LuaInterface.ToLua.CheckObject(L, 3, typeof(System.EventArgs));
			manager.TouchBegin(sender, args);
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int MovePick(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			PickModelManager manager = (PickModelManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(PickModelManager));
			object sender = LuaInterface.ToLua.ToVarObject(L, 2);
			System.EventArgs args = (System.EventArgs)LuaInterface.ToLua.CheckObject(L, 3, typeof(System.EventArgs));
			manager.MovePick(sender, args);
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int RotPick(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			PickModelManager manager = (PickModelManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(PickModelManager));
			object sender = LuaInterface.ToLua.ToVarObject(L, 2);
			System.EventArgs args = (System.EventArgs)LuaInterface.ToLua.CheckObject(L, 3, typeof(System.EventArgs));
			manager.RotPick(sender, args);
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int ShowInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PickModelManager manager = (PickModelManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(PickModelManager));
			manager.ShowInfo();
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int HideInfo(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			PickModelManager manager = (PickModelManager)LuaInterface.ToLua.CheckObject(L, 1, typeof(PickModelManager));
			manager.HideInfo();
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	/// <summary>
	/// Getters read the manager from argument 1 with ToObject, which does no type check. A nil self
	/// casts to null and the member access throws, which the catch reports as the nil-index
	/// message; a wrong type instead surfaces the cast exception's own message.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_pickObjectList(System.IntPtr L)
	{
		// Declared outside the try so that the catch can tell a nil self apart from other
		// failures.
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			PickModelManager manager = (PickModelManager)target;
			System.Collections.Generic.List<PickObject> list = manager.pickObjectList;
			LuaInterface.ToLua.PushObject(L, list);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index pickObjectList on a nil value" : ex.Message);
		}
	}
	/// <summary>
	/// Static property: no stack argument is read, so the result depends only on
	/// PickModelManager.Instance.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Instance(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.PushObject(L, PickModelManager.Instance);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CurrentPickObject(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			PickModelManager manager = (PickModelManager)target;
			PickObject current = manager.CurrentPickObject;
			LuaInterface.ToLua.PushObject(L, current);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index CurrentPickObject on a nil value" : ex.Message);
		}
	}
	/// <summary>
	/// Argument 2 must pass CheckObject as a List&lt;PickObject&gt;. The manager's field is then
	/// replaced by that list rather than filled from it.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_pickObjectList(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			PickModelManager manager = (PickModelManager)target;
			System.Collections.Generic.List<PickObject> list = (System.Collections.Generic.List<PickObject>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<PickObject>));
			manager.pickObjectList = list;
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index pickObjectList on a nil value" : ex.Message);
		}
	}
	/// <summary>
	/// Argument 2 must pass CheckObject as a PickObject. Only the reference is stored; this setter
	/// does no check against pickObjectList.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_CurrentPickObject(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			PickModelManager manager = (PickModelManager)target;
			PickObject current = (PickObject)LuaInterface.ToLua.CheckObject(L, 2, typeof(PickObject));
			manager.CurrentPickObject = current;
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index CurrentPickObject on a nil value" : ex.Message);
		}
	}
}
