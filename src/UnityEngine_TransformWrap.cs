/// <summary>
/// Exposes UnityEngine.Transform to Lua with Component as its base, so a child found by name
/// reaches its gameObject.
/// </summary>
public class UnityEngine_TransformWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.Transform), typeof(UnityEngine.Component), null);
		L.RegFunction("Find", Find);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int Find(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform transform = (UnityEngine.Transform)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Transform));
			// A name, or a path of names separated by '/'; nil when nothing is there.
			string name = LuaInterface.ToLua.CheckString(L, 2);
			UnityEngine.Transform child = transform.Find(name);
			LuaInterface.ToLua.Push(L, child);
			return 1;
		}
		catch (System.Exception ex)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, ex, null);
		}
	}
}
