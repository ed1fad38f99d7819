/// <summary>
/// Exposes the ScrollCom component to Lua with MonoBehaviour as its declared base, binding
/// SetViewCom, an id property and an __eq metamethod. Each callback reads self from argument 1,
/// converts the other arguments, and returns the number of values it pushed.
/// </summary>
public class ScrollComWrap
{
	public ScrollComWrap()
	{
	}
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(ScrollCom), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetViewCom", SetViewCom);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("id", get_id, set_id);
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int SetViewCom(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			ScrollCom scroll = (ScrollCom)LuaInterface.ToLua.CheckObject(L, 1, typeof(ScrollCom));
			// Fractional ids are truncated toward zero, so 2.9 becomes 2.
			int viewId = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			scroll.SetViewCom(viewId);
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	/// <summary>
	/// Backs Lua's == for ScrollCom values by comparing both sides as UnityEngine.Object. Unity's
	/// overloaded equality therefore applies, under which a destroyed object compares equal to
	/// null.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object left = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object right = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool equal = left == right;
			LuaInterface.LuaDLL.lua_pushboolean(L, equal);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_id(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			ScrollCom scroll = (ScrollCom)target;
			int id = scroll.id;
			LuaInterface.LuaDLL.lua_pushinteger(L, id);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index id on a nil value" : ex.Message);
		}
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_id(System.IntPtr L)
	{
		object target = null;
		try
		{
			target = LuaInterface.ToLua.ToObject(L, 1);
			ScrollCom scroll = (ScrollCom)target;
			// luaL_checknumber rejects a non-number with a Lua error before id is assigned.
			int id = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			scroll.id = id;
			return 0;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, target == null ? "attempt to index id on a nil value" : ex.Message);
		}
	}
}
