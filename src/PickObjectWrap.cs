/// <summary>
/// Exposes PickObject to Lua. Register binds a two-form constructor and four read-write properties,
/// and each callback takes the object from argument 1, converts values between Lua and C#, and
/// returns how many values it pushed. The GameObject properties go through the Unity-object push
/// and check helpers, the id through Lua numbers, and the state through enum handling.
/// </summary>
public class PickObjectWrap
{
	public PickObjectWrap()
	{
	}
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(PickObject), typeof(object), null);
		L.RegFunction("New", _CreatePickObject);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("modelID", get_modelID, set_modelID);
		L.RegVar("GameObjectPick", get_GameObjectPick, set_GameObjectPick);
		L.RegVar("GameObjectDipan", get_GameObjectDipan, set_GameObjectDipan);
		L.RegVar("State", get_State, set_State);
		L.EndClass();
	}
	/// <summary>
	/// Chooses the constructor by argument count: one GameObject builds PickObject(pick), and two
	/// build PickObject(pick, dipan). With one argument, CheckUnityObject itself raises the error
	/// on a wrong type; with two, a failed CheckTypes falls through to the generic constructor
	/// error.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreatePickObject(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			if (count == 1)
			{
				UnityEngine.GameObject pick = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
				PickObject pickObject = new PickObject(pick);
				LuaInterface.ToLua.PushObject(L, pickObject);
				return 1;
			}
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(UnityEngine.GameObject), typeof(UnityEngine.GameObject)))
			{
				UnityEngine.GameObject pick = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 1, typeof(UnityEngine.GameObject));
				UnityEngine.GameObject dipan = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
				PickObject pickObject = new PickObject(pick, dipan);
				LuaInterface.ToLua.PushObject(L, pickObject);
				return 1;
			}
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: PickObject.New");
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	/// <summary>
	/// ToObject does no type check, so a nil self ends in the nil-index message and an object of
	/// another type ends in the cast's message.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_modelID(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			PickObject pickObject = (PickObject)target;
			int modelId = pickObject.modelID;
			LuaInterface.LuaDLL.lua_pushinteger(L, modelId);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index modelID on a nil value" : ex.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_GameObjectPick(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			PickObject pickObject = (PickObject)target;
			UnityEngine.GameObject pick = pickObject.GameObjectPick;
			// Casting to UnityEngine.Object selects the Unity-object push overload for the
			// GameObject.
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)pick);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index GameObjectPick on a nil value" : ex.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_GameObjectDipan(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			PickObject pickObject = (PickObject)target;
			UnityEngine.GameObject dipan = pickObject.GameObjectDipan;
			LuaInterface.ToLua.Push(L, (UnityEngine.Object)dipan);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index GameObjectDipan on a nil value" : ex.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_State(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			PickObject pickObject = (PickObject)target;
			PickState state = pickObject.State;
			// Boxing to System.Enum selects the library's enum push overload.
			LuaInterface.ToLua.Push(L, (System.Enum)state);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index State on a nil value" : ex.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_modelID(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			PickObject pickObject = (PickObject)target;
			// luaL_checknumber raises a Lua error for a non-number. The cast truncates toward
			// zero, so 4.8 becomes 4 and -4.8 becomes -4.
			int modelId = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			pickObject.modelID = modelId;
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index modelID on a nil value" : ex.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_GameObjectPick(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			PickObject pickObject = (PickObject)target;
			// Unlike the getter, the setter validates argument 2 with CheckUnityObject, so a
			// non-GameObject value errors before the field changes.
			UnityEngine.GameObject pick = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			pickObject.GameObjectPick = pick;
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index GameObjectPick on a nil value" : ex.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_GameObjectDipan(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			PickObject pickObject = (PickObject)target;
			UnityEngine.GameObject dipan = (UnityEngine.GameObject)LuaInterface.ToLua.CheckUnityObject(L, 2, typeof(UnityEngine.GameObject));
			pickObject.GameObjectDipan = dipan;
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index GameObjectDipan on a nil value" : ex.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_State(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			PickObject pickObject = (PickObject)target;
			// Argument 2 must pass CheckObject for PickState, the same enum type the getter
			// pushes.
			PickState state = (PickState)LuaInterface.ToLua.CheckObject(L, 2, typeof(PickState));
			pickObject.State = state;
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index State on a nil value" : ex.Message);
		}
	}
}
