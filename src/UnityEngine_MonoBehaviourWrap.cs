/// <summary>
/// Exposes UnityEngine.MonoBehaviour to Lua, the base that the scripts' component wraps name; its
/// members come from Component.
/// </summary>
public class UnityEngine_MonoBehaviourWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.MonoBehaviour), typeof(UnityEngine.Component), null);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}
}
