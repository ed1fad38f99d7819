/// <summary>
/// Exposes UnityEngine.GameObject to Lua: its components by type name, its transform and its name.
/// </summary>
public class UnityEngine_GameObjectWrap
{
	/// <summary>
	/// Registers GameObject with Object as its base; GetComponent is a function, and transform and
	/// name are read-only because their setters are null.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.GameObject), typeof(UnityEngine.Object), null);
		L.RegFunction("GetComponent", GetComponent);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("transform", get_transform, null);
		L.RegVar("name", get_name, null);
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int GetComponent(System.IntPtr L)
	{
		try
		{
			// Exactly two arguments: the object as self and a type name, as in
			// go:GetComponent("RawImage").
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject gameObject = (UnityEngine.GameObject)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.GameObject));
			// The component class's own name, such as "RawImage"; nil when the object has none.
			string type = LuaInterface.ToLua.CheckString(L, 2);
			// Uses the string overload of GetComponent, so the lookup goes by class name and not
			// by a Type passed from Lua.
			UnityEngine.Component component = gameObject.GetComponent(type);
			LuaInterface.ToLua.Push(L, component);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_transform(System.IntPtr L)
	{
		object target = null;
		try
		{
			// Index 1 is the object the property is read on; a nil there leaves target null, so
			// the catch reports indexing transform on a nil value.
			target = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.GameObject gameObject = (UnityEngine.GameObject)target;
			UnityEngine.Transform transform = gameObject.transform;
			LuaInterface.ToLua.Push(L, transform);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index transform on a nil value" : ex.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_name(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.GameObject gameObject = (UnityEngine.GameObject)target;
			string name = gameObject.name;
			// The name goes back as a Lua string; a nil self is reported the same way as in
			// get_transform, naming name instead.
			LuaInterface.LuaDLL.lua_pushstring(L, name);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index name on a nil value" : ex.Message);
		}
	}
}
