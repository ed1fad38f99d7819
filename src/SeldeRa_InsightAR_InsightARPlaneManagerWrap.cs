/// <summary>
/// Exposes InsightARPlaneManager to Lua: a scene's Lua reaching Instance makes the manager, and
/// ShowPlanes shows or hides the detected planes.
/// </summary>
public class SeldeRa_InsightAR_InsightARPlaneManagerWrap
{
	/// <summary>
	/// Registers the class with MonoBehaviour as its base, so Lua finds members such as gameObject
	/// and transform through the base wraps; Instance gets a null setter, so Lua can read it but
	/// not assign it.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(SeldeRa.InsightAR.InsightARPlaneManager), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("Instance", get_Instance, null);
		L.RegVar("ShowPlanes", get_ShowPlanes, set_ShowPlanes);
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_Instance(System.IntPtr L)
	{
		try
		{
			// One result: the manager, handed to the Push overload for engine objects.
			LuaInterface.ToLua.Push(L, SeldeRa.InsightAR.InsightARPlaneManager.Instance);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ShowPlanes(System.IntPtr L)
	{
		object target = null;
		try
		{
			// Index 1 is the object the property is read on; a nil there gives null, the cast
			// keeps the null, and reading ShowPlanes then throws, so the catch reports indexing a
			// nil value.
			target = LuaInterface.ToLua.ToObject(L, 1);
			SeldeRa.InsightAR.InsightARPlaneManager planes = (SeldeRa.InsightAR.InsightARPlaneManager)target;
			LuaInterface.LuaDLL.lua_pushboolean(L, planes.ShowPlanes);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index ShowPlanes on a nil value" : ex.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_ShowPlanes(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			SeldeRa.InsightAR.InsightARPlaneManager planes = (SeldeRa.InsightAR.InsightARPlaneManager)target;
			// Index 2 must be a boolean, or luaL_checkboolean raises a Lua error; returning 0
			// pushes no results.
			planes.ShowPlanes = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index ShowPlanes on a nil value" : ex.Message);
		}
	}
}
