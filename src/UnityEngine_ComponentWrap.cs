/// <summary>
/// Exposes UnityEngine.Component to Lua: the object it sits on and its transform. The other engine
/// wraps, and the wraps of components, name it as their base, so these resolve through them.
/// </summary>
public class UnityEngine_ComponentWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Component), typeof(UnityEngine.Object), null);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("gameObject", get_gameObject, null);
		L.RegVar("transform", get_transform, null);
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_gameObject(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Component component = (UnityEngine.Component)target;
			UnityEngine.GameObject gameObject = component.gameObject;
			LuaInterface.ToLua.Push(L, gameObject);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index gameObject on a nil value" : ex.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_transform(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Component component = (UnityEngine.Component)target;
			UnityEngine.Transform transform = component.transform;
			LuaInterface.ToLua.Push(L, transform);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index transform on a nil value" : ex.Message);
		}
	}
}
